/*
 * Reads device data for a list of device ids, with each id read by its own SnapPacket_LR command.
 * The ids come from ISnapService.GetDevicesIds, which is given SendAndRecieveIdsOSM as the
 * callback that carries its id packets over the OSM client and returns the reply. Reads are sent
 * asynchronously with at most 16 awaiting an answer. Each success callback adds the parsed
 * sections to the shared DevicesSet and advances the progress. An error terminates the client,
 * which stops further sends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Application.Core.Domain.Device;
using Application.Core.Domain.Snap.Packets;

using Application.Core.Utils;

namespace Application.Core.Services.OsmCommandClient
{
    public class StepGetDevices : OsmCommandClientOperation
    {
        private readonly ISnapService _snapService;
        private readonly OsmCommandClientOperationInterface _osmClient;

        public StepGetDevices(ISnapService snapService, OsmCommandClientOperationInterface client)
        {
            _snapService = snapService;
            _osmClient = client;
        }
        
        public DevicesSet Run(bool smartsOnly, DeviceModules modules = null)
        {
            _osmClient.Actions.ChangeProgressValue(0);
            // DEVICE_h ids are fetched only when no module filter is given or the filter includes
            // SMART_HOME; otherwise that list is empty.
            var osmReceivedDeviceIds = modules == null || modules.Contains(DeviceModule.SMART_HOME)
                ? _snapService.GetDevicesIds(SnapL_DeviceType.DEVICE_h, SendAndRecieveIdsOSM)
                : new List<uint>();
                
            var deviceIds = osmReceivedDeviceIds.ToList();
            if (!smartsOnly)
            {
                // For a full read the TALROLOR device ids come first, followed by the infrastructure
                // ids.
                deviceIds = _snapService
                    .GetDevicesIds(SnapL_DeviceType.DEVICE_A, SendAndRecieveIdsOSM)
                    .Concat(osmReceivedDeviceIds)
                    .ToList();
            }

            var devices = new DevicesSet();

            var devicesCount = deviceIds.Count();
            var sendedCommands = 0;
            var commandsGot = 0;
            // This is the maximum number of reads awaiting an answer at once; the loop sleeps and
            // pumps responses when it is reached.
            var commandCachePoolSize = 16; 
            
            // i advances only after a send, so a throttled pass retries the same id.
            for (int i = 0; i < devicesCount && !_osmClient.IsTerminated();)
            {
                if (sendedCommands - commandsGot >= commandCachePoolSize)
                {
                    // Halt execution until at least one command is processed
                    Thread.Sleep(5);
                    _osmClient.ProcessResponses();
                    continue;
                }
                
                var id = deviceIds[i];
                // Each packet holds one id, so every response maps to a single device.
                var packet = new SnapPacket_LR {DevicesToReadIds = new[] {id}};
                var command = _osmClient.CommandBuilder.RemoteSnap(packet.SerializeToString());

                _osmClient.Log.Info($"Query for device id {id}: " + command.ToXML());

                var cmdActions = new OsmResponseActions
                {
                    Data = id,
                    OnSuccess = (msg, data) =>
                    {
                        // The counter is incremented first so the progress below includes this
                        // response. Errors do not increment it, but they terminate the loop.
                        ++commandsGot;

                        var result = msg.SendAnyCommandResult;
                        var deviceId = (uint)data;
                        var snapPacket =
                            SnapPacket_L.CreateInstanceFromString(result) as SnapPacket_LR;
                        snapPacket.DeserializeFromString(result);
                        var sections = _snapService.GetSectionsFromReadPacket(snapPacket, deviceId, out var readDeviceId);
                        // Entries are keyed by the id that GetSectionsFromReadPacket reports back,
                        // not by the requested id held in data.
                        devices.Add(readDeviceId, sections);

                        _osmClient.Log.Info($"Got device id {deviceId}: " + msg.ToXML());
                        _osmClient.Actions.ChangeProgressValue(Functions.ChangeAsPercent(commandsGot, devicesCount));
                    },
                    OnError = (msg, data) =>
                    {
                        _osmClient.Log.Error($"Error getting device id {data}: " + msg.ErrorMessage);
                        _osmClient.SetTerminate();
                    }
                };

                _osmClient.SendCommandAsync(command, cmdActions);
                ++sendedCommands;
                ++i;
                _osmClient.ProcessResponses();
            }
            
            _osmClient.WaitForAllProcessed();
            _osmClient.Log.Info("Got devices");
            return devices;
        }
        
        /// <summary>
        /// Acts as a synchronous bridge for GetDevicesIds. It serializes the packet into a
        /// RemoteSnap command, runs it through RunSingleCommand and parses the reply text back into
        /// a SnapPacket_LL.
        /// </summary>
        private SnapPacket_LL SendAndRecieveIdsOSM(SnapPacket_LL sendPacket)
        {
            var cmd = _osmClient.CommandBuilder.RemoteSnap(sendPacket.SerializeToString());
            var senderId = sendPacket.SendingDeviceId;
            var response = RunSingleCommand(_osmClient, cmd, $"Get Ids from ({senderId})");
            var packet = SnapPacket_L.CreateInstanceFromString(response) as SnapPacket_LL;
            packet.DeserializeFromString(response);
            return packet;
        }
    }
}
