/*
 * Parses a single outcome byte into Result and exposes Cancellable as a property whose value can
 * be set per instance.
 */
using System.IO;
namespace Application.Core.Domain.Snap.Packets
{
  public class SnapPacket_Kp : SnapPacketBase
  {
    public override string Name
    {
      get
      {
        return "Kp";
      }
    }
    public override bool Cancellable { get; set; }
    public bool Result { get; private set; }
    public override void Deserialize(BinaryReader reader)
    {
      base.Deserialize(reader);
      // Byte 48 gives false; any other value gives true.
      this.Result = reader.ReadByte() != 48;
    }

    public override bool WithAck { get; } = true;
  }
}
