/*
 * Base for siren models; reports WirelessDeviceType.Siren unless a subclass overrides Type.
 */
namespace Application.Core.Domain.WirelessDevices.Sirens
{
    public abstract class Siren : WirelessDevice
    {
        public override WirelessDeviceType Type
        {
            get { return WirelessDeviceType.Siren; }
        }
    }
}
