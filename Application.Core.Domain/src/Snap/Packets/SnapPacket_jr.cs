/*
 * Reply-only packet: after the name come one length byte and that many data bytes. With no
 * Serialize override, only the name is sent.
 */
using Application.Core.Domain.Snap;

using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;


namespace Application.Core.Domain.Snap.Packets
{
	public class SnapPacket_jr : SnapPacketBase
	{
		public override string Name
		{
			get { return "jr"; }
		}
		public ICollection<byte> Data { get; private set; }
		public override void Deserialize(BinaryReader reader)
		{
			base.Deserialize(reader);
			byte length = reader.ReadByte();
			Data = reader.ReadBytes(length);
		}

		public override bool WithAck { get; } = true;
	}
}
