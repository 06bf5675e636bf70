/*
 * Writes wireless devices and remotes from an ITalrolorDevice to the connected device through
 * RemoteSnap commands, and can first remove all devices of a type. RunSend sends one SnapPacket_LW
 * per device asynchronously, keeps at most five unanswered, and checks each reply with
 * CheckSnapLPacketResult. A DeviceDatabaseException from that check triggers
 * TryDefragmentDatabase, a blocking defragment command, after which the same command is resent
 * with the same callbacks. Any other failure terminates the client and rethrows.
 */
using System.Collections.Generic;
using System.Threading;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.Device;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.Outputs;
using Application.Core.Domain.RemoteController;
using Application.Core.Domain.SmartTag;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Exceptions;
using Application.Core.Utils;

namespace Application.Core.Services.OsmCommandClient
{
    public class StepSendDevices : OsmCommandClientOperation
    {
        private readonly ISnapService _snapService;
        private readonly OsmCommandClientOperationInterface _osmClient;
        private readonly IDevice _device;

        public StepSendDevices(ISnapService snapService, OsmCommandClientOperationInterface client, IDevice device)
        {
            _snapService = snapService;
            _osmClient = client;
            _device = device;
        }

        /// <summary>
        /// Sends a single blocking SnapPacket_LG for the given type, and an error terminates the
        /// client.
        /// </summary>
        public void RunRemove(SnapL_DeviceType deviceType)
        {
            _osmClient.Log.Info("Removing devices");
            var packet = new SnapPacket_LG
            {
                DeviceType = deviceType
            };
            var command = _osmClient.CommandBuilder.RemoteSnap(packet.SerializeToString());
            _osmClient.Log.Info("Removing all devices: " + command.ToXML());
            
            var cmdActions = new OsmResponseActions
            {
                OnSuccess = (msg, data) =>
                    _osmClient.Log.Info("All devices removed: " + msg.ToXML()),
                OnError = (msg, data) =>
                {
                    _osmClient.Log.Error("Error removing all devices: " + msg.ErrorMessage);
                    _osmClient.SetTerminate();
                }
            };

            _osmClient.SendCommandBlocking(command, cmdActions, false);
        }
        
        public void RunSend(SnapL_DeviceType deviceType)
        {
            // Only TALROLOR devices hold wireless devices and remotes; for any other device nothing is
            // sent.
            var talrolorDevice = _device as ITalrolorDevice;
            if (talrolorDevice == null)
            {
                return;
            }

            var devices = new List<object>();

            // DEVICE_R sends remote controllers and then smart tags, and DEVICE_Z sends wireless
            // inputs and then outputs; the other types send nothing.
            switch (deviceType)
            {
                case SnapL_DeviceType.DEVICE_R:
                    devices.AddRange(talrolorDevice.RemoteControllers);
                    devices.AddRange(talrolorDevice.SmartTags);
                    break;

                case SnapL_DeviceType.DEVICE_Z:
                    devices.AddRange(talrolorDevice.WirelessInputs);
                    devices.AddRange(talrolorDevice.WirelessOutputs);
                    break;

                case SnapL_DeviceType.DEVICE_A:
                case SnapL_DeviceType.DEVICE_h:
                default:
                    return;
            }

            var devicesCount = devices.Count;
            _osmClient.Log.Info($"Sending devices ({devicesCount})");

            var queued = 0;
            var devicesSend = 0;
            // Record ids are 1-based and rise by one per device in list order across both kinds.
            // With two remotes and one tag, for example, the tag gets id 3.
            var id = 1;
            
            foreach (var device in devices)
            {
                if (_osmClient.IsTerminated())
                {
                    return;
                }
                
                // Waits while more than four commands are unanswered, so a sixth is queued only
                // after one of the first five succeeds. queued drops only on success.
                while (queued > 4)
                {
                    _osmClient.ProcessResponses();
                    Thread.Sleep(20);
                }

                // A device matching none of the four interfaces is sent as this empty packet and
                // does not use up an id.
                var packet = new SnapPacket_LW();
                
                if (device is IWirelessInput wirelessInput)
                {
                    packet = _snapService.GetWritePacketForWirelessInput(wirelessInput, id++);
                }
                else if (device is ITalrolorWirelessOutput wirelessOutput)
                {
                    packet = _snapService.GetWritePacketForWirelessOutput(wirelessOutput, id++);
                }
                else if (device is IRemoteController rc)
                {
                    packet = _snapService.GetWritePacketForRemoteController(rc, id++);
                }
                else if (device is ISmartTag tag)
                {
                    packet = _snapService.GetWritePacketForSmartTag(tag, id++);
                }

                var command = _osmClient.CommandBuilder.RemoteSnap(packet.SerializeToString());
                _osmClient.Log.Info("Adding device: " + command.ToXML());

                // Declared first so the success callback can refer to its own actions when
                // resending the command.
                OsmResponseActions cmdActions = null;
                cmdActions = new OsmResponseActions
                {
                    Data = command.msg,
                    OnSuccess = (msg, data) =>
                    {
                        _osmClient.Log.Info("Response for adding device: " + msg.ToXML());
                        var result = msg.SendAnyCommandResult;
                        var pkt = SnapPacket_L.CreateInstanceFromString(result) as SnapPacket_LW;
                        pkt.DeserializeFromString(result);
                        
                        try
                        {
                            _snapService.CheckSnapLPacketResult(pkt);
                        }
                        catch (DeviceDatabaseException)
                        {
                            // After a successful defragment the identical command is resent.
                            // queued is left unchanged because the slot now belongs to the retry.
                            // A failed defragment rethrows the database exception.
                            if (!TryDefragmentDatabase())
                            {
                                throw;
                            }

                            _osmClient.SendCommandAsync(command, cmdActions);
                            return;
                        }
                        catch
                        {
                            // Other failed results end the whole run, so the remaining devices are
                            // not sent.
                            _osmClient.SetTerminate();
                            throw;
                        }

                        --queued;
                        _osmClient.Actions.ChangeProgressValue(Functions.ChangeAsPercent(++devicesSend, devicesCount));
                    },
                    OnError = (msg, data) =>
                    {
                        _osmClient.Log.Error("Error adding device: " + msg.ErrorMessage);
                        _osmClient.SetTerminate();
                    }
                };

                _osmClient.SendCommandAsync(command, cmdActions);
                ++queued;
            }
        }

        /// <summary>
        /// Sends a blocking SnapPacket_LF and reports whether the reply flagged success; a command
        /// error terminates the client and returns false.
        /// </summary>
        private bool TryDefragmentDatabase()
        {
            var packet = new SnapPacket_LF();

            var command = _osmClient.CommandBuilder.RemoteSnap(packet.SerializeToString());
            _osmClient.Log.Info("Defragmenting database");

            // Starts true, so if neither callback runs the defragment counts as successful.
            var defragmentResponse = true;

            var cmdActions = new OsmResponseActions
            {
                Data = command.msg,
                OnSuccess = (msg, data) =>
                {
                    _osmClient.Log.Info("Response for adding device: " + msg.ToXML());
                    var result = msg.SendAnyCommandResult;
                    var pkt = SnapPacket_L.CreateInstanceFromString(result) as SnapPacket_LF;
                    pkt.DeserializeFromString(result);
                    defragmentResponse = pkt.Result;
                },
                OnError = (msg, data) =>
                {
                    _osmClient.SetTerminate();
                    defragmentResponse = false;
                }
            };

            _osmClient.SendCommandBlocking(command, cmdActions, false);
            return defragmentResponse;
        }
    }
}
