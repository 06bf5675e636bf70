/*
 * XML form of a KP3W, named Kp3wDeviceInfo by default, built either empty or from a WirelessDevice
 * passed to the 868 band base.
 */
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices.Keypads.Models
{
    public class XmlKp3wDevice : XmlWirelessDevice868
    {
        public override string XmlName { get; set; } = "Kp3wDeviceInfo";

        public XmlKp3wDevice()
        {
        }

        public XmlKp3wDevice(WirelessDevice wirelessDevice) : base(wirelessDevice)
        {
        }
    }
}
