/*
 * Reads the sections of one device by id with a single blocking SnapPacket_LR command, optionally
 * passing a mode. The success callback replaces the result with the sections parsed from the
 * reply. It throws through ThrowExceptionBRAROFENResult when the reply's Result flag is false. On
 * a command error the client is terminated and the empty list created up front is returned.
 */
using System.Collections.Generic;

using Application.Core.Domain.Snap;
using Application.Core.Domain.Snap.Packets;

namespace Application.Core.Services.OsmCommandClient
{
    public class StepGetSmartDevice : OsmCommandClientOperation
    {
        private readonly ISnapService _snapService;
        private readonly OsmCommandClientOperationInterface _osmClient;

        public StepGetSmartDevice(ISnapService snapService, OsmCommandClientOperationInterface client)
        {
            _snapService = snapService;
            _osmClient = client;
        }

        public ICollection<SectionValue> Run(uint id, int? mode)
        {
            ICollection<SectionValue> result = new List<SectionValue>();

            _osmClient.Actions.ChangeProgressValue(0);

            var packet = new SnapPacket_LR
            {
                DevicesToReadIds = new[] {id},
                Mode = mode
            };

            var command = _osmClient.CommandBuilder.RemoteSnap(packet.SerializeToString());

            _osmClient.Log.Info($"Query for smart device id {id}: " + command.ToXML());

            var cmdActions = new OsmResponseActions
            {
                Data = id,
                OnSuccess = (msg, data) =>
                {
                    var response = msg.SendAnyCommandResult;            
                    var deviceId = (uint)data;
                    var pkt = SnapPacket_L.CreateInstanceFromString(response) as SnapPacket_LR;
                    pkt.DeserializeFromString(response);
                    
                    // Sections are parsed before the Result flag is checked, so a failing reply
                    // still assigns result before the throw.
                    result = _snapService.GetSectionsFromReadPacket(pkt, deviceId, out _);
                    if (!pkt.Result)
                    {
                        ThrowExceptionBRAROFENResult(SnapEnumParser.SnapErrorAsChar(pkt.ErrorCode));
                    }
                    
                    _osmClient.Log.Info($"Got smart device id {deviceId}: " + msg.ToXML());
                    // There is only one command, so a single answer completes the progress.
                    _osmClient.Actions.ChangeProgressValue(100);
                },
                OnError = (msg, data) =>
                {
                    _osmClient.Log.Error($"Error getting smart device id {data}: " + msg.ErrorMessage);
                    _osmClient.SetTerminate();
                }
            };

            _osmClient.SendCommandBlocking(command, cmdActions, false);
            return result;
        }
    }
}
