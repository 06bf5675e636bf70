/*
 * Reply packet 'LL' that sends a device type with one device id and reads back a comma-separated
 * list of device ids after the result.
 */
using System;
using System.Linq;
using Application.Core.Utils;

namespace Application.Core.Domain.Snap.Packets
{
    /// <summary>
    /// returned query for get wireless devices ids
    /// </summary>
    public class SnapPacket_LL : SnapPacket_L
    {
        public override string Name { get { return "LL"; } }

        public SnapL_DeviceType DeviceType { get; set; }

        public uint[] DevicesIds { get; set; }

        public uint SendingDeviceId { get; set; }

        public override void Deserialize(System.IO.BinaryReader reader)
        {
            base.Deserialize(reader);
            this.DeviceType = SnapEnumParser.CharAsDeviceType(reader.ReadChar());
            Result = !(reader.ReadByte() == '0');

            if (!Result)
            {
                this.ErrorCode = SnapEnumParser.CharAsSnapError(reader.ReadChar());
            }
            else reader.ReadChar(); // double ':' after error code

            // The rest of the stream is read even when Result is false, after the error character.
            var length = reader.BaseStream.Length - reader.BaseStream.Position;
            var bytes = reader.ReadBytes((int)length);
            var idsString = System.Text.Encoding.UTF8.GetString(bytes);
            // Text from the first NUL on is dropped; empty entries are skipped and entries that
            // are not a valid uint become 0, so '4,12,,x' followed by a NUL and more bytes gives
            // [4, 12, 0].
            var idsStringSplitByComma = idsString.Split('\0')[0];

            this.DevicesIds = idsStringSplitByComma.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select( e => uint.TryParse(e, out uint res) ? res : default(uint) )
                .ToArray();
        }

        public override void Serialize(System.IO.BinaryWriter writer)
        {
            base.Serialize(writer);
            var typeChar = SnapEnumParser.DeviceTypeAsChar(DeviceType);
            writer.Write(typeChar);
            // The id is written as decimal text after the type character.
            writer.Write(SendingDeviceId.ToString());
        }
    }
}
