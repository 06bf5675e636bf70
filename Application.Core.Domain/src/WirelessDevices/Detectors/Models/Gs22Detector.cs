/*
 * Defines the GS-22 LPG and CO detector entry: labels, 433 band radio, and the GS_21_22 icon
 * shared with the GS-21. It converts to XmlGs22Device.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Resources;

namespace Application.Core.Domain.WirelessDevices.Detectors.Models
{
    [WirelessDevice]
    public class Gs22Detector : Detector
    {
        public override string NameShortcut => "GS-22";
        public override string Name => Resource.GasDetectorLPGCO;
        /// <summary>
        /// The range starts at 0x04400000, directly after the GS-21's 0x043fffff, and spans
        /// 1,048,576 serials.
        /// </summary>
        public override uint SerialNumberMin => 0x04400000;
        public override uint SerialNumberMax => 0x044fffff;
        public override RadioType RadioType => RadioType.Radio433;
        public override string IconResourceName => "GS_21_22";

        /// <summary>
        /// The same three types as the GS-21, in a new list on each read.
        /// </summary>
        public override ICollection<DeviceType> AvailableDevices => new List<DeviceType>
        {
            DeviceType.TALROLOR220NWB, DeviceType.TALROLOR230NWB, DeviceType.TALROLOR300W
        };

        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlGs22Device(this);
        }
    }
}
