/*
 * Model entry for the GB-10 glass-break detector: fixed labels, 433 band radio and the MC_10 icon.
 * GetXmlWirelessDevice turns the entry into an XmlGb10Device.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Resources;

namespace Application.Core.Domain.WirelessDevices.Detectors.Models
{
    /// <summary>
    /// GB-10 glass-break detector: serials from 0x08000000 to 0x080fffff, offered only with
    /// TALROLOR230NWB and TALROLOR300W.
    /// </summary>
    [WirelessDevice]
    public class Gb10Detector : Detector
    {
        public override string NameShortcut => "GB-10";
        public override string Name => Resource.GlassBreakDetector;
        public override uint SerialNumberMin => 0x08000000;
        public override uint SerialNumberMax => 0x080fffff;
        public override RadioType RadioType => RadioType.Radio433;
        public override string IconResourceName => "MC_10";

        /// <summary>
        /// Every read returns a fresh two-item list, so a caller cannot change the stored set
        /// through it.
        /// </summary>
        public override ICollection<DeviceType> AvailableDevices => new List<DeviceType>
        {
            DeviceType.TALROLOR230NWB, DeviceType.TALROLOR300W
        };

        /// <summary>
        /// Builds a new XmlGb10Device from this entry on each call, handing this instance to its
        /// constructor.
        /// </summary>
        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlGb10Device(this);
        }
    }
}
