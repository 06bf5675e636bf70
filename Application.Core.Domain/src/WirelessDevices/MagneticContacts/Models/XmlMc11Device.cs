/*
 * XML form of an MC-11, named Mc11DeviceInfo by default, built either empty or from a
 * WirelessDevice passed to XmlWirelessDevice433.
 */
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices.MagneticContacts.Models
{
    public class XmlMc11Device : XmlWirelessDevice433
    {
        public override string XmlName { get; set; } = "Mc11DeviceInfo";

        public XmlMc11Device()
        {
        }

        public XmlMc11Device(WirelessDevice wirelessDevice) : base(wirelessDevice)
        {
        }
    }
}
