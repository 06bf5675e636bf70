/*
 * Packet named u that requests an acknowledgement; its reply adds one status byte after the base
 * fields.
 */
using System.IO;
using Application.Core.Domain.Emi;
using Application.Core.Domain.Users;
using Application.Core.Utils;

namespace Application.Core.Domain.Snap.Packets
{
    public class SnapPacket_u : SnapPacketBase
    {
        public override string Name
        {
            get { return "u"; }
        }

        public bool Result { get; private set; }


        #region overrides

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            // Result is true for every byte except 0x30, so 0x31 gives true and 0x30 gives false.
            Result = reader.ReadByte() != 0x30;
        }

        public override bool WithAck
        {
            get { return true; }
        }

        #endregion
    }
}
