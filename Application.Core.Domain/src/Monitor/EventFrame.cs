/*
 * Reads a monitor event frame: a fixed 10-byte header followed by a payload sized by the length
 * byte.
 */
using System;
using System.IO;

namespace Application.Core.Domain.Monitor
{
    public class EventFrame : ISerializable
    {
        /// <summary>
        /// 1 CRC + 1 length + 4 seconds + 1 hundredths + 1 signal + 1 BER + 1 class byte.
        /// </summary>
        public static int FrameLengthWithoutData = 10;

        public byte Crc { get; set; }

        public byte Length { get; set; }

        public uint Seconds { get; set; }

        public byte Hundreth { get; set; }

        public byte Signal { get; set; }

        public byte Ber { get; set; }

        public MonitorEventClass Class { get; set; }

        public byte[] Data { get; set; }

        public void Deserialize(BinaryReader reader)
        {
            Crc = reader.ReadByte();
            Length = reader.ReadByte();
            Seconds = reader.ReadUInt32();
            Hundreth = reader.ReadByte();
            Signal = reader.ReadByte();
            Ber = reader.ReadByte();
            Class = (MonitorEventClass)reader.ReadByte();

            // Length counts the whole frame, so a Length of 14 yields 4 data bytes. A Length below
            // 10 gives a negative count, which ReadBytes rejects with an exception.
            Data = reader.ReadBytes(Length - FrameLengthWithoutData);
        }

        public void Serialize(BinaryWriter writer)
        {
            throw new NotImplementedException();
        }
    }
}
