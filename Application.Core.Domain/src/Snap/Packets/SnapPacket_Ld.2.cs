/*
 * Reply packet 'Ld' that sends a device type character, DEVICE_A unless set, and reads back only a
 * result after one skipped character.
 */
using System.IO;

namespace Application.Core.Domain.Snap.Packets
{
    /// <summary>
    /// returned query for get device identification
    /// </summary>
    public class SnapPacket_Ld : SnapPacket_L
    {
        public override string Name { get { return "Ld"; } }

        public SnapL_DeviceType DeviceType { get; set; } = SnapL_DeviceType.DEVICE_A;

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            reader.ReadChar();
            // No error code is read here, so ErrorCode stays Unknown even when Result is false.
            Result = !(reader.ReadByte() == '0');
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            writer.Write(SnapEnumParser.DeviceTypeAsChar(DeviceType));
        }
    }
}
