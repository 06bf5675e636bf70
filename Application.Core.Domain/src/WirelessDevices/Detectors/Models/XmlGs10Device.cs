/*
 * XML form of a GS-10, named Gs10DeviceInfo by default, built either empty or from a
 * WirelessDevice passed to XmlWirelessDevice433.
 */
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices.Detectors.Models
{
    public class XmlGs10Device : XmlWirelessDevice433
    {
        public override string XmlName { get; set; } = "Gs10DeviceInfo";

        public XmlGs10Device()
        {
        }

        public XmlGs10Device(WirelessDevice wirelessDevice) : base(wirelessDevice)
        {
        }
    }
}
