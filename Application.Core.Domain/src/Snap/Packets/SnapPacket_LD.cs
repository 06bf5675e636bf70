/*
 * Reply packet 'LD' for a removal request: it serializes the ids to remove and deserializes only
 * the result and, on failure, an error code.
 */
using System;
using System.IO;

namespace Application.Core.Domain.Snap.Packets
{
    /// <summary>
    /// returned query for bed
    /// </summary>
    public class SnapPacket_LD : SnapPacket_L
    {
        public override string Name { get { return "LD"; } }

        public Int32[] DevicesToRemoveIds { get; set; }

        public override void Deserialize(BinaryReader reader)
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
            // Ids are comma-joined, e.g. [3, 7] gives '3,7'; the array must be set first or
            // string.Join throws.
            var str = string.Join(",", DevicesToRemoveIds);
            writer.Write(str);
        }
    }
}
