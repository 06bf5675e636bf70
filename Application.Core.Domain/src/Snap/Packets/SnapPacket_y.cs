/*
 * Packet named y that requests an acknowledgement; the reply adds one status byte after the base
 * fields.
 */
using System.IO;
using Application.Core.Domain.Emi;
using Application.Core.Domain.Users;
using Application.Core.Utils;

namespace Application.Core.Domain.Snap.Packets
{
    public class SnapPacket_y : SnapPacketBase
    {
        public override string Name
        {
            get { return "y"; }
        }

        public bool Result { get; private set; }

        #region overrides

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            // Any byte except 0x30 makes Result true; 0x30 makes it false.
            Result = reader.ReadByte() != 0x30;
        }

        public override bool WithAck
        {
            get { return true; }
        }

        #endregion
    }
}
