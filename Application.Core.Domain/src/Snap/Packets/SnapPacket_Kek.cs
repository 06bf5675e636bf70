/*
 * Parses an outcome byte, reading an error character after it only when the byte is 48.
 */
using System.IO;
namespace Application.Core.Domain.Snap.Packets
{
  public class SnapPacket_Kek : SnapPacketBase
  {
    public override string Name
    {
      get
      {
        return "Kek";
      }
    }

    public bool Result { get; private set; }

    public char ErrorCode { get; private set; }
    public override void Deserialize(BinaryReader reader)
    {
      base.Deserialize(reader);
      // Every byte other than 48, including 0, counts as success.
      this.Result = reader.ReadByte() != 48;
      if (!Result) ErrorCode = reader.ReadChar();
    }

    public override bool WithAck { get; } = true;
  }
}
