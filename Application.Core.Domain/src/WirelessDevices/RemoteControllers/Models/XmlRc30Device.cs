/*
 * XML form of an RC-30 named Rc30DeviceInfo, which adds an array of extra button functions to the
 * 868 MHz XML base.
 */
using System.Xml.Serialization;
using Application.Core.Utils;

namespace Application.Core.Domain.WirelessDevices.RemoteControllers.Models
{
    public class XmlRc30Device : Emi.Xml.XmlWirelessDevice868
    {
        public override string XmlName { get; set; } = "Rc30DeviceInfo";

        /// <summary>
        /// Each array item is written as its own ExtraButtonsFunctions element; the default holds
        /// one item with Value 0.
        /// </summary>
        [XmlElement("ExtraButtonsFunctions")]
        public UniversalValue[] ExtraButtonsFunctions { get; set; } = new UniversalValue[]
        {
            new UniversalValue()
            {
                Value = 0
            }
        };

        public XmlRc30Device(){ }

        public XmlRc30Device(WirelessDevice wirelessDevice)
            : base(wirelessDevice)
        {
        }
    }
}
