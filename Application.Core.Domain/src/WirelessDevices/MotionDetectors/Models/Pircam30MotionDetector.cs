/*
 * Describes the PIR-CAM-30 camera motion detector: an 868 MHz model offered only on the
 * TALROLOR300W panel and typed MotionDetectorPircam through its base. Its LED and frequent-alarm
 * settings are copied when the device is cloned, and its XML form is XmlPircam30Device.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Resources;

namespace Application.Core.Domain.WirelessDevices.MotionDetectors.Models
{
    [WirelessDevice]
    public class Pircam30MotionDetector : MotionDetectorPircam, IDetectorWithLED, IDetectorWithFrequentAlarms, IExtendedCloneable
    {
        public override string NameShortcut
        {
            get { return "PIR-CAM-30"; }
        }

        public override string Name
        {
            get { return Resource.MotionDetectorWithCamera; }
        }

        public override uint SerialNumberMin
        {
            // Range 350000000 to 359999999 follows directly on the PIR-30 range and holds ten
            // million serials.
            get { return 350000000; }
        }

        public override uint SerialNumberMax
        {
            get { return 359999999; }
        }

        public override RadioType RadioType
        {
            get { return RadioType.Radio868; }
        }

        public override string IconResourceName
        {
            get { return "PIR_CAM_30"; }
        }

        public override ICollection<DeviceType> AvailableDevices
        {
            get { return new List<DeviceType>() { DeviceType.TALROLOR300W }; }
        }

        public bool SignalAlarmWithLED { get; set; }

        public bool VeryFrequentAlarms { get; set; }

        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlPircam30Device(this);
        }

        public object ExtendedClone(object usingElement)
        {
            // Copies both flags from usingElement, which must be a Pircam30MotionDetector, into
            // this instance; the argument is returned, and WirelessDevice.Clone ignores the
            // result.
            Pircam30MotionDetector pircam30MotionDetector = usingElement as Pircam30MotionDetector;
            SignalAlarmWithLED = pircam30MotionDetector.SignalAlarmWithLED;
            VeryFrequentAlarms = pircam30MotionDetector.VeryFrequentAlarms;
            return pircam30MotionDetector;
        }
    }
}
