/*
 * Base for detector models, fixing their WirelessDeviceType to Detector.
 */
namespace Application.Core.Domain.WirelessDevices.Detectors
{
    public abstract class Detector : WirelessDevice
    {
        public override WirelessDeviceType Type => WirelessDeviceType.Detector;
    }
}
