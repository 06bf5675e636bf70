/*
 * XML form of the BM8000PLB-C2W named Bm8000c2wDeviceInfo; it also reports Bm8000wDeviceInfo as a
 * compatibility name, in a new array on each read.
 */
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices.Sirens.Models
{
    public class XmlBm8000c2wDevice : XmlWirelessDevice433
    {
        public override string[] XmlCompatibilityNames
        {
            get { return new[] { "Bm8000wDeviceInfo" }; }
        }

        public override string XmlName { get; set; } = "Bm8000c2wDeviceInfo";

        public XmlBm8000c2wDevice(){ }

        public XmlBm8000c2wDevice(WirelessDevice wirelessDevice)
            : base(wirelessDevice)
        {
        }
    }
}
