/*
 * Reply packet 'LR' that requests status for a list of devices, optionally with a mode, and reads
 * back the result and the raw status text into Data.
 */
using Application.Core.Domain.Device;
using System.IO;

namespace Application.Core.Domain.Snap.Packets
{
    /// <summary>
    /// returned query for readed status
    /// </summary>
    public class SnapPacket_LR : SnapPacket_L
    {
        public override string Name { get { return "LR"; } }

        public string Data { get; private set; }

        public uint[] DevicesToReadIds { get; set; }

        public int? Mode { get; set; }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);

            reader.ReadChar();
            Result = !(reader.ReadByte() == '0');

            if (!Result)
            {
                this.ErrorCode = SnapEnumParser.CharAsSnapError(reader.ReadChar());
            }
            else reader.ReadChar(); // double ':' after error code

            // Everything after the result and the error or separator character becomes Data,
            // decoded as UTF-8.
            var length = reader.BaseStream.Length - reader.BaseStream.Position;
            var bytes = reader.ReadBytes((int)length);
            this.Data = System.Text.Encoding.UTF8.GetString(bytes);
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);

            foreach(var devId in DevicesToReadIds)
            {
                // Each id is written with ':mode' when Mode is set: ids [5, 9] with Mode 2 give
                // '5:2,9:2', and without a mode '5,9'.
                writer.Write(string.Format("{0}{1}", devId, this.Mode.HasValue ? $":{this.Mode.Value}" : ""));

                // Stops after the element equal to the array's last element, so no trailing comma
                // is written; an empty array writes nothing.
                if (devId == DevicesToReadIds[DevicesToReadIds.Length - 1])
                {
                    break;
                }

                writer.Write(",");
            }
        }

        public SnapPacket_LR() {}

        /// <summary>
        /// Wraps already known status text as a successful reply without reading a stream.
        /// </summary>
        public SnapPacket_LR(string rawData)
        {
            this.Data = rawData;
            this.Result = true;
        }
    }
}
