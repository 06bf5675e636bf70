/*
 * Reply packet 'Lr' that sends a device type character followed by a device id as text, and reads
 * back a result and the remaining text as Data.
 */
using System.IO;

namespace Application.Core.Domain.Snap.Packets
{
    public class SnapPacket_Lr : SnapPacket_L
    {
        public override string Name { get { return "Lr"; } }

        public SnapL_DeviceType DeviceType { get; set; } = SnapL_DeviceType.DEVICE_A;

        public string Data { get; private set; }

        public int DeviceId { get; set; }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);

            reader.ReadChar();
            Result = !(reader.ReadByte() == '0');
            // The character after the result is skipped in both cases and no error code is read,
            // so ErrorCode stays Unknown on failure.
            reader.ReadChar();
            var length = reader.BaseStream.Length - reader.BaseStream.Position;
            var bytes = reader.ReadBytes((int)length);
            Data = System.Text.Encoding.UTF8.GetString(bytes);
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            writer.Write(SnapEnumParser.DeviceTypeAsChar(DeviceType));
            writer.Write(DeviceId.ToString());
        }
    }
}
