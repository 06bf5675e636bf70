/*
 * Describes the FL-10 flood detector model: short and display names, 433 band radio, the MC_10
 * icon, its serial range and the DeviceType values it is offered with. GetXmlWirelessDevice turns
 * it into an XmlFl10Device.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Resources;

namespace Application.Core.Domain.WirelessDevices.Detectors.Models
{
    [WirelessDevice]
    public class Fl10Detector : Detector
    {
        public override string NameShortcut => "FL-10";
        public override string Name => Resource.FloodDetector;
        /// <summary>
        /// Counting both ends, 0x06000000 to 0x060fffff holds 1,048,576 serials.
        /// </summary>
        public override uint SerialNumberMin => 0x06000000;
        public override uint SerialNumberMax => 0x060fffff;
        public override RadioType RadioType => RadioType.Radio433;
        public override string IconResourceName => "MC_10";

        /// <summary>
        /// The expression body builds a new list on every read, so changes a caller makes to it are
        /// not kept.
        /// </summary>
        public override ICollection<DeviceType> AvailableDevices => new List<DeviceType>
        {
            DeviceType.TALROLOR200NWB, DeviceType.TALROLOR220NWB, DeviceType.TALROLOR230NWB, DeviceType.TALROLOR300W
        };

        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlFl10Device(this);
        }
    }
}
