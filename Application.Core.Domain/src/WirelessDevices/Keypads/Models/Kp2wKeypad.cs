/*
 * KP2W keypad entry. Apart from its serials, shortcut and device list, it matches the KP1W,
 * including the Keypad name resource and the 433 band. It maps to XmlKp2wDevice.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Resources;

namespace Application.Core.Domain.WirelessDevices.Keypads.Models
{
    /// <summary>
    /// KP2W entry: serials from 0x09100000 to 0x091fffff, offered only with TALROLOR230NWB, and it
    /// shares the KP1W icon.
    /// </summary>
    [WirelessDevice]
    public class Kp2wKeypad : Keypad
    {
        public override string NameShortcut => "KP2W";
        public override string Name => Resource.Keypad;
        /// <summary>
        /// The range starts at 0x09100000, directly after the KP1W's 0x090fffff, and holds
        /// 1,048,576 serials.
        /// </summary>
        public override uint SerialNumberMin => 0x09100000;
        public override uint SerialNumberMax => 0x091fffff;
        public override RadioType RadioType => RadioType.Radio433;
        public override string IconResourceName => "KP1W";

        /// <summary>
        /// A single-item list, rebuilt on each read.
        /// </summary>
        public override ICollection<DeviceType> AvailableDevices => new List<DeviceType>
        {
            DeviceType.TALROLOR230NWB
        };

        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlKp2wDevice(this);
        }
    }
}
