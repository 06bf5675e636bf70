using Application.Core.Domain.Device;
using Application.Core.Exceptions;
using Application.Core.Resources;
using System;
using System.Linq;

namespace Application.Core.Services.OsmCommandClient {
    public class OsmCommandClientOperationInterface {
        // --------------------------------------------------------------------
        // Public methods
        // --------------------------------------------------------------------

        /// <summary>
        /// Clear all waiting operations.
        /// </summary>
        public Action ClearCommandAnswerWaitingPool = () => { };

        /// <summary>
        /// Wait for all async actions.
        /// </summary>
        /// <returns>Is OK</returns>
        public Func<bool> WaitForAllProcessed = () => { return false; };

        /// <summary>
        /// Send async command.
        /// </summary>
        public Action<OsmPacket, OsmResponseActions> SendCommandAsync = (OsmPacket osmPacket, OsmResponseActions osmResponseActions) => { };

        /// <summary>
        /// Send blocking command.
        /// </summary>
        /// <returns>Is OK</returns>
        public Func<OsmPacket, OsmResponseActions, bool, bool> SendCommandBlocking = (OsmPacket osmPacket, OsmResponseActions osmResponseActions, bool throwException) => { return false; };

        /// <summary>
        /// Process messages from response queue.
        /// </summary>
        public Action ProcessResponses = () => { };


        // --------------------------------------------------------------------

        /// <summary>
        /// Set to terminate state.
        /// </summary>
        public Action SetTerminate = () => { };

        /// <summary>
        /// State terminated?
        /// </summary>
        /// <returns>Is terminated</returns>
        public Func<bool> IsTerminated = () => { return false; };

        // --------------------------------------------------------------------

        // Log
        public NLog.Logger Log;

        // Actions
        public OsmClientActions Actions;

        // Remote Commands
        public OsmRemoteCommandBuilder CommandBuilder;

        // Device attributes
        public DeviceAttributesSet DeviceAttributes;

        public OsmCommandClientOperationInterface() {
            Log = NLog.LogManager.GetCurrentClassLogger();
        }
    }


    /// <summary>
    /// Base class for client operations. It runs single blocking commands and turns device error
    /// codes into exceptions.
    /// </summary>
    public abstract class OsmCommandClientOperation {

        /// <summary>
        /// Run single command and push CommandSet through callbacks
        /// </summary>
        /// <param name="OsmClient">Client interface used for the operation, provides SendCommandBlocking, SetTerminate and Log</param>
        /// <param name="command">command sent to the device</param>
        /// <param name="ItemName">Message item name for trace outputs.</param>        
        public string RunSingleCommand(OsmCommandClientOperationInterface OsmClient,
                                       OsmPacket command,
                                       string ItemName) {
            string response = "";
            OsmClient.Log.Info(ItemName + ": " + command.ToXML());

            OsmResponseActions rsa = new OsmResponseActions {
                OnSuccess = (msg, data) => {
                    // The response is captured by the closure; if the command fails or gets no
                    // reply, the method returns an empty string.
                    response = msg.GetResult(command.msg);
                    OsmClient.Log.Info(ItemName + ": OK: " + msg.ToXML());
                },
                OnError = (msg, data) => {
                    OsmClient.Log.Error(ItemName + ": ERR: " + msg.ErrorMessage);
                    // Any error terminates the whole client, not just this command.
                    OsmClient.SetTerminate();
                }
            };

            // Passing false means failures go to OnError instead of being thrown.
            OsmClient.SendCommandBlocking(command, rsa, false);

            // value was set by Result Handler function ( OnSuccess )
            return response;
        }

        /// <summary>
        /// This always throws. Known codes map to a specific message, and any other character gives
        /// an unknown-error exception.
        /// </summary>
        protected void ThrowExceptionFNISTECResult(char errorCode) {
            switch (errorCode) {
                case 'F':
                    throw new DeviceDatabaseException(Resource.LackOfSpaceToSaveDevice);
                case 'N':
                    throw new WirelessDeviceException(Resource.ThereIsNoDeviceWithThisLineNumber);
                case 'I':
                    throw new WirelessDeviceException(Resource.ThereIsAlreadyDeviceWithThisLineNumber);
                case 'S':
                    throw new WirelessDeviceException(Resource.ThereIsAlreadyDeviceWithThisSerialNumber);
                case 'T':
                    throw new WirelessDeviceException(Resource.WrongDeviceType);
                case 'E':
                    throw new DeviceDatabaseException(Resource.FlashMemoryError);
                case 'C':
                    throw new WirelessDeviceException(Resource.WrongCommandFormat);
                case 'R':
                    throw new WirelessDeviceException(Resource.ThereIsAlreadyDeviceWithThisRadioID);
                case 'D':
                    throw new WirelessDeviceException(Resource.DeviceRadioConnectionFailed);
                default:
                    throw new WirelessDeviceException(Resource.UnknownError);
            }
        }

        /// <summary>
        /// This always throws. Used for smart device reads and writes, where the device is already
        /// on the line: R and D report a failed radio exchange, F, E and N keep their list meanings.
        /// </summary>
        protected void ThrowExceptionBRAROFENResult(char errorCode) {
            switch (errorCode) {
                case 'F':
                    throw new DeviceDatabaseException(Resource.LackOfSpaceToSaveDevice);
                case 'E':
                    throw new DeviceDatabaseException(Resource.FlashMemoryError);
                case 'N':
                    throw new WirelessDeviceException(Resource.ThereIsNoDeviceWithThisLineNumber);
                case 'R':
                case 'D':
                    throw new WirelessDeviceException(Resource.DeviceRadioConnectionFailed);
                case 'C':
                    throw new WirelessDeviceException(Resource.WrongCommandFormat);
                case 'T':
                    throw new WirelessDeviceException(Resource.WrongDeviceType);
                default:
                    throw new WirelessDeviceException(Resource.UnknownError);
            }
        }

        /// <summary>
        /// Writes data in frames of frameSize bytes at addresses 0..data.Length, with at most
        /// multiPackets frames outstanding. The last frame (marked as the end of the transfer) is
        /// sent only after every other frame was acknowledged. A frame counts as acknowledged when
        /// the reply echoes its mask and address range. Returns false when any frame failed.
        /// </summary>
        protected bool SendDataFrames(OsmCommandClientOperationInterface osmClient, byte[] data, int frameSize, int multiPackets,
                                      Func<byte[], int, int, bool, OsmPacket> buildFrame, string itemName) {
            var failed = false;
            var framesCount = (data.Length + frameSize - 1) / frameSize;
            var framesGot = 0;
            var sendCommands = 0;

            osmClient.Log.Info($"{itemName}: {data.Length} bytes in {framesCount} frames");
            osmClient.ClearCommandAnswerWaitingPool();

            for (int i = 0; i < framesCount && !osmClient.IsTerminated();) {
                var last = i == framesCount - 1;
                if (sendCommands - framesGot >= multiPackets || (last && sendCommands > framesGot)) {
                    // Wait until outstanding frames are processed; the last frame waits for all.
                    System.Threading.Thread.Sleep(10);
                    osmClient.ProcessResponses();
                    continue;
                }

                var start = i * frameSize;
                var end = Math.Min(start + frameSize, data.Length);
                var command = buildFrame(data, start, end, last);
                // Mask and address range: the first 22 characters of the request.
                var header = command.msg.DeviceCommand.Substring(0, 22);

                var frameActions = new OsmResponseActions {
                    Data = i + 1,
                    OnSuccess = (msg, frame) => {
                        if (msg.SendAnyCommandResult == null || !msg.SendAnyCommandResult.StartsWith(header)) {
                            osmClient.Log.Error($"{itemName}: frame {frame} not accepted: " + msg.ToXML());
                            failed = true;
                            osmClient.SetTerminate();
                        }
                        framesGot = framesGot + 1;
                        osmClient.Actions.ChangeProgressValue(Application.Core.Utils.Functions.ChangeAsPercent(framesGot, framesCount));
                        osmClient.Actions.Alive();
                    },
                    OnError = (msg, frame) => {
                        osmClient.Log.Error($"{itemName}: error in frame {frame}: " + msg.ErrorMessage);
                        failed = true;
                        osmClient.SetTerminate();
                    }
                };

                osmClient.SendCommandAsync(command, frameActions);
                ++sendCommands;
                ++i;
                osmClient.ProcessResponses();
            }

            osmClient.WaitForAllProcessed();

            return !failed && framesGot == framesCount && !osmClient.IsTerminated();
        }

        /// <summary>
        /// Reads one device attribute (GETATTRIBUTE=n) with a blocking command. Returns null when
        /// the panel gives no value.
        /// </summary>
        protected DeviceAttribute ReadAttribute(OsmCommandClientOperationInterface osmClient, DeviceInfo name) {
            DeviceAttribute result = null;
            var attribute = new DeviceAttribute(name);
            var command = osmClient.CommandBuilder.GetAttribute(attribute);
            osmClient.Log.Info($"Query attribute {name}: {command.ToXML()}");

            var actions = new OsmResponseActions {
                OnSuccess = (msg, data) => {
                    osmClient.Log.Info($"Got attribute {name}: {msg.ToXML()}");
                    if (!string.IsNullOrEmpty(msg.SendAnyCommandResult) && msg.SendAnyCommandResult.StartsWith("ATTRIBUTE")) {
                        attribute.SetValue(msg.SendAnyCommandResult);
                        result = attribute;
                    }
                },
                OnError = (msg, data) => {
                    osmClient.Log.Error($"Error getting attribute {name}: {msg.ErrorMessage}");
                }
            };

            osmClient.SendCommandBlocking(command, actions, false);
            return result;
        }
    }

    // --------------------------------------------------------------------

}
