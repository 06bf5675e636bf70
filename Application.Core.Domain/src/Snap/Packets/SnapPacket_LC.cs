/*
 * Reply packet 'LC' carrying the outcome of sending new data and any data returned after it; its
 * request form sends an id with the data.
 */
using System.IO;

namespace Application.Core.Domain.Snap.Packets
{
    /// <summary>
    /// power box - send new data to device
    /// </summary>
    public class SnapPacket_LC : SnapPacket_L
    {
        public override string Name { get { return "LC"; } }

        public string Data { get; private set; }

        public int SendingId { get; set; }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);

            // After the base fields come one skipped character, the result byte where '0' means
            // failure, then either an error character or a second separator, and finally
            // everything left in the stream, decoded as UTF-8 into Data.
            reader.ReadChar();
            Result = !(reader.ReadByte() == '0');

            if (!Result)
            {
                this.ErrorCode = SnapEnumParser.CharAsSnapError(reader.ReadChar());
            }
            else reader.ReadChar(); // double ':' after error code

            var length = reader.BaseStream.Length - reader.BaseStream.Position;
            var bytes = reader.ReadBytes((int)length);
            Data = System.Text.Encoding.UTF8.GetString(bytes);
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            // Writes 'SendingId:Data', e.g. id 3 with data 'abc' gives '3:abc'.
            writer.Write(string.Format("{0}:{1}", SendingId, this.Data));
        }

        public SnapPacket_LC() {}

        /// <summary>
        /// Builds an already successful packet around text that was not read from a stream.
        /// </summary>
        public SnapPacket_LC(string rawData)
        {
            this.Data = rawData;
            this.Result = true;
        }
    }
}
