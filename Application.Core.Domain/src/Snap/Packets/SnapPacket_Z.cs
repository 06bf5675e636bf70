/*
 * Packet named Z that requests an acknowledgement and adds no fields of its own. Deserialize
 * throws InvalidOperationException, so this packet works only in the sending direction.
 */
using System.IO;
using Application.Core.Utils;

namespace Application.Core.Domain.Snap.Packets
{
    public class SnapPacket_Z : SnapPacketBase
    {
        public override string Name
        {
            get { return "Z"; }
        }


        #region overrides

        public override void Deserialize(BinaryReader reader)
        {
            throw new System.InvalidOperationException();
        }

        public override bool WithAck
        {
            get { return true; }
        }

        #endregion
    }
}
