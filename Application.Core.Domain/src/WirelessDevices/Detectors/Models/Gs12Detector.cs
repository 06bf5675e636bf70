/*
 * Defines the GS-12 LPG detector entry: labels, 433 band radio, and XmlGs12Device as its XML form.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Resources;

namespace Application.Core.Domain.WirelessDevices.Detectors.Models
{
    [WirelessDevice]
    public class Gs12Detector : Detector
    {
        public override string NameShortcut => "GS-12";
        public override string Name => Resource.GasDetectorLPG;
        /// <summary>
        /// The range starts at 0x04200000, right after the GS-11's range ends at 0x041fffff.
        /// </summary>
        public override uint SerialNumberMin => 0x04200000;
        public override uint SerialNumberMax => 0x042fffff;
        public override RadioType RadioType => RadioType.Radio433;

        /// <summary>
        /// A new empty list is returned on each read.
        /// </summary>
        public override ICollection<DeviceType> AvailableDevices => new List<DeviceType>
        {
        };

        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlGs12Device(this);
        }
    }
}
