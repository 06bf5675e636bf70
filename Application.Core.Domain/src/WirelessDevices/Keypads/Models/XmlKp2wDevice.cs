/*
 * XML form of a KP2W, named Kp2wDeviceInfo by default, built either empty or from a WirelessDevice
 * passed to XmlWirelessDevice433.
 */
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices.Keypads.Models
{
    public class XmlKp2wDevice : XmlWirelessDevice433
    {
        public override string XmlName { get; set; } = "Kp2wDeviceInfo";

        public XmlKp2wDevice()
        {
        }

        public XmlKp2wDevice(WirelessDevice wirelessDevice) : base(wirelessDevice)
        {
        }
    }
}
