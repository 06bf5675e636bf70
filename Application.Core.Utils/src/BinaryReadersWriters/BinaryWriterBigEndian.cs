using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;

namespace Application.Core.Utils.BinaryReadersWriters
{
    /// <summary>
    /// Writes numbers big-endian, for the memory map. A byte array is written in reverse order, as
    /// one big-endian block: the callers (StrParamBase, DtaParamInPool) reverse their bytes before
    /// writing and read them back unreversed, so the two reversals cancel. Strings are UTF-8 in
    /// their own order, with a zero byte when stringWithZero is set.
    /// </summary>
    public class BinaryWriterBigEndian : BinaryWriter
    {
        private readonly bool _stringWithZero;

        public BinaryWriterBigEndian(Stream output, bool stringWithZero) : base(output, Encoding.UTF8)
        {
            _stringWithZero = stringWithZero;
        }

        public override void Write(short value) { Span<byte> b = stackalloc byte[2]; BinaryPrimitives.WriteInt16BigEndian(b, value); OutStream.Write(b); }
        public override void Write(ushort value) { Span<byte> b = stackalloc byte[2]; BinaryPrimitives.WriteUInt16BigEndian(b, value); OutStream.Write(b); }
        public override void Write(int value) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteInt32BigEndian(b, value); OutStream.Write(b); }
        public override void Write(uint value) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteUInt32BigEndian(b, value); OutStream.Write(b); }
        public override void Write(long value) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteInt64BigEndian(b, value); OutStream.Write(b); }
        public override void Write(ulong value) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteUInt64BigEndian(b, value); OutStream.Write(b); }
        public override void Write(float value) { Span<byte> b = stackalloc byte[4]; BinaryPrimitives.WriteSingleBigEndian(b, value); OutStream.Write(b); }
        public override void Write(double value) { Span<byte> b = stackalloc byte[8]; BinaryPrimitives.WriteDoubleBigEndian(b, value); OutStream.Write(b); }

        public override void Write(byte[] buffer)
        {
            Write(buffer, 0, buffer.Length);
        }

        public override void Write(byte[] buffer, int index, int count)
        {
            var reversed = new byte[count];
            Array.Copy(buffer, index, reversed, 0, count);
            Array.Reverse(reversed);
            OutStream.Write(reversed, 0, count);
        }

        public override void Write(string value)
        {
            ZeroTerminatedString.Write(OutStream, value, _stringWithZero);
        }
    }
}
