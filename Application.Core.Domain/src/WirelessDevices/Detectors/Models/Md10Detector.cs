/*
 * Tilt and movement model entry with the 433 band radio and the MC_10 icon, which it shares with
 * the flood, glass-break and MC-10 and MC-11 contact entries. GetXmlWirelessDevice returns an
 * XmlMd10Device.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Resources;

namespace Application.Core.Domain.WirelessDevices.Detectors.Models
{
    /// <summary>
    /// MD-10 tilt and movement sensor: serials from 0x07000000 to 0x070fffff, offered with
    /// TALROLOR230NWB and TALROLOR300W.
    /// </summary>
    [WirelessDevice]
    public class Md10Detector : Detector
    {
        public override string NameShortcut => "MD-10";
        public override string Name => Resource.TiltAndMovementSensor;
        public override uint SerialNumberMin => 0x07000000;
        public override uint SerialNumberMax => 0x070fffff;
        public override RadioType RadioType => RadioType.Radio433;
        public override string IconResourceName => "MC_10";
        /// <summary>
        /// The expression body creates a new two-item list per read, so edits to the returned list
        /// are lost.
        /// </summary>
        public override ICollection<DeviceType> AvailableDevices => new List<DeviceType>
        {
            DeviceType.TALROLOR230NWB, DeviceType.TALROLOR300W
        };

        /// <summary>
        /// Builds a new XmlMd10Device from this instance on each call.
        /// </summary>
        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlMd10Device(this);
        }
    }
}
