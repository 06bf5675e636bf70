/*
 * SD-10 smoke detector entry on the 433 band. It uses the SD_20 icon and the same Name resource as
 * the SD-20, so NameShortcut is the field that tells them apart. It maps to XmlSd10Device.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Resources;

namespace Application.Core.Domain.WirelessDevices.Detectors.Models
{
    /// <summary>
    /// SD-10 smoke detector with serials from 0x05000000 to 0x050fffff; unlike the SD-20 it is also
    /// offered with TALROLOR200NW.
    /// </summary>
    [WirelessDevice]
    public class Sd10Detector : Detector
    {
        public override string NameShortcut => "SD-10";
        public override string Name => Resource.SmokeDetector;
        /// <summary>
        /// The range ends at 0x050fffff, one below the SD-20's start of 0x05100000, so the two
        /// ranges do not overlap.
        /// </summary>
        public override uint SerialNumberMin => 0x05000000;
        public override uint SerialNumberMax => 0x050fffff;
        public override RadioType RadioType => RadioType.Radio433;
        public override string IconResourceName => "SD_20";

        /// <summary>
        /// Five types are listed, and a new list is built on each read.
        /// </summary>
        public override ICollection<DeviceType> AvailableDevices => new List<DeviceType>
        {
            DeviceType.TALROLOR200NW, DeviceType.TALROLOR200NWB, DeviceType.TALROLOR220NWB, DeviceType.TALROLOR230NWB, DeviceType.TALROLOR300W
        };

        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlSd10Device(this);
        }
    }
}
