/*
 * Reply packet 'Ln' that adds nothing to the base fields when serialized and reads back one
 * skipped character and a result byte, with no error code.
 */
using System.IO;

namespace Application.Core.Domain.Snap.Packets
{
    /// <summary>
    /// returned query for get language
    /// </summary>
    public class SnapPacket_Ln : SnapPacket_L
    {
        public override string Name { get { return "Ln"; } }

        public override void Deserialize(System.IO.BinaryReader reader)
        {
            base.Deserialize(reader);
            reader.ReadChar();
            Result = !(reader.ReadByte() == '0');
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
        }
    }
}
