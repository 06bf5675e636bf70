/*
 * Abstract XML form of a wireless device that adds a radio id, two alarm flags and an external
 * wired detector setting to XmlWirelessDeviceBase.
 */
using Application.Core.Domain.WirelessDevices;
using System.Xml.Serialization;

namespace Application.Core.Domain.Emi.Xml
{
    public abstract class XmlWirelessDevice868 : XmlWirelessDeviceBase
    {
        [XmlElement("RadioId")]
        public uint RadioId { get; set; }

        [XmlElement("SignalAlarmWithLED")]
        public bool SignalAlarmWithLED { get; set; }

        [XmlElement("VeryFrequentAlarms")]
        public bool VeryFrequentAlarms { get; set; }

        /// <summary>
        /// Keeps -1 when the element is absent from the XML.
        /// </summary>
        [XmlElement("ExternalWiredDetector")]
        public int ExternalWiredDetector { get; set; } = -1;

        /// <summary>
        /// The parameterless constructor lets XmlSerializer create derived instances.
        /// </summary>
        protected XmlWirelessDevice868() { }
        protected XmlWirelessDevice868(WirelessDevice wirelessDevice) : base(wirelessDevice)
        {
            // The radio id is copied from the device's KeeloqCounter.Sync value.
            RadioId = wirelessDevice.KeeloqCounter.Sync;
        }
    }
}
