using Application.Core.Domain.Connection;

namespace Application.Core.Services.OsmCommandClient
{
    /// <summary>
    /// Uploads a firmware image in firmware frames from address 0; the last frame carries the end
    /// mark. Returns false when a frame was not accepted or the job was stopped.
    /// </summary>
    public class StepSendFirmware : OsmCommandClientOperation
    {
        public bool Run(OsmCommandClientOperationInterface osmClient, byte[] firmware, OsmDeviceConnection gprs)
        {
            if (firmware == null || firmware.Length == 0)
            {
                osmClient.Log.Error("No firmware to send");
                return false;
            }

            osmClient.Log.Info($"Sending firmware to {gprs?.SerialNumber}");
            osmClient.Actions.ChangeProgressValue(0);

            var sent = SendDataFrames(osmClient, firmware, OsmCommandClient.WriteDataBufferSize, OsmCommandClient.ReadMultiPackets,
                (data, start, end, last) => osmClient.CommandBuilder.SetDataFirmware(data, start, end, last),
                "Firmware");

            osmClient.Log.Info(sent ? "Firmware sent" : "Firmware not sent");
            return sent;
        }
    }
}
