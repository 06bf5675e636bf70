/*
 * Reply packet 'LG' whose request sends a device type character and whose reply carries the type,
 * a result and, on failure, an error code.
 */
using System.IO;

namespace Application.Core.Domain.Snap.Packets
{
    /// <summary>
    /// returned query for get number of devices type (wired/wireless)
    /// </summary>
    public class SnapPacket_LG : SnapPacket_L
    {
        public override string Name { get { return "LG"; } }

        public SnapL_DeviceType DeviceType { get; set; }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);

            // Unlike most 'L' replies, the first character is not skipped but read as the device
            // type.
            this.DeviceType = SnapEnumParser.CharAsDeviceType(reader.ReadChar());
            Result = !(reader.ReadByte() == '0');

            if (!Result)
            {
                this.ErrorCode = SnapEnumParser.CharAsSnapError(reader.ReadChar());
            }
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            var typeChar = SnapEnumParser.DeviceTypeAsChar(DeviceType);
            writer.Write(typeChar);
        }
    }
}
