/*
 * Result of a device type check: an error message plus supported and already-exists flags.
 */
namespace VALNOTEC.Config.Two.Core.Models.ZonesAndDevices
{
    public class ValidateDeviceTypeResult
    {
        public string ErrorMessage { get; set; }

        public bool DeviceIsSupported { get; set; }

        public bool DeviceAlreadyExists { get; set; }
    }
}
