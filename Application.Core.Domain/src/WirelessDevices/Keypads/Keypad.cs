/*
 * Base for keypad models, fixing their WirelessDeviceType to Keypad.
 */
namespace Application.Core.Domain.WirelessDevices.Keypads
{
    public abstract class Keypad : WirelessDevice
    {
        public override WirelessDeviceType Type => WirelessDeviceType.Keypad;
    }
}
