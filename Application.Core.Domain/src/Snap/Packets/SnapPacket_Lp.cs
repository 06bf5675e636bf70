/*
 * Reply packet 'Lp' that sends a device type character, DEVICE_h unless set, and reads back a
 * result and, on failure, an error code.
 */
using System.IO;

namespace Application.Core.Domain.Snap.Packets
{
    /// <summary>
    /// returned query for input data for entire group of sections
    /// </summary>
    public class SnapPacket_Lp : SnapPacket_L
    {
        public override string Name { get { return "Lp"; } }

        public SnapL_DeviceType DeviceType { get; set; } = SnapL_DeviceType.DEVICE_h;

        public override void Deserialize(System.IO.BinaryReader reader)
        {
            base.Deserialize(reader);

            reader.ReadChar();
            // A '0' byte means failure, and only then is an error character read.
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
