/*
 * Requests a device by Id and parses a reply in which device data is present only when the result
 * character is '1'.
 */
using Application.Core.Domain.WirelessDevices;
using System.IO;
namespace Application.Core.Domain.Snap.Packets
{
  public class SnapPacket_Kik : SnapPacketBase
  {
    public override string Name
    {
      get
      {
        return "Kik";
      }
    }

    public int Id { get; set; }

    public WirelessDeviceBase WirelessDevice { get; private set; }
    public char ResultCode { get; private set; }
    public override void Deserialize(BinaryReader reader)
    {
      // Assigned before reading, so the property is never null after Deserialize, even when no
      // device data follows.
      WirelessDevice = new UnknownWirelessDevice();
      base.Deserialize(reader);
      // Two bytes precede the result character in the reply.
      var wdtype = reader.ReadInt16();
      this.ResultCode = reader.ReadChar();
      if (ResultCode == '1')
      {
        this.WirelessDevice.Deserialize(reader);
      }
    }

    public override void Serialize(BinaryWriter writer)
    {
      base.Serialize(writer);
      // Id is formatted as uppercase hex with at least two digits (5 gives "05"). A negative Id
      // gives eight digits, e.g. -1 gives "FFFFFFFF". A zero byte follows the length-prefixed
      // string.
      var test = Id.ToString("X2");
      writer.Write(test);
      writer.Write((byte)0);
    }

    public override bool WithAck { get; } = true;
  }
}
