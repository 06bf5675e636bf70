/*
 * Reads and writes the 16-byte record that holds the memory addresses of the two configuration
 * headers, a flag word and a CRC32. Serialize and Deserialize handle the four 32-bit fields in the
 * same fixed order and pass each one through ReverseBytes in both directions. ToBytes renders the
 * record through Serialize.
 */
using System;
using System.IO;
using Application.Core.Utils;
using Application.Core.Utils.BinaryReadersWriters;

namespace Application.Core.Domain.MemoryMap
{
	public class ConfigChoice : ISerializable
	{
		public static byte Length = 16;
		/// <summary>
		/// Covers the three fields in front of Crc32, at 4 bytes each.
		/// </summary>
		public static byte LengthWithoutCrc = 12;
		public static uint IsEncodedMask = 0x00000001;

		// Адрес начала заголовка первой конфигурации в памяти Устройства
		public uint PrimaryConfigHeaderAddress { get; set; }

		// Адрес начала заголовка второй конфигурации в памяти Устройства
		public uint SecondaryConfigHeaderAddress { get; set; }

		// Битовая маска.
		// 0 бит is_encoded - признак закодированности конфигурации,
		// 1..31 биты – резерв
		public uint Flags { get; set; }

		//Признак закодированности конфигурации
		public bool IsEncoded
		{
			// Reads or changes only bit 0, and bits 1 to 31 keep their values when the flag is set
			// or cleared.
			get => Flags.CheckBitmask(IsEncodedMask);
			set => Flags = Flags.SetBitmask(IsEncodedMask, value);
		}

		// Контрольная сумма, рассчитанная для предыдущих полей
		public uint Crc32 { get; set; }

		/// <summary>
		/// Crc32 stays zero until it is assigned or deserialized.
		/// </summary>
		public ConfigChoice()
		{
			PrimaryConfigHeaderAddress = 0;
			SecondaryConfigHeaderAddress = 0;
			Flags = 0;
		}

		public void Deserialize(BinaryReader reader)
		{
			PrimaryConfigHeaderAddress = reader.ReadUInt32().ReverseBytes();
			SecondaryConfigHeaderAddress = reader.ReadUInt32().ReverseBytes();
			Flags = reader.ReadUInt32().ReverseBytes();
			Crc32 = reader.ReadUInt32().ReverseBytes();
		}

		public void Serialize(BinaryWriter writer)
		{
			writer.Write(PrimaryConfigHeaderAddress.ReverseBytes());
			writer.Write(SecondaryConfigHeaderAddress.ReverseBytes());
			writer.Write(Flags.ReverseBytes());
			writer.Write(Crc32.ReverseBytes());
		}

		public byte[] ToBytes()
		{
			byte[] data;
			// The writer is disposed before ToArray, so everything it wrote has reached the
			// stream; ToArray still works on a closed MemoryStream.
			using (var stream = new MemoryStream())
			{
				using (var writer = new BinaryWriter(stream))
				{
					Serialize(writer);
				}

				data = stream.ToArray();
			}
			return data;
		}
	}
}
