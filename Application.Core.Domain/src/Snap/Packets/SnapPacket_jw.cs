/*
 * Sends Data as raw bytes after the base fields with no length prefix. Data must be non-null, or
 * the write throws.
 */
using System.IO;

namespace Application.Core.Domain.Snap.Packets
{
	public class SnapPacket_jw : SnapPacketBase
	{
		public override string Name
		{
			get
			{
				return "jw";
			}
		}
		public byte[] Data { get; set; }

		public override void Serialize(BinaryWriter writer)
		{
			base.Serialize(writer);
			writer.Write(Data);
		}

		public override bool WithAck { get; } = true;
	}
}
