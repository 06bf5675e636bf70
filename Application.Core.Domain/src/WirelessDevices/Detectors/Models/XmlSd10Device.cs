/*
 * XML form of an SD-10, named Sd10DeviceInfo by default, built either empty or from a
 * WirelessDevice passed to XmlWirelessDevice433.
 */
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices.Detectors.Models
{
    public class XmlSd10Device : XmlWirelessDevice433
    {
        public override string XmlName { get; set; } = "Sd10DeviceInfo";

        public XmlSd10Device()
        {
        }

        public XmlSd10Device(WirelessDevice wirelessDevice) : base(wirelessDevice)
        {
        }
    }
}
