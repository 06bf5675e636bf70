/*
 * XML form of the BM8000PLB-C3W named Bm8000c3wDeviceInfo, adding an OutputNumber element.
 */
using System.Xml.Serialization;

namespace Application.Core.Domain.WirelessDevices.Sirens.Models
{
    public class XmlBm8000c3wDevice : Emi.Xml.XmlWirelessDevice868
    {
        public override string XmlName { get; set; } = "Bm8000c3wDeviceInfo";

        [XmlElement("OutputNumber")]
        public uint OutputNumber { get; set; }

        public XmlBm8000c3wDevice(){ }

        public XmlBm8000c3wDevice(WirelessDevice wirelessDevice)
            : base(wirelessDevice)
        {
            // Taken from the counter's Resync field and widened from 16 to 32 bits, so a Resync of
            // 3 gives an OutputNumber of 3.
            OutputNumber = wirelessDevice.KeeloqCounter.Resync;
        }
    }
}
