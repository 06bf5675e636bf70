/*
 * XML form of a PIR-CAM-30 named Pircam30DeviceInfo; it adds nothing but that name to the 868 MHz
 * XML base.
 */
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices.MotionDetectors.Models
{
    public class XmlPircam30Device : XmlWirelessDevice868
    {
        public override string XmlName { get; set; } = "Pircam30DeviceInfo";

        public XmlPircam30Device(){ }

        public XmlPircam30Device(WirelessDevice wirelessDevice)
           : base(wirelessDevice)
        {
        }
    }
}
