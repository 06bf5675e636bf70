/*
 * Read subcommand of the w packet. The request names a sector index, a byte offset and a length. A
 * successful reply is read as index, offset and length, followed by that many data bytes.
 */
using System.IO;
using Application.Core.Domain.Emi;

namespace Application.Core.Domain.Snap.Packets
{
    /// <summary>
    /// Read Buffer - Reading data previously saved on device in MultiData sector.
    /// </summary>
    public class SnapPacket_wr : SnapPacket_w
    {
        /// <summary>
        /// Returns maximum bytes supported in buffer command on network.
        /// </summary>
        public static byte MaxDataSize => 250;

        #region properties

        public override SnapPacket_wType Type => SnapPacket_wType.Read;

        public byte Index { get; set; }
        public ushort Offset { get; set; }
        public byte Length { get; set; }

        public byte[] ResultData { get; private set; }

        #endregion properties

        #region overrides

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);

            // On a failed status nothing more is read, so Index, Offset and Length keep their
            // request values and ResultData stays null.
            if (Result)
            {
                Index = reader.ReadByte();
                // BinaryReader reads the two offset bytes little-endian, the same order
                // BinaryWriter uses in Serialize.
                Offset = reader.ReadUInt16();
                Length = reader.ReadByte();
                // ReadBytes returns fewer than Length bytes if the stream ends early.
                ResultData = reader.ReadBytes(Length);
            }
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            writer.Write(Index);
            // A request for Index 2, Offset 0x0100 and Length 16 appends the bytes 02 00 01 10
            // after the Type byte.
            writer.Write(Offset);
            writer.Write(Length);
        }

        #endregion overrides
    }
}
