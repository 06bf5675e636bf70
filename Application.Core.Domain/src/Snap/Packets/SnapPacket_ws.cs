/*
 * Save subcommand of the w packet. After the Type byte it writes one Index byte, and SnapPacket_w
 * parses the reply as a single status byte.
 */
using System.IO;
using Application.Core.Domain.Emi;
using Application.Core.Utils;

namespace Application.Core.Domain.Snap.Packets
{
    /// <summary>
    /// Save - Saving MultiData script in device memory with specific index
    /// </summary>
    public class SnapPacket_ws : SnapPacket_w
    {
        #region properties

        public override SnapPacket_wType Type => SnapPacket_wType.Save;

        public byte Index { get; set; }

        #endregion properties
        #region overrides

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            writer.Write(Index);
        }

        #endregion overrides
    }
}
