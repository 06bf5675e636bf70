/*
 * Sends a device's number, serial number and Keeloq counter, then parses an outcome byte and, on
 * failure only, an error character.
 */
using Application.Core.Domain.WirelessDevices;
using System.IO;
namespace Application.Core.Domain.Snap.Packets
{
  public class SnapPacket_Kas : SnapPacketBase
  {
    public override string Name
    {
      get
      {
        return "Kas";
      }
    }
    public WirelessDeviceBase WirelessDevice { get; set; }
    public bool Result { get; private set; }

    public char ErrorCode { get; private set; }
    public override void Deserialize(BinaryReader reader)
    {
      base.Deserialize(reader);
      // Byte 48 gives false and triggers reading ErrorCode; any other byte leaves ErrorCode
      // unread.
      this.Result = reader.ReadByte() != 48;
      if (!Result) ErrorCode = reader.ReadChar();
    }
    public override void Serialize(BinaryWriter writer)
    {
      base.Serialize(writer);
      // Only these three fields are written, not the whole device. Number and SerialNumber use the
      // BinaryWriter overloads for their declared types, so changing those types changes the wire
      // layout.
      writer.Write(WirelessDevice.Number);
      writer.Write(WirelessDevice.SerialNumber);
      WirelessDevice.KeeloqCounter.Serialize(writer);
    }

    public override bool WithAck { get; } = true;
  }
}
