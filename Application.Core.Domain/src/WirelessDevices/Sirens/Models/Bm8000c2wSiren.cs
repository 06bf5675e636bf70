/*
 * Describes the BM8000PLB-C2W siren: a 433 MHz model offered only on the TALROLOR230NWB panel. It
 * shares the BM8000 icon with the C3W model, and its XML form is XmlBm8000c2wDevice.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Resources;

namespace Application.Core.Domain.WirelessDevices.Sirens.Models
{
    [WirelessDevice]
    public class Bm8000c2wSiren : Siren
    {
        public override string NameShortcut
        {
            get { return "BM8000PLB-C2W"; }
        }

        public override string Name
        {
            get { return Resource.Siren; }
        }

        public override uint SerialNumberMin
        {
            // Range 160432128 to 161480703 holds 1,048,576 serials.
            get { return 160432128; }
        }

        public override uint SerialNumberMax
        {
            get { return 161480703; }
        }

        public override RadioType RadioType
        {
            get { return RadioType.Radio433; }
        }

        public override string IconResourceName
        {
            get { return "BM8000"; }
        }

        public override ICollection<DeviceType> AvailableDevices
        {
            // Built fresh on each read, so a caller's edits do not carry over to the next read.
            get { return new List<DeviceType>() { DeviceType.TALROLOR230NWB }; }
        }

        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlBm8000c2wDevice(this);
        }
    }
}
