/*
 * MC-30 magnetic contact entry. Beside its fixed model data, each instance carries three settings:
 * LED alarm signalling, very frequent alarms and an external wired detector number, exposed
 * through the three IDetector interfaces. ExtendedClone copies those settings from another MC-30,
 * and GetXmlWirelessDevice builds an XmlMc30Device.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Resources;

namespace Application.Core.Domain.WirelessDevices.MagneticContacts.Models
{
    /// <summary>
    /// MC-30 entry on the 868 band; its serials are decimal, 330000000 to 339999999, and it is
    /// offered only with TALROLOR300W.
    /// </summary>
    [WirelessDevice]
    public class Mc30MagneticContact : MagneticContact, IDetectorWithLED, IDetectorWithFrequentAlarms, IDetectorWithExternalWired, IExtendedCloneable
    {
        public override string NameShortcut => "MC-30";
        public override string Name => Resource.MagneticContact;
        public override uint SerialNumberMin => 330000000;
        public override uint SerialNumberMax => 339999999;
        public override RadioType RadioType => RadioType.Radio868;
        public override string IconResourceName => "MC_30";

        public override ICollection<DeviceType> AvailableDevices => new List<DeviceType>
        {
            DeviceType.TALROLOR300W
        };

        /// <summary>
        /// Unlike the fixed model properties, these three are per-instance and writable.
        /// </summary>
        public bool SignalAlarmWithLED { get; set; }
        public bool VeryFrequentAlarms { get; set; }
        /// <summary>
        /// Starts at -1 rather than 0, while the two flags start false.
        /// </summary>
        public int ExternalWiredDetector { set; get; } = -1;

        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlMc30Device(this);
        }

        /// <summary>
        /// usingElement must be an Mc30MagneticContact, because otherwise the as cast yields null
        /// and the first property read throws. The three settings are copied onto this instance,
        /// and usingElement itself, not this instance, is returned.
        /// </summary>
        public object ExtendedClone(object usingElement)
        {
            Mc30MagneticContact passedObject = usingElement as Mc30MagneticContact;

            SignalAlarmWithLED = passedObject.SignalAlarmWithLED;
            VeryFrequentAlarms = passedObject.VeryFrequentAlarms;
            ExternalWiredDetector = passedObject.ExternalWiredDetector;
            return passedObject;
        }

    }
}
