/*
 * Defines the GS-10 CO gas detector entry: labels, 433 band radio, serials from 0x04000000 to
 * 0x040fffff, and XmlGs10Device as its XML form.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Resources;

namespace Application.Core.Domain.WirelessDevices.Detectors.Models
{
    [WirelessDevice]
    public class Gs10Detector : Detector
    {
        public override string NameShortcut => "GS-10";
        public override string Name => Resource.GasDetectorCO;
        public override uint SerialNumberMin => 0x04000000;
        public override uint SerialNumberMax => 0x040fffff;
        public override RadioType RadioType => RadioType.Radio433;

        /// <summary>
        /// The list is empty and rebuilt on each read. No IconResourceName override is given, so
        /// the base class value applies.
        /// </summary>
        public override ICollection<DeviceType> AvailableDevices => new List<DeviceType>
        {
        };

        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlGs10Device(this);
        }
    }
}
