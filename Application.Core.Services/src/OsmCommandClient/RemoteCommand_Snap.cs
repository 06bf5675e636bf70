/*
 * Send-any request carrying a Snap command as text, so "X" is sent as "SNAP=X".
 */
using System.Xml.Serialization;

namespace Application.Core.Services.OsmCommandClient
{
    [XmlRoot("packet")]
    public class RemoteCommand_Snap : OsmSendAnyCommand
    {
        public RemoteCommand_Snap() { }

        public RemoteCommand_Snap(OsmCommandParams commandParams,string snapCmd)
            : base(commandParams)
        {
            DeviceCommand = "SNAP=" + snapCmd;
        }
    }
}
