/*
 * XML form of an FL-10, named Fl10DeviceInfo by default, built either empty or from a
 * WirelessDevice passed to XmlWirelessDevice433.
 */
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices.Detectors.Models
{
    public class XmlFl10Device : XmlWirelessDevice433
    {
        public override string XmlName { get; set; } = "Fl10DeviceInfo";

        public XmlFl10Device()
        {
        }

        public XmlFl10Device(WirelessDevice wirelessDevice) : base(wirelessDevice)
        {
        }
    }
}
