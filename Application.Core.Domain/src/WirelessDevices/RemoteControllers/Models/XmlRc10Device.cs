/*
 * XML form of an RC-10 remote named Rc10DeviceInfo, built empty or from a device through the 433
 * MHz XML base.
 */
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices.RemoteControllers.Models
{
    public class XmlRc10Device : XmlWirelessDevice433
    {
        public override string XmlName { get; set; } = "Rc10DeviceInfo";

        public XmlRc10Device(){ }

        public XmlRc10Device(WirelessDevice wirelessDevice)
            : base(wirelessDevice)
        {
        }
    }
}
