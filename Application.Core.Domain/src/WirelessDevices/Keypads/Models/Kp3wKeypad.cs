/*
 * Five-button keypad with LCD. It sets Radio868, so its XML form XmlKp3wDevice derives from
 * XmlWirelessDevice868 rather than the 433 base that KP1W and KP2W use.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Resources;

namespace Application.Core.Domain.WirelessDevices.Keypads.Models
{
    /// <summary>
    /// KP3W entry on the 868 band; its serials are decimal, 830000000 to 839999999, and it is
    /// offered only with TALROLOR300W.
    /// </summary>
    [WirelessDevice]
    public class Kp3wKeypad : Keypad
    {
        public override string NameShortcut => "KP3W";
        public override string Name => Resource.FiveButtonsKeypadWithLCD;
        /// <summary>
        /// With decimal bounds, 839999999 - 830000000 + 1 gives 10,000,000 serials. Both bounds fit
        /// easily within uint.
        /// </summary>
        public override uint SerialNumberMin => 830000000;
        public override uint SerialNumberMax => 839999999;
        public override RadioType RadioType => RadioType.Radio868;
        public override string IconResourceName => "KP3W";

        /// <summary>
        /// A single-item list, rebuilt on each read.
        /// </summary>
        public override ICollection<DeviceType> AvailableDevices => new List<DeviceType>
        {
            DeviceType.TALROLOR300W
        };

        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlKp3wDevice(this);
        }
    }
}
