using System.IO;
using System.Text;

namespace Application.Core.Utils.BinaryReadersWriters
{
    /// <summary>
    /// Little-endian writer that writes strings as raw UTF-8 bytes (no length prefix), followed by
    /// a zero byte when stringWithZero is set. SNAP packets use it without the zero.
    /// </summary>
    public class BinaryWriterString : BinaryWriter
    {
        private readonly bool _stringWithZero;

        public BinaryWriterString(Stream output, bool stringWithZero) : base(output, Encoding.UTF8)
        {
            _stringWithZero = stringWithZero;
        }

        public override void Write(string value)
        {
            Flush();
            ZeroTerminatedString.Write(OutStream, value, _stringWithZero);
        }
    }
}
