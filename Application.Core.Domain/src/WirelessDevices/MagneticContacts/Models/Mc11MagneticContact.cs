/*
 * MC-11 magnetic contact entry with an additional input. It keeps the MC-10's radio, icon and
 * device list but has its own Name resource, and it converts to XmlMc11Device.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Resources;

namespace Application.Core.Domain.WirelessDevices.MagneticContacts.Models
{
    [WirelessDevice]
    public class Mc11MagneticContact : MagneticContact
    {
        public override string NameShortcut => "MC-11";
        public override string Name => Resource.MagneticContactWithAdditionalInput;
        /// <summary>
        /// The range starts at 0x02100000, one above the MC-10's last serial of 0x020fffff.
        /// </summary>
        public override uint SerialNumberMin => 0x02100000;
        public override uint SerialNumberMax => 0x021fffff;
        public override RadioType RadioType => RadioType.Radio433;
        public override string IconResourceName => "MC_10";

        /// <summary>
        /// Same entries as the MC-10, in a new list on each read.
        /// </summary>
        public override ICollection<DeviceType> AvailableDevices => new List<DeviceType>
        {
            DeviceType.TALROLOR200NW, DeviceType.TALROLOR200NWB, DeviceType.TALROLOR220NWB, DeviceType.TALROLOR230NWB, DeviceType.TALROLOR220NWB, DeviceType.TALROLOR300W
        };

        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlMc11Device(this);
        }
    }
}
