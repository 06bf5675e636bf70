/*
 * Abstract XML form that adds no fields to XmlWirelessDeviceBase and only forwards its
 * constructors.
 */
using Application.Core.Domain.WirelessDevices;

namespace Application.Core.Domain.Emi.Xml
{
    public abstract class XmlWirelessDevice433 : XmlWirelessDeviceBase
    {
        protected XmlWirelessDevice433() { }
        protected XmlWirelessDevice433(WirelessDevice wirelessDevice) : base(wirelessDevice) { }
    }
}
