/*
 * XML form of a PIR-30 named Pir30DeviceInfo, built on the 868 MHz XML base, either empty or from
 * a device.
 */
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices.MotionDetectors.Models
{
    public class XmlPir30Device : XmlWirelessDevice868
    {
        public override string XmlName { get; set; } = "Pir30DeviceInfo";

        public XmlPir30Device(){ }

        public XmlPir30Device(WirelessDevice wirelessDevice)
           : base(wirelessDevice)
        {
        }
    }
}
