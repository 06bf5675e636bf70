/*
 * Requests a user by Id and code. The reply holds two hex digits for the user number and a status
 * character. Only on '1' is the rest of the stream read as a User, whose Id is then set from those
 * digits.
 */
using System.IO;

using Application.Core.Domain.Snap;
using Application.Core.Domain.Users;
using Application.Core.Utils;
using Newtonsoft.Json;

namespace Application.Core.Domain.Snap.Packets
{
	public class SnapPacket_jg : SnapPacketBase
	{
		public override string Name
		{
			get { return "jg"; }
		}
		public byte Id { get; set; }
		public string Code { get; set; }
		public User User { get; private set; }
		public char ErrorCode { get; private set; }
		public override void Deserialize(BinaryReader reader)
		{
			base.Deserialize(reader);
			byte number = byte.Parse(new string(reader.ReadChars(2)), System.Globalization.NumberStyles.HexNumber);
			char response = reader.ReadChar();
			if (response != '1')
			{
				ErrorCode = response;
			}
			else
			{
				// A User built with the parameterless constructor does not read the name block, so
				// only the access bytes, category and code are consumed.
				User = new User();
				User.Deserialize(reader);
				User.Id = number;
			}
		}
		public override void Serialize(BinaryWriter writer)
		{
			base.Serialize(writer);
			writer.Write(Id.ToHexString());
			writer.Write(Code);
		}

		public override bool WithAck { get; } = true;
	}
}
