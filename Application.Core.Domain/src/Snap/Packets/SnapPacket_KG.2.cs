/*
 * Parses an acknowledged reply made of an outcome byte and, only on success, an S868 Keeloq frame
 * read straight after it from the same stream.
 */
using System.IO;
using Application.Core.Domain.WirelessDevices;
namespace Application.Core.Domain.Snap.Packets
{
	public class SnapPacket_KG : SnapPacketBase
	{
		public override string Name
		{
			get
			{
				return "KG";
			}
		}

		public bool Result { get; private set; }

		public KeeloqFrameS868 KeeloqFrameS868 { get; private set; }
		public override void Deserialize(BinaryReader reader)
		{
			base.Deserialize(reader);
			// Byte value 48 means failure. Any other value, including 0, counts as success.
			this.Result = reader.ReadByte() != 48;
			if (this.Result)
			{
				this.KeeloqFrameS868 = new KeeloqFrameS868();
				// On failure this branch is skipped, so KeeloqFrameS868 is not assigned and stays
				// null on a fresh packet.
				this.KeeloqFrameS868.Deserialize(reader);
			}
		}

		public override bool WithAck { get; } = true;
	}
}
