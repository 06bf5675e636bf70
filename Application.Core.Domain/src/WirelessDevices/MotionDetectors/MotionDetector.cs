/*
 * Base for motion detector models; reports WirelessDeviceType.MotionDetector unless a subclass
 * overrides Type.
 */
namespace Application.Core.Domain.WirelessDevices.MotionDetectors
{
    public abstract class MotionDetector : WirelessDevice
    {
        public override WirelessDeviceType Type
        {
            get { return WirelessDeviceType.MotionDetector; }
        }
    }
}
