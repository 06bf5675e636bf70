using System.IO;

namespace Application.Core.Utils.BinaryReadersWriters
{
    /// <summary>
    /// BinaryWriterString that ends every string with a zero byte.
    /// </summary>
    public class BinaryWriterStringWithZero : BinaryWriterString
    {
        public BinaryWriterStringWithZero(Stream output) : base(output, true)
        {
        }
    }
}
