/*
 * XML form of an SD-20, named Sd20DeviceInfo by default, built either empty or from a
 * WirelessDevice passed to XmlWirelessDevice433.
 */
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices.Detectors.Models
{
    public class XmlSd20Device : XmlWirelessDevice433
    {
        public override string XmlName { get; set; } = "Sd20DeviceInfo";

        public XmlSd20Device()
        {
        }

        public XmlSd20Device(WirelessDevice wirelessDevice) : base(wirelessDevice)
        {
        }
    }
}
