/*
 * Reads and writes the options part of a sector: four byte fields, three rights words, a 32-byte
 * label, four table bytes, then the event table. Size counts 52 fixed bytes plus 12 per event.
 * Both Size and Serialize need Events to be set.
 */
using Application.Core.Domain;
using Application.Core.Utils;
using System;
using System.Collections.Generic;
using System.IO;

namespace Application.Core.Tcl.Domain.MultiData
{
	public class MultiDataRulesOptions : ISerializable
	{
		public static int LabelSize { get { return 32; } }

		public byte RuleNumber { get; set; }

		public byte NextOptionsPart { get; set; }

		public byte Activity { get; set; }

		public byte Ownership { get; set; }

		public uint RightsToView { get; set; }

		public uint RightsToModify { get; set; }

		public uint RightsToExec { get; set; }

		public string Label { get; set; }

		public byte EventTableElementSize { get; set; }

		public byte EventTableElementsCount { get; set; }

		public byte Reserved { get; set; }

		public byte EventTableOffset { get; set; }

		public ICollection<MultiDataEvent> Events { get; set; }

		/// <summary>
		/// 4 + 3 × 4 + 32 + 4 = 52, so two events give 76.
		/// </summary>
		public int Size { get => 52 + MultiDataEvent.Size * Events.Count; }

		public void Deserialize(BinaryReader reader)
		{
			RuleNumber = reader.ReadByte();
			NextOptionsPart = reader.ReadByte();
			Activity = reader.ReadByte();
			Ownership = reader.ReadByte();

			RightsToView = reader.ReadUInt32();
			RightsToModify = reader.ReadUInt32();
			RightsToExec = reader.ReadUInt32();
			// This trims the zero padding that Serialize adds.
			Label = Converters.ToUTF8String(reader.ReadBytes(LabelSize)).TrimEnd('\0');

			EventTableElementSize = reader.ReadByte();
			EventTableElementsCount = reader.ReadByte();
			Reserved = reader.ReadByte();
			EventTableOffset = reader.ReadByte();

			// Exactly EventTableElementsCount entries are read, so when writing, that count must
			// equal Events.Count for the data to read back.
			Events = new List<MultiDataEvent>(EventTableElementsCount);
			for (var i = 0; i < EventTableElementsCount; i++)
			{
				var tableElement = new MultiDataEvent();
				tableElement.Deserialize(reader);
				Events.Add(tableElement);
			}
		}

		public void Serialize(BinaryWriter writer)
		{
			writer.Write(RuleNumber);

			writer.Write(NextOptionsPart);
			writer.Write(Activity);
			writer.Write(Ownership);

			writer.Write(RightsToView);
			writer.Write(RightsToModify);
			writer.Write(RightsToExec);

			// The label is padded with zeros to 32 bytes. A label whose encoding is longer is
			// cut to 32 bytes at a character boundary, so the fields after it keep their place.
			var labelBytes = Converters.ToBytes(Label);
			var labelLength = Math.Min(labelBytes.Length, LabelSize);
			// A byte that matches 10xxxxxx is a UTF-8 continuation byte, so stepping back over
			// such bytes lands on the start of the cut character. If the 32nd and 33rd bytes form
			// one two-byte character, only 31 bytes are written and one zero is padded.
			while (labelLength > 0 && labelLength < labelBytes.Length && (labelBytes[labelLength] & 0xC0) == 0x80)
				labelLength--;
			writer.Write(labelBytes, 0, labelLength);
            for (var i = 0; i < LabelSize - labelLength; i++)
            {
                writer.Write((byte)0x00);
            }

            writer.Write(EventTableElementSize);
			writer.Write(EventTableElementsCount);

			writer.Write(Reserved);
			writer.Write(EventTableOffset);

			foreach (var tableElement in Events)
				tableElement.Serialize(writer);
		}
	}
}
