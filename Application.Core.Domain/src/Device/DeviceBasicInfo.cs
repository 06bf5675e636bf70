/*
 * Holds a device's identity as strings, plus its type and a FifoVersion number.
 */
namespace Application.Core.Domain.Device
{
    public class DeviceBasicInfo
    {
        public string SerialNumber { get; set; }
        public string HardwareVersion { get; set; }
        public string FirmwareVersion { get; set; }
        public DeviceType Type { get; set; }
        public int FifoVersion { get; set; }
    }
}
