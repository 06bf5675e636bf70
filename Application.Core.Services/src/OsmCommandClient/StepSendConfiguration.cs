using Application.Core.Domain.Connection;
using Application.Core.Domain.MemoryMap;

namespace Application.Core.Services.OsmCommandClient
{
    /// <summary>
    /// Writes the configuration memory map to the panel from address 0. The map is coded with the
    /// panel serial number (CRC-encoded transfer) and sent in configuration frames; the last frame
    /// carries the end mark, on which the panel decodes and takes the map.
    /// </summary>
    public class StepSendConfiguration : OsmCommandClientOperation
    {
        private readonly OsmCommandClientOperationInterface _osmClient;
        private readonly OsmDeviceConnection _gprs;
        private readonly Config _config;
        private readonly IMemoryMapService _memoryMapService;
        private readonly ICryptographyService _cryptographyService;

        public StepSendConfiguration(OsmCommandClientOperationInterface osmClient, OsmDeviceConnection gprs, Config config)
        {
            _osmClient = osmClient;
            _gprs = gprs;
            _config = config;
            _cryptographyService = new CryptographyService();
            _memoryMapService = new MemoryMapService(new BinarySerializeService(), _cryptographyService, new CrcService());
        }

        public void Run()
        {
            _osmClient.Log.Info("Sending configuration");
            _osmClient.Actions.ChangeProgressValue(0);

            var mapBytes = _memoryMapService.Serialize(_config, 0);

            // A serial number that is not numeric codes the map with 0, as the panel side does.
            uint serialNumber;
            uint.TryParse(_gprs.SerialNumber, out serialNumber);
            var encodedMap = _cryptographyService.EncodeMemoryMap(mapBytes, serialNumber, 0);

            var sent = SendDataFrames(_osmClient, encodedMap, OsmCommandClient.WriteDataBufferSize, OsmCommandClient.ReadMultiPackets,
                (data, start, end, last) => _osmClient.CommandBuilder.SetDataConfiguration(data, start, end, last),
                "Configuration");

            if (!sent)
            {
                throw new OsmClientException("Error sending configuration");
            }

            _osmClient.Log.Info("Configuration sent");
        }
    }
}
