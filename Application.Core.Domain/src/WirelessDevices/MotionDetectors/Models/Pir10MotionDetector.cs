/*
 * Describes the PIR-10 motion detector model: a 433 MHz device offered on five panel types,
 * recognised by its serial number range, whose XML form is XmlPir10Device.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Resources;

namespace Application.Core.Domain.WirelessDevices.MotionDetectors.Models
{
    [WirelessDevice]
    public class Pir10MotionDetector : MotionDetector
    {
        public override string NameShortcut
        {
            get { return "PIR-10"; }
        }

        public override string Name
        {
            get { return Resource.MotionDetector; }
        }

        public override uint SerialNumberMin
        {
            // Range 16777216 to 17825791 holds 1,048,576 serials and ends just below PIR-11's
            // first serial.
            get { return 16777216; }
        }

        public override uint SerialNumberMax
        {
            get { return 17825791; }
        }

        public override RadioType RadioType
        {
            get { return RadioType.Radio433; }
        }

        public override string IconResourceName
        {
            get { return "PIR_10"; }
        }

        public override ICollection<DeviceType> AvailableDevices
        {
            // A new list is built on each read, so a caller that edits it changes no later result.
            get { return new List<DeviceType>() { DeviceType.TALROLOR200NW, DeviceType.TALROLOR200NWB, DeviceType.TALROLOR220NWB, DeviceType.TALROLOR230NWB, DeviceType.TALROLOR300W }; }
        }

        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlPir10Device(this);
        }
    }
}
