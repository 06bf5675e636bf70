/*
 * Parses a list of wireless devices: a count byte followed by that many device records, each
 * decoded by UnknownWirelessDevice.
 */
using System.Collections.Generic;
using System.IO;
using Application.Core.Domain.WirelessDevices;
namespace Application.Core.Domain.Snap.Packets
{
	public class SnapPacket_Kld : SnapPacketBase
	{
		public override string Name
		{
			get
			{
				return "Kld";
			}
		}

		public ICollection<WirelessDeviceBase> WirelessDevices { get; private set; }
		public override void Deserialize(BinaryReader reader)
		{
			// Each call replaces any earlier list with a new one.
			this.WirelessDevices = new List<WirelessDeviceBase>();
			base.Deserialize(reader);
			// The count is a single byte, so at most 255 devices are read. A count of 0 leaves the
			// list empty.
			var d1 = reader.ReadByte();
			for (int i = 0; i < d1; i++)
			{
				var u = new UnknownWirelessDevice();
				u.Deserialize(reader);
				WirelessDevices.Add(u);
			}
		}

		public override bool WithAck { get; } = true;
	}
}
