/*
 * Base for the w subcommand packets. The written form is the base fields, then the Type byte, then
 * whatever the subclass appends, and the reply adds one status byte.
 */
using System;
using System.IO;
using Application.Core.Domain.Emi;
using Application.Core.Tcl.Domain.MultiData;
using Application.Core.Utils;

namespace Application.Core.Domain.Snap.Packets
{
    public abstract class SnapPacket_w : SnapPacketBase
    {
        public override string Name => "w";

        public bool Result { get; private set; }

        public abstract SnapPacket_wType Type { get; }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            // Any status byte other than 0x30 sets Result to true. A subclass that reads more must
            // call this first so the status byte is consumed.
            Result = reader.ReadByte() != 0x30;
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            writer.Write((byte)Type);
        }

        public override bool WithAck => true;
    }
}
