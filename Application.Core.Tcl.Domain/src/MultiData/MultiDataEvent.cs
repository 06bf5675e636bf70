/*
 * One 12-byte event table entry of three hashes, read and written as Source, Name, Detail. Size
 * feeds both the table element size and the options part size.
 */
using Application.Core.Domain;
using System.IO;

namespace Application.Core.Tcl.Domain.MultiData
{
	public class MultiDataEvent : ISerializable
	{
		public static byte Size { get { return sizeof(uint) * 3; } }

		public uint Source { get; set; }

		public uint Name { get; set; }

		public uint Detail { get; set; }

		public void Deserialize(BinaryReader reader)
		{
			Source = reader.ReadUInt32();
			Name = reader.ReadUInt32();
			Detail = reader.ReadUInt32();
		}

		public void Serialize(BinaryWriter writer)
		{
			writer.Write(Source);
			writer.Write(Name);
			writer.Write(Detail);
		}
	}
}
