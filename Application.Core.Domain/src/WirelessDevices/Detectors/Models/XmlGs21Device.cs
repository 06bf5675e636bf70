/*
 * XML form of a GS-21, named Gs21DeviceInfo by default, built either empty or from a
 * WirelessDevice passed to XmlWirelessDevice433.
 */
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices.Detectors.Models
{
    public class XmlGs21Device : XmlWirelessDevice433
    {
        public override string XmlName { get; set; } = "Gs21DeviceInfo";

        public XmlGs21Device()
        {
        }

        public XmlGs21Device(WirelessDevice wirelessDevice) : base(wirelessDevice)
        {
        }
    }
}
