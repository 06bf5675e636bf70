/*
 * Keypad entry KP1W with its own icon and the generic Keypad name. It converts to XmlKp1wDevice, a
 * 433 band XML form that matches its Radio433 setting.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Resources;

namespace Application.Core.Domain.WirelessDevices.Keypads.Models
{
    /// <summary>
    /// KP1W entry: 433 band, serials from 0x09000000 to 0x090fffff, offered only with TALROLOR220NWB.
    /// </summary>
    [WirelessDevice]
    public class Kp1wKeypad : Keypad
    {
        public override string NameShortcut => "KP1W";
        public override string Name => Resource.Keypad;
        /// <summary>
        /// Counting both ends, 0x09000000 to 0x090fffff holds 1,048,576 serials.
        /// </summary>
        public override uint SerialNumberMin => 0x09000000;
        public override uint SerialNumberMax => 0x090fffff;
        public override RadioType RadioType => RadioType.Radio433;
        public override string IconResourceName => "KP1W";

        /// <summary>
        /// A single-item list, rebuilt on each read, so edits by callers do not persist.
        /// </summary>
        public override ICollection<DeviceType> AvailableDevices => new List<DeviceType>
        {
            DeviceType.TALROLOR220NWB
        };

        /// <summary>
        /// Each call wraps this instance in a new XmlKp1wDevice.
        /// </summary>
        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlKp1wDevice(this);
        }
    }
}
