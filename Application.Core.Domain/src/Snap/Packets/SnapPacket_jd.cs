/*
 * Sends a user number and a code. The reply returns two hex digits and a status character; only
 * '1' counts as success, and any character is kept as ErrorCode.
 */
using System.Globalization;
using System.IO;

using Application.Core.Domain.Snap;
using Newtonsoft.Json;


namespace Application.Core.Domain.Snap.Packets
{
	public class SnapPacket_jd : SnapPacketBase
	{
		public override string Name
		{
			get { return "jd"; }
		}
		public override bool WithAck { get { return true; } }
		public string Code { get; set; }
		public short UserNumber { get; set; }
		public bool Result { get; private set; }
		public char ErrorCode { get; private set; }

		public override void Serialize(BinaryWriter writer)
		{
			base.Serialize(writer);
			writer.Write(UserNumber.ToString("X2"));
			writer.Write(Code);
		}
		public override void Deserialize(BinaryReader reader)
		{
			base.Deserialize(reader);
			// byte.Parse throws FormatException if the two characters are not hex digits.
			byte number = byte.Parse(new string(reader.ReadChars(2)), NumberStyles.HexNumber);
			ErrorCode = reader.ReadChar();
			Result = ErrorCode == '1';

		}
	}
}
