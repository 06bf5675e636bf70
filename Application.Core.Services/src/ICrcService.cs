using System.Collections.Generic;

namespace Application.Core.Services
{
    /// <summary>
    /// CRC helpers for the device protocols. The Check methods take data with the checksum
    /// included, while the Get methods take data without it.
    /// </summary>
    public interface ICrcService
    {
        /// <summary>
        /// Checks the CRC8 of the data. Data must include checksum in order for result to be correct.
        /// </summary>
        /// <param name="data">Data array including CRC8</param>
        /// <param name="crc8">Actual checksum</param>
        /// <returns>Check result</returns>
        bool CheckCrc8(IEnumerable<byte> data, byte crc8);


        /// <summary>
        /// Returns the CRC8 of the data to be transffered.
        /// </summary>
        /// <param name="data">Array of bytes that is about to be transfferd without CRC8</param>
        /// <returns>Actual checksum</returns>
        byte GetCrc8(IEnumerable<byte> data);


        /// <summary>
        /// Checks the CRC16 of the data. Data must include checksum in order for result to be correct.
        /// </summary>
        /// <param name="data">Data array including CRC16</param>
        /// <param name="crc16">Actual checksum</param>
        /// <returns>Check result</returns>
        bool CheckCrc16(IEnumerable<byte> data, ushort crc16);


        /// <summary>
        /// Returns the CRC16 of the data to be transffered.
        /// </summary>
        /// <param name="data">Array of bytes that is about to be transfferd without CRC16</param>
        /// <returns>Actual checksum</returns>
        ushort GetCrc16(IEnumerable<byte> data);

        /// <summary>
        /// Checks the CRC32 of the data. Data must include checksum in order for result to be correct.
        /// </summary>
        /// <param name="data">Data array including CRC32</param>
        /// <param name="crc32">Actual checksum</param>
        /// <returns>Check result</returns>
        bool CheckCrc32(IEnumerable<byte> data, uint crc32);


        /// <summary>
        /// Returns the CRC32 of the data to be transffered.
        /// </summary>
        /// <param name="data">Array of bytes that is about to be transfferd without CRC32</param>
        /// <param name="offset">Offset of the begining in the data</param>
        /// <param name="length">Length of the CRC32 calculation range, -1 to the end of data</param>
        /// <returns>Actual checksum</returns>
        uint GetCrc32(IEnumerable<byte> data, int offset = 0,int length = -1);
    }
}
