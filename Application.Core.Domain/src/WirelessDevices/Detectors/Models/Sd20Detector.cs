/*
 * SD-20 smoke detector entry: 433 band radio, serials from 0x05100000 to 0x051fffff, and the SD_20
 * icon also used by the SD-10. It converts to XmlSd20Device.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Resources;

namespace Application.Core.Domain.WirelessDevices.Detectors.Models
{
    [WirelessDevice]
    public class Sd20Detector : Detector
    {
        public override string NameShortcut => "SD-20";
        public override string Name => Resource.SmokeDetector;
        public override uint SerialNumberMin => 0x05100000;
        public override uint SerialNumberMax => 0x051fffff;
        public override RadioType RadioType => RadioType.Radio433;
        public override string IconResourceName => "SD_20";

        /// <summary>
        /// Four types, the SD-10's list without TALROLOR200NW, in a new list per read.
        /// </summary>
        public override ICollection<DeviceType> AvailableDevices => new List<DeviceType>
        {
            DeviceType.TALROLOR200NWB, DeviceType.TALROLOR220NWB, DeviceType.TALROLOR230NWB, DeviceType.TALROLOR300W
        };

        /// <summary>
        /// Each call wraps this instance in a new XmlSd20Device.
        /// </summary>
        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlSd20Device(this);
        }
    }
}
