/*
 * Packet named s that requests an acknowledgement. After the base fields are read, one more byte
 * sets Result.
 */
using System.IO;
using Application.Core.Domain.Emi;
using Application.Core.Domain.Users;
using Application.Core.Utils;

namespace Application.Core.Domain.Snap.Packets
{
    public class SnapPacket_s : SnapPacketBase
    {
        public override string Name
        {
            get { return "s"; }
        }

        public bool Result { get; private set; }

        #region overrides

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);

            // A byte of 0 gives false; 1, or any other nonzero value, gives true.
            Result = reader.ReadByte() != 0;
        }

        public override bool WithAck
        {
            get { return true; }
        }
        #endregion
    }
}
