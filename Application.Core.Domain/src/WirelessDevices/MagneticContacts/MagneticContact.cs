/*
 * Base for magnetic contact models; reports WirelessDeviceType.MagneticContact unless a subclass
 * overrides Type.
 */
namespace Application.Core.Domain.WirelessDevices.MagneticContacts
{
    public abstract class MagneticContact : WirelessDevice
    {
        public override WirelessDeviceType Type
        {
            get { return WirelessDeviceType.MagneticContact; }
        }
    }
}
