/*
 * Login packet 'P': the request writes the code followed by a zero byte, and the reply is a single
 * byte mapped to an AuthorizationType.
 */
using System;
using System.IO;
using Application.Core.Domain.Connection;

namespace Application.Core.Domain.Snap.Packets
{
    /// <summary>
    /// asks for login
    /// </summary>
    public class SnapPacket_P : SnapPacketBase
    {
        public string Code { get; set; }
        public override string Name { get { return "P"; } }
        public AuthorizationType AuthorizationType { get; private set; }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
            var rawBite = reader.ReadByte();
            // A byte that is not a defined AuthorizationType value becomes Unspecified instead of
            // an undefined enum value.
            AuthorizationType = Enum.IsDefined(typeof (AuthorizationType), (int)rawBite) ? (AuthorizationType)rawBite : AuthorizationType.Unspecified;
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            writer.Write(Code);
            writer.Write((byte)0);//at the end of password null char
        }

        public override bool WithAck { get; } = true;
    }
}
