// Stand-in for an alarm panel device: the S.N.A.P. link layer as the panel sees it.
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Services;

namespace Panel
{
    /// <summary>
    /// One S.N.A.P. frame: sync 0x54, HDB2, HDB1 (low nibble = index into the size table), DAB,
    /// SAB, data zero-padded to the table size, CRC-8 over everything but the sync byte.
    /// </summary>
    public class SnapFrame
    {
        public const byte Sync = 0x54;
        public const byte PanelAddress = 3;
        public const byte MiniProgAddress = 4;
        public const byte AppAddress = 1;
        private const byte Hdb2 = 0x50;
        private const byte Hdb1 = 0x30;
        private const byte AckRequest = 0x01;
        private const byte AckResponse = 0x02;
        private const byte NakResponse = 0x03;
        public static readonly int[] SizeTable = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 16, 32, 64, 128, 256, 256, 256 };

        public byte Destination { get; private set; }
        public byte Source { get; private set; }
        public bool AckRequested { get; private set; }
        public bool CrcCorrect { get; private set; }
        public byte[] Data { get; private set; }

        /// <summary>
        /// Takes one whole frame off the front of the buffer; bytes before a sync byte are dropped.
        /// Returns null while the frame is incomplete.
        /// </summary>
        public static SnapFrame TryTake(List<byte> buffer, ICrcService crcService)
        {
            int sync = buffer.IndexOf(Sync);
            if (sync < 0)
            {
                buffer.Clear();
                return null;
            }
            if (sync > 0)
            {
                buffer.RemoveRange(0, sync);
            }
            if (buffer.Count < 3)
            {
                return null;
            }

            int dataSize = SizeTable[buffer[2] & 0x0F];
            int frameSize = dataSize + 6;
            if (buffer.Count < frameSize)
            {
                return null;
            }

            byte[] frame = buffer.Take(frameSize).ToArray();
            buffer.RemoveRange(0, frameSize);
            return new SnapFrame
            {
                AckRequested = (frame[1] & AckRequest) != 0,
                Destination = frame[3],
                Source = frame[4],
                Data = frame.Skip(5).Take(dataSize).ToArray(),
                CrcCorrect = crcService.GetCrc8(frame.Skip(1).Take(frameSize - 2)) == frame[frameSize - 1]
            };
        }

        /// <summary>
        /// A reply from the panel to the app: acknowledged (or not), data padded to the smallest
        /// table size that holds it.
        /// </summary>
        public static byte[] Build(byte[] data, bool nak, ICrcService crcService)
        {
            int index = 0;
            while (data.Length > SizeTable[index])
            {
                index++;
                if (index >= SizeTable.Length)
                {
                    throw new ArgumentException($"Reply of {data.Length} bytes does not fit one frame");
                }
            }

            var frame = new List<byte>
            {
                Sync,
                (byte)(Hdb2 | (nak ? NakResponse : AckResponse)),
                (byte)(Hdb1 | index),
                AppAddress,
                PanelAddress
            };
            frame.AddRange(data);
            frame.AddRange(new byte[SizeTable[index] - data.Length]);
            frame.Add(crcService.GetCrc8(frame.Skip(1)));
            return frame.ToArray();
        }
    }
}
