/*
 * Reads and writes the sector header in the same order both ways: four single bytes, PartsCount,
 * DataLength and DataCrc, then PartsCount part descriptors. Size grows by 4 bytes per descriptor,
 * so offsets built from it need PartsDesc set first.
 */
using Application.Core.Domain;
using System.Collections.Generic;
using System.IO;

namespace Application.Core.Tcl.Domain.MultiData
{
	public class MultiDataHeader : ISerializable
	{
		public enum StageMark
		{
			Clear = 0xff,
			Collecting = 0xad,
			Valid = 0xa9
		}

		/// <summary>
		/// 1 × 4 + 2 × 2 + 4 = 12 bytes.
		/// </summary>
		public static ushort SizeWithoutPartsDesc { get { return sizeof(byte) * 4 + sizeof(ushort) * 2 + sizeof(uint); } }

		private bool _deserializePartsDesc;

		public StageMark Stage { get; set; }

		public byte SectorIndex { get; set; }

		public byte PartDescSize { get; set; }

		/// <summary>
		/// Padding to four bytes.
		/// </summary>
		public byte Reserved { get; set; }

		public ushort PartsCount { get; set; }

		public ushort DataLength { get; set; }

		public uint DataCrc { get; set; }

		public ICollection<MultiDataPartDesc> PartsDesc { get; set; }

		public ushort Size { get { return (ushort)(SizeWithoutPartsDesc + MultiDataPartDesc.Size * (PartsDesc?.Count ?? 0)); } }

		public MultiDataHeader(bool deserializePartsDesc = true)
		{
			_deserializePartsDesc = deserializePartsDesc;
		}

		public void Deserialize(BinaryReader reader)
		{
			Stage = (StageMark) reader.ReadByte();
			// A Clear sector stops after the stage byte, leaving the other fields and PartsDesc as
			// they were.
			if (Stage == StageMark.Clear)
				return;

			SectorIndex = reader.ReadByte();
			PartDescSize = reader.ReadByte();
			Reserved = reader.ReadByte();
			PartsCount = reader.ReadUInt16();
			DataLength = reader.ReadUInt16();
			DataCrc = reader.ReadUInt32();

			// When the flag is false the descriptors are not read, so the reader stops right after
			// the CRC.
			if (_deserializePartsDesc)
			{
				PartsDesc = new List<MultiDataPartDesc>(PartsCount);
				for (var i = 0; i < PartsCount; i++)
				{
					var partDesc = new MultiDataPartDesc();
					partDesc.Deserialize(reader);
					PartsDesc.Add(partDesc);
				}
			}
		}

		public void Serialize(BinaryWriter writer)
		{
			writer.Write((byte) Stage);
			writer.Write(SectorIndex);
			writer.Write(PartDescSize);
			writer.Write(Reserved);
			writer.Write(PartsCount);
			writer.Write(DataLength);
			writer.Write(DataCrc);
			// PartsDesc must be set here. Serialize writes every field even for a Clear stage.
			foreach (var partDesc in PartsDesc)
				partDesc.Serialize(writer);
		}
	}
}
