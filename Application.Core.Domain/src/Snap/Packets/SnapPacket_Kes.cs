/*
 * Parses an outcome byte, where 48 means failure and is followed by an error character.
 */
using System.IO;

namespace Application.Core.Domain.Snap.Packets
{
	public class SnapPacket_Kes : SnapPacketBase
	{
		public override string Name
		{
			get
			{
				return "Kes";
			}
		}

		public bool Result { get; private set; }

		public char ErrorCode { get; private set; }
		public override void Deserialize(BinaryReader reader)
		{
			base.Deserialize(reader);
			// Any other value is success, and the reply then ends here.
			this.Result = reader.ReadByte() != 48;
			if (!Result) ErrorCode = reader.ReadChar();

		}

		public override bool WithAck { get; } = true;
	}
}
