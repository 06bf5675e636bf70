/*
 * MC-10 magnetic contact entry, derived from MagneticContact: labels, 433 band radio, the MC_10
 * icon and its serial range. GetXmlWirelessDevice returns an XmlMc10Device.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Resources;

namespace Application.Core.Domain.WirelessDevices.MagneticContacts.Models
{
    [WirelessDevice]
    public class Mc10MagneticContact : MagneticContact
    {
        public override string NameShortcut => "MC-10";
        public override string Name => Resource.MagneticContact;
        /// <summary>
        /// Counting both ends, 0x02000000 to 0x020fffff holds 1,048,576 serials.
        /// </summary>
        public override uint SerialNumberMin => 0x02000000;
        public override uint SerialNumberMax => 0x020fffff;
        public override RadioType RadioType => RadioType.Radio433;
        public override string IconResourceName => "MC_10";

        /// <summary>
        /// The list is built fresh on every read, so any change a caller makes to it is discarded.
        /// </summary>
        public override ICollection<DeviceType> AvailableDevices => new List<DeviceType>
        {
            DeviceType.TALROLOR200NW, DeviceType.TALROLOR200NWB, DeviceType.TALROLOR220NWB, DeviceType.TALROLOR230NWB, DeviceType.TALROLOR220NWB, DeviceType.TALROLOR300W
        };

        /// <summary>
        /// Each call wraps this instance in a new XmlMc10Device.
        /// </summary>
        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlMc10Device(this);
        }
    }
}
