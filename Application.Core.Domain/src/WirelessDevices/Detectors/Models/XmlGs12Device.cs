/*
 * XML form of a GS-12, named Gs12DeviceInfo by default, built either empty or from a
 * WirelessDevice passed to XmlWirelessDevice433.
 */
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices.Detectors.Models
{
    public class XmlGs12Device : XmlWirelessDevice433
    {
        public override string XmlName { get; set; } = "Gs12DeviceInfo";

        public XmlGs12Device()
        {
        }

        public XmlGs12Device(WirelessDevice wirelessDevice) : base(wirelessDevice)
        {
        }
    }
}
