/*
 * Parses a single outcome byte into Result: 48 gives false and any other value true. No fields are
 * added to the base serialisation.
 */
using System.IO;
namespace Application.Core.Domain.Snap.Packets
{
  public class SnapPacket_Ks : SnapPacketBase
  {
    public override string Name
    {
      get
      {
        return "Ks";
      }
    }

    public bool Result { get; private set; }
    public override void Deserialize(BinaryReader reader)
    {
      base.Deserialize(reader);
      this.Result = reader.ReadByte() != 48;
    }

    public override bool WithAck { get; } = true;
  }
}
