/*
 * Clear subcommand of the w packet. After the Type byte it writes one byte naming the sector to
 * clear, or 0xff for all sectors; the reply is only the status byte.
 */
using System.IO;
using Application.Core.Domain.Emi;
using Application.Core.Utils;

namespace Application.Core.Domain.Snap.Packets
{
    public class SnapPacket_wf : SnapPacket_w
    {
        public const byte ClearAllValue = 0xff;

        public override SnapPacket_wType Type => SnapPacket_wType.Clear;

        /// <summary>
        /// 255 for all sectors.
        /// </summary>
        public byte Index { get; set; }

        public bool ClearAll { get; set; }

        #region overrides

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
        }

        #endregion overrides

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            // ClearAll takes priority over Index, so ClearAll true with Index 3 still writes 0xff.
            // Index 0xff with ClearAll false writes the same byte.
            if (ClearAll)
            {
                writer.Write((byte)0xff);
            }
            else
            {
                writer.Write(Index);
            }
        }
    }
}
