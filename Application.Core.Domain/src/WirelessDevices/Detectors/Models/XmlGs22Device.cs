/*
 * XML form of a GS-22, named Gs22DeviceInfo by default, built either empty or from a
 * WirelessDevice passed to XmlWirelessDevice433.
 */
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices.Detectors.Models
{
    public class XmlGs22Device : XmlWirelessDevice433
    {
        public override string XmlName { get; set; } = "Gs22DeviceInfo";

        public XmlGs22Device()
        {
        }

        public XmlGs22Device(WirelessDevice wirelessDevice) : base(wirelessDevice)
        {
        }
    }
}
