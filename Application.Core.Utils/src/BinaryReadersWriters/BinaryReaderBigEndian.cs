using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;

namespace Application.Core.Utils.BinaryReadersWriters
{
    /// <summary>
    /// Reads multi-byte numbers big-endian (the memory map's order). Bytes are returned in stream
    /// order; strings are zero-terminated UTF-8 as in BinaryReaderString.
    /// </summary>
    public class BinaryReaderBigEndian : BinaryReader
    {
        /// <summary>
        /// The encoding passed to the base class only affects character reads. Strings go through
        /// ZeroTerminatedString instead.
        /// </summary>
        public BinaryReaderBigEndian(Stream input) : base(input, Encoding.UTF8)
        {
        }

        /// <summary>
        /// Every numeric read takes exactly its width from the stream. A short stream throws
        /// EndOfStreamException instead of decoding partial bytes.
        /// </summary>
        public override short ReadInt16() => BinaryPrimitives.ReadInt16BigEndian(ReadExactly(2));
        public override ushort ReadUInt16() => BinaryPrimitives.ReadUInt16BigEndian(ReadExactly(2));
        public override int ReadInt32() => BinaryPrimitives.ReadInt32BigEndian(ReadExactly(4));
        public override uint ReadUInt32() => BinaryPrimitives.ReadUInt32BigEndian(ReadExactly(4));
        public override long ReadInt64() => BinaryPrimitives.ReadInt64BigEndian(ReadExactly(8));
        public override ulong ReadUInt64() => BinaryPrimitives.ReadUInt64BigEndian(ReadExactly(8));
        public override float ReadSingle() => BinaryPrimitives.ReadSingleBigEndian(ReadExactly(4));
        public override double ReadDouble() => BinaryPrimitives.ReadDoubleBigEndian(ReadExactly(8));

        public override string ReadString()
        {
            return ZeroTerminatedString.Read(BaseStream);
        }

        /// <summary>
        /// ReadBytes returns fewer bytes at the end of the stream instead of throwing, so this
        /// check turns a short read into an error.
        /// </summary>
        private byte[] ReadExactly(int count)
        {
            var bytes = ReadBytes(count);
            if (bytes.Length < count)
                throw new EndOfStreamException();
            return bytes;
        }
    }
}
