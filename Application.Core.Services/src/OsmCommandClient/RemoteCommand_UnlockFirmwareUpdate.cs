/*
 * Send-any request whose device command is TMPUNLOCKFRMW= followed by the given code, for
 * unlocking a firmware update.
 */
using System.Xml.Serialization;

namespace Application.Core.Services.OsmCommandClient
{
    [XmlRoot("packet")]
    public class RemoteCommand_UnlockFirmwareUpdate : OsmSendAnyCommand
    {
        public RemoteCommand_UnlockFirmwareUpdate() { }

        public RemoteCommand_UnlockFirmwareUpdate(OsmCommandParams baseParams, string code)
            : base(baseParams)
        {
            DeviceCommand = "TMPUNLOCKFRMW=" + code;
        }
    }
}
