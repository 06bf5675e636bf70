/*
 * Defines the GS-11 methane detector entry: labels, 433 band radio, and XmlGs11Device as its XML
 * form.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Resources;

namespace Application.Core.Domain.WirelessDevices.Detectors.Models
{
    [WirelessDevice]
    public class Gs11Detector : Detector
    {
        public override string NameShortcut => "GS-11";
        public override string Name => Resource.GasDetectorMethane;
        /// <summary>
        /// The range starts at 0x04100000, one above the end of the GS-10's 0x040fffff.
        /// </summary>
        public override uint SerialNumberMin => 0x04100000;
        public override uint SerialNumberMax => 0x041fffff;
        public override RadioType RadioType => RadioType.Radio433;

        /// <summary>
        /// A new empty list is returned on each read.
        /// </summary>
        public override ICollection<DeviceType> AvailableDevices => new List<DeviceType>
        {
        };

        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlGs11Device(this);
        }
    }
}
