/*
 * Describes the PIR-30 motion detector: an 868 MHz model offered only on the TALROLOR300W panel,
 * with two extra settings, LED alarm signalling and very frequent alarms, that are copied when the
 * device is cloned. Its XML form is XmlPir30Device.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Resources;

namespace Application.Core.Domain.WirelessDevices.MotionDetectors.Models
{
    [WirelessDevice]
    public class Pir30MotionDetector : MotionDetector, IDetectorWithLED, IDetectorWithFrequentAlarms, IExtendedCloneable
    {
        public override string NameShortcut
        {
            get { return "PIR-30"; }
        }

        public override string Name
        {
            get { return Resource.MotionDetector; }
        }

        public override uint SerialNumberMin
        {
            // Range 340000000 to 349999999 holds ten million serials.
            get { return 340000000; }
        }

        public override uint SerialNumberMax
        {
            get { return 349999999; }
        }

        public override RadioType RadioType
        {
            get { return RadioType.Radio868; }
        }

        public override string IconResourceName
        {
            get { return "PIR_30"; }
        }

        public override ICollection<DeviceType> AvailableDevices
        {
            get { return new List<DeviceType>() { DeviceType.TALROLOR300W }; }
        }

        public bool SignalAlarmWithLED { get; set; }

        public bool VeryFrequentAlarms { get; set; }

        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlPir30Device(this);
        }

        public object ExtendedClone(object usingElement)
        {
            // WirelessDevice.Clone calls this on the new copy with the original as usingElement,
            // so the flags flow from the original into this; the argument must be a
            // Pir30MotionDetector, and it, not this, is returned.
            Pir30MotionDetector pir30MotionDetector = usingElement as Pir30MotionDetector;
            SignalAlarmWithLED = pir30MotionDetector.SignalAlarmWithLED;
            VeryFrequentAlarms = pir30MotionDetector.VeryFrequentAlarms;
            return pir30MotionDetector;
        }
    }
}
