/*
 * Sends a one-byte Id and parses an outcome byte, reading an error character only when that byte
 * is 48.
 */
using System.IO;
namespace Application.Core.Domain.Snap.Packets
{
  public class SnapPacket_Kdd : SnapPacketBase
  {
    public override string Name
    {
      get
      {
        return "Kdd";
      }
    }
    public byte Id { get; set; }

    public bool Result { get; private set; }

    public char ErrorCode { get; private set; }
    public override void Deserialize(BinaryReader reader)
    {
      base.Deserialize(reader);
      this.Result = reader.ReadByte() != 48;
      // On success ErrorCode is not read and keeps its default.
      if (!Result) ErrorCode = reader.ReadChar();
    }
    public override void Serialize(BinaryWriter writer)
    {
      base.Serialize(writer);
      // The byte overload writes exactly one raw byte, so Id covers 0 to 255.
      writer.Write(Id);
    }

    public override bool WithAck { get; } = true;
  }
}
