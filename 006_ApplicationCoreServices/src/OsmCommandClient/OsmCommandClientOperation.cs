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
    }

    // --------------------------------------------------------------------

}
