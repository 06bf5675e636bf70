/*
 * Reply packet 'LW' for a write request: it sends 'WritingId:SendingData' and reads back a result
 * and, on failure, an error code.
 */
using System.IO;

namespace Application.Core.Domain.Snap.Packets
{
    /// <summary>
    /// returned query for write data
    /// </summary>
    public class SnapPacket_LW : SnapPacket_L
    {
        public override string Name { get { return "LW"; } }
        public string SendingData { get; set; }
        public int WritingId { get; set; }

        public override void Deserialize(System.IO.BinaryReader reader)
        {
            base.Deserialize(reader);

            reader.ReadChar();
            Result = !(reader.ReadByte() == '0');

            if (!Result)
            {
                this.ErrorCode = SnapEnumParser.CharAsSnapError(reader.ReadChar());
            }
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            // For id 4 and data 'x' the text written is '4:x'.
            writer.Write(string.Format("{0}:{1}", this.WritingId, this.SendingData));
        }
    }
}
