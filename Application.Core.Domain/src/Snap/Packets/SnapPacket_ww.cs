using System;
using System.IO;
using Application.Core.Domain.Emi;
using Application.Core.Utils;

namespace Application.Core.Domain.Snap.Packets
{
    /// <summary>
    /// Write Buffer - saving data into MultiData script database.
    /// </summary>
    public class SnapPacket_ww : SnapPacket_w
    {
        /// <summary>
        /// Returns maximum bytes supported in buffer command on network.
        /// </summary>
        public static byte MaxDataSize => 250;

        #region properties

        /// <summary>
        /// Write request puts Data at Offset inside the sector given by Index.
        /// </summary>
        public override SnapPacket_wType Type => SnapPacket_wType.Write;

        public byte Index { get; set; }
        public ushort Offset { get; set; }
        /// <summary>
        /// Sent independently of Data, so callers must keep it equal to Data.Length and no larger
        /// than MaxDataSize.
        /// </summary>
        public byte Length { get; set; }

        public byte[] Data { get; set; }

        #endregion properties
        #region overrides

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            writer.Write(Index);
            writer.Write(Offset);
            writer.Write(Length);
            // Writes the raw array with no length prefix; a null Data throws here.
            writer.Write(Data);
        }

        #endregion overrides
    }
}
