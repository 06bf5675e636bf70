/*
 * Describes the PIR-11 motion detector model: a 433 MHz device with the same five panel types as
 * PIR-10, but its own name resource, serial range and XML form XmlPir11Device.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Resources;

namespace Application.Core.Domain.WirelessDevices.MotionDetectors.Models
{
    [WirelessDevice]
    public class Pir11MotionDetector : MotionDetector
    {
        public override string NameShortcut
        {
            get { return "PIR-11"; }
        }

        public override string Name
        {
            get { return Resource.MotionDetectorPET; }
        }

        public override uint SerialNumberMin
        {
            // Starts one above PIR-10's last serial; the range holds 1,048,576 serials.
            get { return 17825792; }
        }

        public override uint SerialNumberMax
        {
            get { return 18874367; }
        }

        public override RadioType RadioType
        {
            get { return RadioType.Radio433; }
        }

        public override string IconResourceName
        {
            // Reuses the PIR-10 icon name instead of an icon of its own.
            get { return "PIR_10"; }
        }

        public override ICollection<DeviceType> AvailableDevices
        {
            // Built fresh on each read.
            get { return new List<DeviceType>() { DeviceType.TALROLOR200NW, DeviceType.TALROLOR200NWB, DeviceType.TALROLOR220NWB, DeviceType.TALROLOR230NWB, DeviceType.TALROLOR300W }; }
        }

        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlPir11Device(this);
        }
    }
}
