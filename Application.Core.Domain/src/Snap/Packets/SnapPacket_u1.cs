/*
 * A second packet also named u. It is parsed the same way as SnapPacket_u but treats a different
 * status byte as failure.
 */
using System.IO;
using Application.Core.Domain.Emi;
using Application.Core.Domain.Users;
using Application.Core.Utils;

namespace Application.Core.Domain.Snap.Packets
{
    public class SnapPacket_u1 : SnapPacketBase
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
            // Result is false only for 0x61; any other byte, 0x30 included, gives true.
            Result = reader.ReadByte() != 0x61;
        }

        public override bool WithAck
        {
            get { return true; }
        }

        #endregion
    }
}
