/*
 * Reply packet 'LF' whose body holds only a result byte after one skipped character, with no error
 * code; serializing adds nothing beyond the base fields.
 */
using System.IO;

namespace Application.Core.Domain.Snap.Packets
{
    /// <summary>
    /// returned query for get site name
    /// </summary>
    public class SnapPacket_LF : SnapPacket_L
    {
        public override string Name { get { return "LF"; } }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            reader.ReadChar();
            this.Result = !(reader.ReadByte() == '0');
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
        }
    }
}
