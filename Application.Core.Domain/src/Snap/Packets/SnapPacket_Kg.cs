/*
 * Parses an acknowledged reply of an outcome byte followed, only on success, by an S433 Keeloq
 * frame read from the same stream.
 */
using System.IO;
using Application.Core.Domain.WirelessDevices;
namespace Application.Core.Domain.Snap.Packets
{
  public class SnapPacket_Kg : SnapPacketBase
  {
    public override string Name
    {
      get
      {
        return "Kg";
      }
    }

    public bool Result { get; private set; }

    public KeeloqFrameS433 KeeloqFrameS433 { get; private set; }
    public override void Deserialize(BinaryReader reader)
    {
      base.Deserialize(reader);
      // Byte 48 means failure; any other value is success.
      this.Result = reader.ReadByte() != 48;
      if (this.Result)
      {
        this.KeeloqFrameS433 = new KeeloqFrameS433();
        this.KeeloqFrameS433.Deserialize(reader);
      }
    }

    public override bool WithAck { get; } = true;
  }
}
