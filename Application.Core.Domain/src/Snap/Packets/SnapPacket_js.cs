/*
 * Sends a user record together with a code, then parses a reply made of a two-character hex field
 * and a result character.
 */
using Application.Core.Domain.Users;
using System.IO;
namespace Application.Core.Domain.Snap.Packets
{
  public class SnapPacket_js : SnapPacketBase
  {
    public override string Name
    {
      get
      {
        return "js";
      }
    }

    public override bool WithAck
    {
      get
      {
        return true;
      }
    }
    public string Code { get; set; }
    public User User { get; set; }
    public bool Result { get; private set; }
    public char ErrorCode { get; private set; }
    public override void Serialize(BinaryWriter writer)
    {
      base.Serialize(writer);
      // The user Id goes out as an uppercase hex string of at least two digits (5 gives "05"). It
      // is length-prefixed and comes before the user's own serialisation and the length-prefixed
      // Code.
      writer.Write(this.User.Id.ToString("X2"));
      this.User.Serialize(writer);
      writer.Write(Code);
    }
    public override void Deserialize(BinaryReader reader)
    {
      base.Deserialize(reader);
      // The two characters must be valid hex, e.g. "1F" parses to 31, or byte.Parse throws
      // FormatException.
      var ul = byte.Parse(new string(reader.ReadChars(2)), System.Globalization.NumberStyles.HexNumber);
      this.ErrorCode = reader.ReadChar();
      // Only '1' counts as success; any other character gives false.
      this.Result = ErrorCode == '1';
    }
  }
}
