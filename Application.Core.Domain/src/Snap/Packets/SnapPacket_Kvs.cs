/*
 * Parses a count byte, then that many bitmap bytes, turning each set bit into a device id.
 */
using System.Collections.Generic;
using System.IO;
namespace Application.Core.Domain.Snap.Packets
{
  public class SnapPacket_Kvs : SnapPacketBase
  {
    public override string Name
    {
      get
      {
        return "Kvs";
      }
    }

    public ICollection<int> WirelessDeviceIds { get; private set; }
    public override void Deserialize(BinaryReader reader)
    {
      WirelessDeviceIds = new List<int>();
      base.Deserialize(reader);
      var d1 = reader.ReadByte();
      // Bit i2 of byte i1 maps to id i1*8+i2, so ids range from 0 to 2039. For example, byte 0x81
      // at index 1 gives ids 8 and 15.
      for (int i1 = 0; i1 < d1; i1++)
      {
        byte b = reader.ReadByte();
        for (var i2 = 0; i2 < 8; i2++)
          if ((b & (1 << i2)) != 0)
            WirelessDeviceIds.Add(i1 * 8 + i2);
      }
    }

    public override bool WithAck { get; } = true;
  }
}
