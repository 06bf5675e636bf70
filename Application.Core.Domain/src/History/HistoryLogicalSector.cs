/*
 * Parses a history sector's 32-bit page mark and, when it matches, the page body through
 * HistoryPageData.
 */
using System;
using System.IO;
using Application.Core.Domain.Device;

namespace Application.Core.Domain.History
{
    public class HistoryLogicalSector : ISerializable
    {
        private const uint PageMark = 0xAA5555AA;
        /// <summary>
        /// The 4-byte mark plus the two 4-byte sequence numbers that HistoryPageData reads first.
        /// </summary>
        public const uint HeaderSize = 12;

        public HistoryPageData PageData { get; set; }
        public DeviceType Device { get; set; }
        public byte[] RawData { get; set; }

        public void Deserialize(BinaryReader reader)
        {
            // Reset first so that a sector without the mark reports null rather than an earlier
            // page.
            PageData = null;
            uint pageMark = reader.ReadUInt32();
            if (pageMark == PageMark)
            {
                PageData = new HistoryPageData();
                PageData.Deserialize(reader);
            }
        }

        public void Serialize(BinaryWriter writer)
        {
            throw new NotImplementedException();
        }
    }
}
