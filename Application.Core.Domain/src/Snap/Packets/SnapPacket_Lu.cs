using System.IO;

namespace Application.Core.Domain.Snap.Packets
{
    /// <summary>
    /// returned query for get io data - serial number and name for entire group of sections (eg. i)
    /// </summary>
    public class SnapPacket_Lu : SnapPacket_L
    {
        public override string Name { get { return "Lu"; } }

        public SnapL_DeviceType DeviceType { get; set; } = SnapL_DeviceType.DEVICE_h;

        public override void Deserialize(System.IO.BinaryReader reader)
        {
            base.Deserialize(reader);

            // Skips one char. A '0' result byte means failure, and only then does an error code
            // char follow.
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
            writer.Write(SnapEnumParser.DeviceTypeAsChar(DeviceType));
        }
    }
}
