/*
 * Reads one history record from a stream: a guard byte, a 32-bit CRC, a 32-bit size, then that
 * many frame bytes. DataSize doubles as the result flag, because HistoryPageData stops at the
 * first entry that reports zero.
 */
using System;
using System.Data;
using System.IO;

namespace Application.Core.Domain.History
{
    public class HistoryEntry : ISerializable
    {
        private const byte GuardMark = 0xA5;
        private const byte EndMark = 0xF5;

        public uint Crc { get; set; }

        public int DataSize { get; set; }

        public byte[] EventFrame { get; set; }

        public void Deserialize(BinaryReader reader)
        {
            // At the end of the stream DataSize becomes 0, which ends the page loop.
            if (reader.BaseStream.Position >= reader.BaseStream.Length)
            {
                DataSize = 0;
                return;
            }

            try
            {
                byte guardMark = reader.ReadByte();
                // The end mark leaves DataSize unset, so a freshly created entry keeps its default
                // of 0.
                if (guardMark == EndMark)
                {
                    return;
                }
                else if (guardMark != GuardMark)
                {
                    throw new DataException("Wrong history entry guard mark");
                }

                Crc = reader.ReadUInt32();
                DataSize = reader.ReadInt32();

                EventFrame = reader.ReadBytes(DataSize);
            }
            catch
            {
                // Any read failure, including a wrong guard mark or a negative size rejected by
                // ReadBytes, is swallowed and reported as DataSize 0.
                DataSize = 0;
            }
        }

        public void Serialize(BinaryWriter writer)
        {
            throw new NotImplementedException();
        }
    }
}
