/*
 * Run subcommand of the w packet. After the Type byte it writes SceneName, and the reply is only
 * the status byte.
 */
using System.IO;
using Application.Core.Domain.Emi;
using Application.Core.Utils;

namespace Application.Core.Domain.Snap.Packets
{
    /// <summary>
    /// Run - Activating MultiData script pointed by script name.
    /// </summary>
    public class SnapPacket_wx : SnapPacket_w
    {
        #region properties

        public override SnapPacket_wType Type => SnapPacket_wType.RunScene;

        public string SceneName { get; set; }

        #endregion properties

        #region overrides

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
        }

        public override void Serialize(BinaryWriter writer)
        {
            base.Serialize(writer);
            // BinaryWriter writes the string with a length prefix in the writer's encoding. It
            // throws ArgumentNullException when SceneName is null, so SceneName must be set before
            // sending.
            writer.Write(SceneName);
        }

        #endregion overrides
    }
}
