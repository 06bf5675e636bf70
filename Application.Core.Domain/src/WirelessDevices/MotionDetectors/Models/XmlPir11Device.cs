/*
 * XML form of a PIR-11 named Pir11DeviceInfo, built empty or from a device through the 433 MHz XML
 * base.
 */
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices.MotionDetectors.Models
{
    public class XmlPir11Device : XmlWirelessDevice433
    {
        public override string XmlName { get; set; } = "Pir11DeviceInfo";

        public XmlPir11Device(){ }

        public XmlPir11Device(WirelessDevice wirelessDevice)
           : base(wirelessDevice)
        {
        }
    }
}
