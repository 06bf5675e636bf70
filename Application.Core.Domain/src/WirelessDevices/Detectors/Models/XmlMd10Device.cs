/*
 * XML form of an MD-10, named Md10DeviceInfo by default, built either empty or from a
 * WirelessDevice passed to XmlWirelessDevice433.
 */
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices.Detectors.Models
{
    public class XmlMd10Device : XmlWirelessDevice433
    {
        public override string XmlName { get; set; } = "Md10DeviceInfo";

        public XmlMd10Device()
        {
        }

        public XmlMd10Device(WirelessDevice wirelessDevice) : base(wirelessDevice)
        {
        }
    }
}
