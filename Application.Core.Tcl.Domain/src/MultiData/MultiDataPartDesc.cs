/*
 * Locates one sector part by a two-byte flash offset and a two-byte length, 4 bytes in all, read
 * and written in that order.
 */
using Application.Core.Domain;
using System.IO;

namespace Application.Core.Tcl.Domain.MultiData
{
	public class MultiDataPartDesc : ISerializable
	{
		public static byte Size { get { return sizeof(ushort) * 2; } }

		public ushort FlashOffset { get; set; }

		public ushort Length { get; set; }

		public void Deserialize(BinaryReader reader)
		{
			FlashOffset = reader.ReadUInt16();
			Length = reader.ReadUInt16();
		}

		public void Serialize(BinaryWriter writer)
		{
			writer.Write(FlashOffset);
			writer.Write(Length);
		}
	}
}
