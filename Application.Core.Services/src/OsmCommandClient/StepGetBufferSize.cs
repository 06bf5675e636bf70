/*
 * Asks the device for its receive buffer size with one blocking command and turns the answer into
 * the chunk size used for writing. Values below OsmCommandClient.WriteDataBufferSize are raised to
 * that minimum, and other values are reduced by 64.
 */
using Application.Core.Domain;

namespace Application.Core.Services.OsmCommandClient
{
    public class StepGetBufferSize : OsmCommandClientOperation
    {
        public int Run(OsmCommandClientOperationInterface OsmClient)
        {
            var deviceBufferSize = 0;
            var command = OsmClient.CommandBuilder.GetDeviceRecvBufferSize();
            OsmClient.Log.Info("Query for buffer size: " + command.ToXML());

            var cmdActions = new OsmResponseActions
            {
                OnSuccess = (msg, data) =>
                {
                    OsmClient.Log.Info("Got buffer size: " + msg.ToXML());
                    deviceBufferSize = RemoteCommand_GetDeviceRecvBufferSize.GetResponse(msg);
                },
                OnError = (msg, data) =>
                {
                    OsmClient.Log.Error("Error getting buffer size: " + msg.ErrorMessage);
                    // On error deviceBufferSize stays 0, so the minimum below is returned whenever
                    // WriteDataBufferSize is positive.
                    OsmClient.SetTerminate();
                }
            };

            OsmClient.SendCommandBlocking(command, cmdActions, false);

            if (deviceBufferSize < OsmCommandClient.WriteDataBufferSize)
            {
                deviceBufferSize = OsmCommandClient.WriteDataBufferSize;
            }
            else
            {
                // For example, a reported 1024 becomes 960 when 1024 is not below the minimum.
                deviceBufferSize -= 64;
            }
            OsmClient.Log.Info($"Bufer size set to: {deviceBufferSize}");

            return deviceBufferSize;
        }
    }
}
