/*
 * XML form of a KP1W, named Kp1wDeviceInfo by default, built either empty or from a WirelessDevice
 * passed to XmlWirelessDevice433.
 */
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices.Keypads.Models
{
    public class XmlKp1wDevice : XmlWirelessDevice433
    {
        public override string XmlName { get; set; } = "Kp1wDeviceInfo";

        public XmlKp1wDevice()
        {
        }

        public XmlKp1wDevice(WirelessDevice wirelessDevice) : base(wirelessDevice)
        {
        }
    }
}
