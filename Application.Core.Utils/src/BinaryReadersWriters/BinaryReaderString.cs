using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Application.Core.Utils.BinaryReadersWriters
{
    /// <summary>
    /// Little-endian reader whose strings are raw UTF-8 bytes ending at a zero byte (or at the end
    /// of the stream), not BinaryReader's length-prefixed strings.
    /// </summary>
    public class BinaryReaderString : BinaryReader
    {
        public BinaryReaderString(Stream input) : base(input, Encoding.UTF8)
        {
        }

        /// <summary>
        /// Reads UTF-8 bytes up to the next zero byte, which is consumed but not returned.
        /// </summary>
        public override string ReadString()
        {
            return ZeroTerminatedString.Read(BaseStream);
        }

        /// <summary>
        /// Everything from the current position to the end of the stream.
        /// </summary>
        public byte[] ReadAllBytes()
        {
            using (var rest = new MemoryStream())
            {
                BaseStream.CopyTo(rest);
                return rest.ToArray();
            }
        }
    }

    internal static class ZeroTerminatedString
    {
        public static string Read(Stream stream)
        {
            var bytes = new List<byte>();
            int b;
            while ((b = stream.ReadByte()) > 0)
            {
                bytes.Add((byte)b);
            }

            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        public static void Write(Stream stream, string value, bool withZero)
        {
            var bytes = Encoding.UTF8.GetBytes(value ?? string.Empty);
            stream.Write(bytes, 0, bytes.Length);
            if (withZero)
                stream.WriteByte(0);
        }
    }
}
