/*
 * Reads and writes the configuration header: five 32-bit fields followed by one SectionRange for
 * each ParamType value. The byte-array overload wraps the data in BinaryReaderBigEndian. Byte
 * order therefore comes from the reader that is passed in, whereas ConfigChoice reverses each of
 * its fields itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Utils;
using Application.Core.Utils.BinaryReadersWriters;

namespace Application.Core.Domain.MemoryMap
{
	[Serializable]
	public class ConfigHeader : ISerializable
	{
		public static readonly int ConstLength = 128;

		public uint Crc32 { get; set; }
		public uint Version { get; set; }
		public uint PoolAddressBegin { get; set; }
		public uint PoolAddressEnd { get; set; }
		public uint Reserved { get; set; }

		public ICollection<SectionRange> SectionRanges { get; set; }

		public void Deserialize(BinaryReader reader)
		{
			Crc32 = reader.ReadUInt32();
			Version = reader.ReadUInt32();
			PoolAddressBegin = reader.ReadUInt32();
			PoolAddressEnd = reader.ReadUInt32();
			Reserved = reader.ReadUInt32();

			SectionRanges = new List<SectionRange>();
			// The number of ranges read equals the number of ParamType values, so adding an enum
			// member changes the header layout.
			for (int i = 0; i < Enum.GetValues(typeof(ParamType)).Length; i++)
			{
				var sectionRange = new SectionRange();
				sectionRange.Deserialize(reader);
				SectionRanges.Add(sectionRange);
			}
		}

		public void Deserialize(byte[] bytes)
		{
			using (var stream = new MemoryStream(bytes))
			using (var reader = new BinaryReaderBigEndian(stream))
			{
				Deserialize(reader);
			}
		}

		public void Serialize(BinaryWriter writer)
		{
			writer.Write(Crc32);
			writer.Write(Version);
			writer.Write(PoolAddressBegin);
			writer.Write(PoolAddressEnd);
			writer.Write(Reserved);

			// Writes whatever ranges the collection holds, so it must contain one range for each
			// ParamType value for Deserialize to read it back.
			foreach (SectionRange sectionRange in SectionRanges)
			{
				sectionRange.Serialize(writer);
			}
		}
	}
}
