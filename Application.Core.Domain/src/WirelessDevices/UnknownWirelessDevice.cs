/*
 * Device that holds only the base number, serial and counter data; asking for its XML form throws.
 */
using System;
using Application.Core.Domain.Emi.Xml;

namespace Application.Core.Domain.WirelessDevices
{
    public class UnknownWirelessDevice : WirelessDeviceBase
    {
        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            throw new NotSupportedException();
        }
    }
}
