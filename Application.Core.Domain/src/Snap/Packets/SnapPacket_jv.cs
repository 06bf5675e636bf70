/*
 * Parses a bitmap of user ids: a count byte, then that many bytes whose set bits each add one id.
 */
using System.Collections.Generic;
using System.IO;
namespace Application.Core.Domain.Snap.Packets
{
  public class SnapPacket_jv : SnapPacketBase
  {
    public override string Name
    {
      get
      {
        return "jv";
      }
    }
    public ICollection<byte> UserIds { get; private set; }
    public override void Deserialize(BinaryReader reader)
    {
      // A new list per call, so a count of 0 leaves it empty.
      UserIds = new List<byte>();
      base.Deserialize(reader);
      var d1 = reader.ReadByte();
      for (var i1 = 0; i1 < d1; i1++)
      {
        var b = reader.ReadByte();
        // Bit i2 of byte i1 gives id i1*8+i2, lowest bit first. For example, a single byte 0x03
        // gives ids 0 and 1.
        for (var i2 = 0; i2 < 8; i2++)
          if ((b & (1 << i2)) != 0)
            UserIds.Add((byte)(i1 * 8 + i2));
      }
    }

    public override bool WithAck { get; } = true;
  }
}
