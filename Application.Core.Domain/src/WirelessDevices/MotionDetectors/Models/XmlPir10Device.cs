/*
 * XML form of a PIR-10, named Pir10DeviceInfo; one constructor builds an empty instance, the other
 * fills it from a device.
 */
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices.MotionDetectors.Models
{
    public class XmlPir10Device : XmlWirelessDevice433
    {
        public override string XmlName { get; set; } = "Pir10DeviceInfo";

        public XmlPir10Device(){ }

        public XmlPir10Device(WirelessDevice wirelessDevice)
            : base(wirelessDevice)
        {
        }
    }
}
