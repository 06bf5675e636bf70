/*
 * Base for Pircam models, which report MotionDetectorPircam rather than MotionDetector as their
 * device type.
 */
namespace Application.Core.Domain.WirelessDevices.MotionDetectors
{
    public abstract class MotionDetectorPircam : MotionDetector
    {
        public override WirelessDeviceType Type
        {
            get { return WirelessDeviceType.MotionDetectorPircam; }
        }
    }
}
