/*
 * Lays out a sector as header, options, TCL text and application JSON, read and written in that
 * order. Deserialize takes the two text lengths from part descriptors 1 and 2, so the header must
 * be read with its descriptors.
 */
using Application.Core.Domain;
using Application.Core.Utils;
using System.IO;
using System.Linq;

namespace Application.Core.Tcl.Domain.MultiData
{
	public class MultiData : ISerializable
	{
		/// <summary>
		/// Offset of DataLength in the header: four single bytes and the two-byte PartsCount come
		/// before it.
		/// </summary>
		public static int DataLengthIndex { get { return 6; } }

		public static int CrcIndex = DataLengthIndex + 2;

		public MultiDataHeader Header { get; set; }

		public MultiDataRulesOptions Options { get; set; }

		public string Tcl { get; set; }

		public string ApplicationData { get; set; }

		public void Deserialize(BinaryReader reader)
		{
			Header = new MultiDataHeader(true);
			Header.Deserialize(reader);

			Options = new MultiDataRulesOptions();
			Options.Deserialize(reader);

			Tcl = Converters.ToUTF8String(reader.ReadBytes(Header.PartsDesc.ElementAt(1).Length));
			ApplicationData = Converters.ToUTF8String(reader.ReadBytes(Header.PartsDesc.ElementAt(2).Length));
		}

		public void Serialize(BinaryWriter writer)
		{
			Header.Serialize(writer);
			Options.Serialize(writer);
			writer.Write(Converters.ToBytes(Tcl));
			writer.Write(Converters.ToBytes(ApplicationData));
		}
	}

	public class MultiDataInfo
	{
		public ushort SectorSize { get; set; }
		public ushort MaxScriptSize { get; set; }
		public byte MaxScriptsCount { get; set; }
		public uint ValidScriptsBitvector { get; set; }

		public bool IsScriptValid(byte index)
		{
			// Index 3 tests mask 8. An int shift uses only the low five bits, so index 35 also
			// tests bit 3.
			return (ValidScriptsBitvector & (1 << (ushort)index)) != 0;
		}
	}
}
