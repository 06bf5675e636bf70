/*
 * Describes the BM8000PLB-C3W siren: an 868 MHz model offered on TALROLOR300W and TALROLOR230NWB.
 * Its XML form, XmlBm8000c3wDevice, also records an output number taken from the device's counter.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Resources;

namespace Application.Core.Domain.WirelessDevices.Sirens.Models
{
    [WirelessDevice]
    public class Bm8000c3wSiren : Siren
    {
        public override string NameShortcut
        {
            get { return "BM8000PLB-C3W"; }
        }

        public override string Name
        {
            get { return Resource.Siren; }
        }

        public override uint SerialNumberMin
        {
            // Range 890000000 to 899999999 holds ten million serials.
            get { return 890000000; }
        }

        public override uint SerialNumberMax
        {
            get { return 899999999; }
        }

        public override RadioType RadioType
        {
            get { return RadioType.Radio868; }
        }

        public override string IconResourceName
        {
            get { return "BM8000"; }
        }

        public override ICollection<DeviceType> AvailableDevices
        {
            // Two panel types, unlike the C2W model, which lists only TALROLOR230NWB.
            get { return new List<DeviceType>() { DeviceType.TALROLOR300W, DeviceType.TALROLOR230NWB }; }
        }

        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlBm8000c3wDevice(this);
        }
    }
}
