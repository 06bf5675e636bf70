/*
 * Turns a bitmap reply into device ids: a byte count, then that many bytes scanned from the lowest
 * bit upward.
 */
using System.Collections.Generic;
using System.IO;
namespace Application.Core.Domain.Snap.Packets
{
  public class SnapPacket_Kvt : SnapPacketBase
  {
    public override string Name
    {
      get
      {
        return "Kvt";
      }
    }

    public ICollection<uint> WirelessDeviceIds { get; private set; }
    public override void Deserialize(BinaryReader reader)
    {
      // A new list is created per call, so it holds only this reply's ids.
      WirelessDeviceIds = new List<uint>();
      base.Deserialize(reader);
      var d1 = reader.ReadByte();
      for (var i1 = 0; i1 < d1; i1++)
      {
        var b = reader.ReadByte();
        // Each set bit adds i1*8+i2. For example, a single byte 0x06 gives ids 1 and 2.
        for (var i2 = 0; i2 < 8; i2++)
          if ((b & (1 << i2)) != 0)
            WirelessDeviceIds.Add((uint)(i1 * 8 + i2));
      }
    }

    public override bool WithAck { get; } = true;
  }
}
