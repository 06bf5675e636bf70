/*
 * Send-any request whose device command is RESET; XmlSerializer needs its parameterless
 * constructor.
 */
using System.Xml.Serialization;

namespace Application.Core.Services.OsmCommandClient
{
    [XmlRoot("packet")]
    public class RemoteCommand_ResetDevice : OsmSendAnyCommand
    {
        public RemoteCommand_ResetDevice() { }

        public RemoteCommand_ResetDevice(OsmCommandParams commandParams)
            : base(commandParams)
        {
            DeviceCommand = "RESET";
        }
    }
}
