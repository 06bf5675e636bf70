/*
 * Writes one device's sections back to the connected device as a single blocking RemoteSnap
 * command. ISnapService.GetWritePacketForSmartDevice builds the packet. The success callback
 * parses the reply as SnapPacket_LW and throws through ThrowExceptionBRAROFENResult when its
 * Result flag is false, and a command error terminates the client.
 */
using System.Collections.Generic;
using Application.Core.Domain.Snap;
using Application.Core.Domain.Snap.Packets;

namespace Application.Core.Services.OsmCommandClient
{
    public class StepSendSmartDevice : OsmCommandClientOperation
    {
        private readonly ISnapService _snapService;
        private readonly OsmCommandClientOperationInterface _osmClient;

        public StepSendSmartDevice(ISnapService snapService, OsmCommandClientOperationInterface client)
        {
            _snapService = snapService;
            _osmClient = client;
        }

        public void Run(ICollection<SectionValue> deviceSections)
        {
            _osmClient.Actions.ChangeProgressValue(0);

            var packet = _snapService.GetWritePacketForSmartDevice(deviceSections);
            
            var command = _osmClient.CommandBuilder.RemoteSnap(packet.SerializeToString());
            _osmClient.Log.Info("Updating smart device: " + command.ToXML());

            var cmdActions = new OsmResponseActions
            {
                Data = command.msg,
                OnSuccess = (msg, data) =>
                {
                    _osmClient.Log.Info("Updated smart device: " + msg.ToXML());
                    // Progress reaches 100 as soon as any reply arrives, before the Result flag is
                    // checked, so a rejected write still shows full progress when the exception is
                    // thrown.
                    _osmClient.Actions.ChangeProgressValue(100);
                    
                    var result = msg.SendAnyCommandResult;
                    var pkt = SnapPacket_L.CreateInstanceFromString(result) as SnapPacket_LW;
                    pkt.DeserializeFromString(result);
                    if (!pkt.Result)
                    {
                        ThrowExceptionBRAROFENResult(SnapEnumParser.SnapErrorAsChar(pkt.ErrorCode));
                    }
                    
                    _osmClient.Log.Info("Updated smart device: " + msg.ToXML());
                    _osmClient.Actions.ChangeProgressValue(100);
                },
                OnError = (msg, data) =>
                {
                    _osmClient.Log.Error("Error updating smart device: " + msg.ErrorMessage);
                    _osmClient.SetTerminate();
                }
            };

            _osmClient.SendCommandBlocking(command, cmdActions, false);
        }
    }
}
