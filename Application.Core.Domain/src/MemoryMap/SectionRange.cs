/*
 * Holds a Begin/End pair of ints and moves it through a binary stream as two Int32 values, Begin
 * first.
 */
using System.IO;

namespace Application.Core.Domain.MemoryMap
{
    public class SectionRange : ISerializable
    {
        public int Begin { get; set; }
        public int End { get; set; }

        public void Deserialize(BinaryReader reader)
        {
            Begin = reader.ReadInt32();
            End = reader.ReadInt32();
        }

        /// <summary>
        /// Write order must match Deserialize; BinaryWriter emits each int as four little-endian
        /// bytes, eight in all.
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            writer.Write(Begin);
            writer.Write(End);
        }
    }
}
