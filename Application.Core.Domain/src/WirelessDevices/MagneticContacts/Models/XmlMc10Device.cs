/*
 * XML form of an MC-10, named Mc10DeviceInfo by default, built either empty or from a
 * WirelessDevice passed to XmlWirelessDevice433.
 */
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices.MagneticContacts.Models
{
    public class XmlMc10Device : XmlWirelessDevice433
    {
        public override string XmlName { get; set; } = "Mc10DeviceInfo";

        public XmlMc10Device()
        {
        }

        public XmlMc10Device(WirelessDevice wirelessDevice) : base(wirelessDevice)
        {
        }
    }
}
