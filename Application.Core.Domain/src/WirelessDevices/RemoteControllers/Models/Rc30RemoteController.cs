/*
 * Describes the RC-30 five-button remote: an 868 MHz model offered only on TALROLOR300W. It has
 * its own five button image names, a single default mapping for all panels, and a list of extra
 * button functions that is carried over when the device is cloned.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Domain.RemoteController;
using Application.Core.Resources;
using Application.Core.Utils;

namespace Application.Core.Domain.WirelessDevices.RemoteControllers.Models
{
    [WirelessDevice]
    public class Rc30RemoteController : RemoteController, IRemoteWithExtraButtons, IExtendedCloneable
    {
        public override string NameShortcut
        {
            get { return "RC-30"; }
        }

        public override string Name
        {
            get { return Resource.RemoteControllerWithFiveButtons; }
        }

        public override uint SerialNumberMin
        {
            // Range 820000000 to 829999999 holds ten million serials.
            get { return 820000000; }
        }

        public override uint SerialNumberMax
        {
            get { return 829999999; }
        }

        public override RadioType RadioType
        {
            get { return RadioType.Radio868; }
        }

        public override string IconResourceName
        {
            get { return "RC_30"; }
        }

        public override ICollection<DeviceType> AvailableDevices
        {
            get { return new List<DeviceType>() { DeviceType.TALROLOR300W }; }
        }

        /// <summary>
        /// Starts as an empty array rather than null.
        /// </summary>
        public UniversalValue[] ExtraButtonsFunctions { get; set; } = new UniversalValue[0];

        public override Dictionary<DeviceType, UniversalValue[]> ButtonsDefaultFunctions
        {
            get
            {
                Dictionary<DeviceType, UniversalValue[]> result = new Dictionary<DeviceType, UniversalValue[]>();
                // Five entries, matching the five names in ButtonsImageNames.
                result[DeviceType.None] = new UniversalValue[] { ButtonFunction.ArmInFullMode, ButtonFunction.Disarm, ButtonFunction.ArmInSleepMode, ButtonFunction.ArmInStayMode, ButtonFunction.Alarm };
                return result;
            }
        }

        public override IList<string> ButtonsImageNames
        {
            get { return new List<string> { "RC_30_Button1", "RC_30_Button2", "RC_30_Button3", "RC_30_Button4", "RC_30_Button5" }; }
        }

        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlRc30Device(this);
        }

        public object ExtendedClone(object usingElement)
        {
            // Copies only the array reference, so the clone and the original share one
            // ExtraButtonsFunctions array and a change to an element shows in both; usingElement
            // must be an Rc30RemoteController.
            Rc30RemoteController rc30RemoteController = usingElement as Rc30RemoteController;
            ExtraButtonsFunctions = rc30RemoteController.ExtraButtonsFunctions;
            return rc30RemoteController;
        }
    }
}
