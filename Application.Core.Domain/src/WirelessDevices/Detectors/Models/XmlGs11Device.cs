/*
 * XML form of a GS-11, named Gs11DeviceInfo by default, built either empty or from a
 * WirelessDevice passed to XmlWirelessDevice433.
 */
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices.Detectors.Models
{
    public class XmlGs11Device : XmlWirelessDevice433
    {
        public override string XmlName { get; set; } = "Gs11DeviceInfo";

        public XmlGs11Device()
        {
        }

        public XmlGs11Device(WirelessDevice wirelessDevice) : base(wirelessDevice)
        {
        }
    }
}
