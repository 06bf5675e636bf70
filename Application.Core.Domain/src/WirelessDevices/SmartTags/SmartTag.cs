/*
 * Base for smart tag models; reports WirelessDeviceType.SmartTag unless a subclass overrides Type.
 */
namespace Application.Core.Domain.WirelessDevices.SmartTags
{
    public abstract class SmartTag : WirelessDevice
    {
        public override WirelessDeviceType Type
        {
            get { return WirelessDeviceType.SmartTag; }
        }
    }
}
