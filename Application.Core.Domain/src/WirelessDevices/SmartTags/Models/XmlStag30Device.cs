/*
 * XML form of the STAG-30 named Stag30DeviceInfo, adding a UserId element.
 */
using System.Xml.Serialization;

namespace Application.Core.Domain.WirelessDevices.SmartTags.Models
{
    public class XmlStag30Device : Emi.Xml.XmlWirelessDevice868
    {
        public override string XmlName { get; set; } = "Stag30DeviceInfo";

        [XmlElement("UserId")]
        public uint UserId { get; set; }

        public XmlStag30Device(){ }

        public XmlStag30Device(WirelessDevice wirelessDevice)
              : base(wirelessDevice)
        {
            // UserId comes from the counter's Resync field, so a Resync of 7 writes a UserId of 7.
            UserId = wirelessDevice.KeeloqCounter.Resync;
        }
    }
}
