/*
 * Computes CRC-8, CRC-16 and CRC-32 checksums by table lookup, one input byte per step. The three
 * 256-entry tables are built once, when the type is first used, and are only read afterwards, so
 * instances hold no state of their own. Each Check method computes the checksum of its data and
 * compares it with the expected value. Only GetCrc32 can limit the input to a window given by
 * offset and length.
 */
using System.Collections.Generic;
using System.Linq;

namespace Application.Core.Services
{
    /// <summary>
    /// Table-driven checksums for the device protocols:
    /// CRC-8 (polynomial 0x07, init 0x00, no reflection, no final xor) for SNAP and monitor frames,
    /// CRC-16 CCITT (polynomial 0x1021, init 0xFFFF, no reflection, no final xor),
    /// CRC-32 IEEE 802.3 (reflected polynomial 0xEDB88320, init 0xFFFFFFFF, final xor 0xFFFFFFFF)
    /// for memory maps, EMI files and history pages.
    /// The Check methods compare the checksum of the given data with the expected value.
    /// </summary>
    public class CrcService : ICrcService
    {
        private const byte Crc8Polynomial = 0x07;
        private const ushort Crc16Polynomial = 0x1021;
        private const ushort Crc16Init = 0xFFFF;
        private const uint Crc32Polynomial = 0xEDB88320;
        private const uint Crc32Init = 0xFFFFFFFF;
        private const uint Crc32XorOut = 0xFFFFFFFF;

        /// <summary>
        /// Static tables are shared by every instance; they are filled once and never written
        /// afterwards.
        /// </summary>
        private static readonly byte[] Crc8Table = CreateCrc8Table();
        private static readonly ushort[] Crc16Table = CreateCrc16Table();
        private static readonly uint[] Crc32Table = CreateCrc32Table();

        public bool CheckCrc8(IEnumerable<byte> data, byte crc8)
        {
            return GetCrc8(data) == crc8;
        }

        public byte GetCrc8(IEnumerable<byte> data)
        {
            // Empty input returns 0, the initial value.
            byte crc = 0;
            foreach (var b in data)
            {
                // With an 8-bit register and no reflection, the whole register is shifted out in
                // each step, so the next value is just the table entry at register xor byte.
                crc = Crc8Table[crc ^ b];
            }

            return crc;
        }

        public bool CheckCrc16(IEnumerable<byte> data, ushort crc16)
        {
            return GetCrc16(data) == crc16;
        }

        public ushort GetCrc16(IEnumerable<byte> data)
        {
            // Empty input returns 0xFFFF, the initial value.
            ushort crc = Crc16Init;
            foreach (var b in data)
            {
                // The high byte of the register xor the input picks the entry, and the low byte
                // moves up; the cast to ushort drops the bits shifted past 16.
                crc = (ushort)((crc << 8) ^ Crc16Table[((crc >> 8) ^ b) & 0xFF]);
            }

            return crc;
        }

        public bool CheckCrc32(IEnumerable<byte> data, uint crc32)
        {
            return GetCrc32(data) == crc32;
        }

        public uint GetCrc32(IEnumerable<byte> data, int offset = 0, int length = -1)
        {
            // An offset of 0 or less starts at the first byte, and a negative length (the default
            // -1) runs to the end; with offset 4 and length 8 bytes 4 to 11 are summed, and a
            // window past the end just yields fewer bytes.
            IEnumerable<byte> range = offset > 0 ? data.Skip(offset) : data;
            if (length >= 0)
            {
                range = range.Take(length);
            }

            uint crc = Crc32Init;
            foreach (var b in range)
            {
                // Reflected form: the low byte indexes the table and the register shifts right.
                crc = (crc >> 8) ^ Crc32Table[(crc ^ b) & 0xFF];
            }

            // Empty input gives 0xFFFFFFFF ^ 0xFFFFFFFF = 0.
            return crc ^ Crc32XorOut;
        }

        private static byte[] CreateCrc8Table()
        {
            var table = new byte[256];
            for (int i = 0; i < 256; i++)
            {
                byte crc = (byte)i;
                for (int bit = 0; bit < 8; bit++)
                {
                    // Shifted MSB-first, the polynomial is xored in whenever the top bit falls
                    // out; for i = 1 the bit reaches 0x80 after seven shifts, and the eighth gives
                    // (0x100 ^ 0x07) cast to byte = 0x07, so table[1] is 0x07.
                    crc = (crc & 0x80) != 0 ? (byte)((crc << 1) ^ Crc8Polynomial) : (byte)(crc << 1);
                }
                table[i] = crc;
            }

            return table;
        }

        private static ushort[] CreateCrc16Table()
        {
            var table = new ushort[256];
            for (int i = 0; i < 256; i++)
            {
                // The index byte is placed in the top 8 bits of the 16-bit register before
                // shifting.
                ushort crc = (ushort)(i << 8);
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ Crc16Polynomial) : (ushort)(crc << 1);
                }
                table[i] = crc;
            }

            return table;
        }

        private static uint[] CreateCrc32Table()
        {
            var table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint crc = i;
                for (int bit = 0; bit < 8; bit++)
                {
                    // Mirror of the other tables: shifts right and xors the reflected polynomial
                    // when the low bit falls out.
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ Crc32Polynomial : crc >> 1;
                }
                table[i] = crc;
            }

            return table;
        }
    }
}
