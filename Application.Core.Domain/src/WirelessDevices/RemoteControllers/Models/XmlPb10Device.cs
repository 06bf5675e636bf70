/*
 * XML form of a PB-10 button named Pb10DeviceInfo, built empty or from a device through the 433
 * MHz XML base.
 */
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices.RemoteControllers.Models
{
    public class XmlPb10Device : XmlWirelessDevice433
    {
        public override string XmlName { get; set; } = "Pb10DeviceInfo";

        public XmlPb10Device(){ }

        public XmlPb10Device(WirelessDevice wirelessDevice)
            : base(wirelessDevice)
        {
        }
    }
}
