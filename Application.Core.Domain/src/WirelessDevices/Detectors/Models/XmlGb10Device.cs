/*
 * XML form of a GB-10, named Gb10DeviceInfo by default, built either empty or from a
 * WirelessDevice passed to XmlWirelessDevice433.
 */
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices.Detectors.Models
{
    public class XmlGb10Device : XmlWirelessDevice433
    {
        public override string XmlName { get; set; } = "Gb10DeviceInfo";

        public XmlGb10Device()
        {
        }

        public XmlGb10Device(WirelessDevice wirelessDevice) : base(wirelessDevice)
        {
        }
    }
}
