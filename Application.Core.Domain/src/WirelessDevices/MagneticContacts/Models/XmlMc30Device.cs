/*
 * XML form of an MC-30, named Mc30DeviceInfo by default, built either empty or from a
 * WirelessDevice passed to XmlWirelessDevice868.
 */
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices.MagneticContacts.Models
{
    public class XmlMc30Device : XmlWirelessDevice868
    {
        public override string XmlName { get; set; } = "Mc30DeviceInfo";

        public XmlMc30Device()
        {
        }

        public XmlMc30Device(WirelessDevice wirelessDevice) : base(wirelessDevice)
        {
        }
    }
}
