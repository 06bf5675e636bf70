using System;
using System.IO;
using Application.Core.Tcl.Domain.MultiData;
using Application.Core.Utils;

namespace Application.Core.Domain.Snap.Packets
{
    /// <summary>
    /// Info Request - Retrieving details about MultiData script database.
    /// </summary>
    public class SnapPacket_wi : SnapPacket_w
    {
        #region properties

        /// <summary>
        /// Info request sends no arguments beyond the subcommand byte.
        /// </summary>
        public override SnapPacket_wType Type => SnapPacket_wType.GetInfo;

        public MultiDataInfo Result { get; private set; }

        #endregion properties

        #region overrides

        /// <summary>
        /// Reply fields after the status byte are fixed-width hex text, 18 characters in all.
        /// </summary>
        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);

            // A reply too short to hold the 18 info characters carries no info payload.
            if (reader.BaseStream.CanSeek && reader.BaseStream.Length - reader.BaseStream.Position < 18)
            {
                Result = null;
                return;
            }

            // Four hex characters hold at most 0xFFFF, which fits the ushort that HexToUShort
            // returns.
            var sectorSize = new string(reader.ReadChars(4));
            var scriptMaxSize = new string(reader.ReadChars(4));
            // Two hex characters fit one byte, giving at most 255 scripts.
            var scriptCount = new string(reader.ReadChars(2));
            // Eight hex characters give a 32-bit mask, one bit per script slot.
            var sectorMask = new string(reader.ReadChars(8));

            // The status byte is not checked here; only replies long enough to hold the info text are parsed.
            Result = new MultiDataInfo
            {
                SectorSize = Converters.HexToUShort(sectorSize),
                MaxScriptSize = Converters.HexToUShort(scriptMaxSize),
                MaxScriptsCount = Converters.HexToByte(scriptCount),
                ValidScriptsBitvector = Converters.HexToUInt(sectorMask)
            };
        }

        #endregion overrides
    }
}
