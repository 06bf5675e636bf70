/*
 * Describes the STAG-30 smart tag: an 868 MHz model offered only on TALROLOR300W. Its XML form,
 * XmlStag30Device, also records a user id taken from the device's counter.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Resources;

namespace Application.Core.Domain.WirelessDevices.SmartTags.Models
{
    [WirelessDevice]
    public class Stag30SmartTag : SmartTag
    {
        public override string NameShortcut
        {
            get { return "STAG-30"; }
        }

        public override string Name
        {
            get { return Resource.SmartTagMarker; }
        }

        public override uint SerialNumberMin
        {
            // Range 810000000 to 819999999 sits just below the RC-30 range, which starts at
            // 820000000.
            get { return 810000000; }
        }

        public override uint SerialNumberMax
        {
            get { return 819999999; }
        }

        public override RadioType RadioType
        {
            get { return RadioType.Radio868; }
        }

        public override string IconResourceName
        {
            get { return "STAG_30"; }
        }

        public override ICollection<DeviceType> AvailableDevices
        {
            // A one-item list built fresh on each read.
            get { return new List<DeviceType>() { DeviceType.TALROLOR300W }; }
        }

        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlStag30Device(this);
        }
    }
}
