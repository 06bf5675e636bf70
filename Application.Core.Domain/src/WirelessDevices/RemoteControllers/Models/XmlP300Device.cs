/*
 * XML form of a P300 remote named P300DeviceInfo, built empty or from a device through the 433 MHz
 * XML base.
 */
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices.RemoteControllers.Models
{
    public class XmlP300Device : XmlWirelessDevice433
    {
        public override string XmlName { get; set; } = "P300DeviceInfo";

        public XmlP300Device(){ }

        public XmlP300Device(WirelessDevice wirelessDevice)
            : base(wirelessDevice)
        {
        }
    }
}
