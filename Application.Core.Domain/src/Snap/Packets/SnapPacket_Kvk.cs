/*
 * Decodes a bitmap into remote device ids: a count byte, then that many bytes whose set bits each
 * add one id.
 */
using System.Collections.Generic;
using System.IO;
namespace Application.Core.Domain.Snap.Packets
{
	public class SnapPacket_Kvk : SnapPacketBase
	{
		public override string Name
		{
			get
			{
				return "Kvk";
			}
		}

		public ICollection<int> RemoteDeviceIds { get; private set; }
		public override void Deserialize(BinaryReader reader)
		{
			RemoteDeviceIds = new List<int>();
			base.Deserialize(reader);
			var d1 = reader.ReadByte();
			// Ids come out in ascending order. A count of 2 with bytes 0x01 and 0x02 gives ids 0
			// and 9.
			for (int i1 = 0; i1 < d1; i1++)
			{
				byte b = reader.ReadByte();
				for (var i2 = 0; i2 < 8; i2++)
					if ((b & (1 << i2)) != 0)
						RemoteDeviceIds.Add(i1 * 8 + i2);
			}
		}

		public override bool WithAck { get; } = true;
	}
}
