/*
 * Defines the GS-21 methane and CO detector entry: labels, 433 band radio, and the GS_21_22 icon
 * it shares with the GS-22. It converts to XmlGs21Device.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Resources;

namespace Application.Core.Domain.WirelessDevices.Detectors.Models
{
    [WirelessDevice]
    public class Gs21Detector : Detector
    {
        public override string NameShortcut => "GS-21";
        public override string Name => Resource.GasDetectorMethaneCO;
        /// <summary>
        /// The range starts at 0x04300000, directly after the GS-12's 0x042fffff, and spans
        /// 1,048,576 serials.
        /// </summary>
        public override uint SerialNumberMin => 0x04300000;
        public override uint SerialNumberMax => 0x043fffff;
        public override RadioType RadioType => RadioType.Radio433;
        public override string IconResourceName => "GS_21_22";

        /// <summary>
        /// Three types are listed, in a new list on each read.
        /// </summary>
        public override ICollection<DeviceType> AvailableDevices => new List<DeviceType>
        {
            DeviceType.TALROLOR220NWB, DeviceType.TALROLOR230NWB, DeviceType.TALROLOR300W
        };

        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlGs21Device(this);
        }
    }
}
