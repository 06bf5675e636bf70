/*
 * Reply packet 'La' for device identification data: the request sends one device type character,
 * DEVICE_A unless set, and the reply yields a result and, on failure, an error code.
 */
using System.IO;

namespace Application.Core.Domain.Snap.Packets
{
    /// <summary>
    /// returned query for device identification data
    /// </summary>
    public class SnapPacket_La : SnapPacket_L
    {
        public override string Name { get { return "La"; } }

        public SnapL_DeviceType DeviceType { get; set; } = SnapL_DeviceType.DEVICE_A;

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);

            reader.ReadChar();
            // A '0' byte means failure; any other byte counts as success.
            Result = !(reader.ReadByte() == '0');

            if (!Result)
            {
                this.ErrorCode = SnapEnumParser.CharAsSnapError(reader.ReadChar());
            }
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            writer.Write(SnapEnumParser.DeviceTypeAsChar(DeviceType));
        }
    }
}
