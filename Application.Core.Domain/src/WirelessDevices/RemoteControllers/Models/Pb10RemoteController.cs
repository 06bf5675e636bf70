/*
 * Describes the PB-10 emergency button: a 433 MHz model with no panel types listed and the default
 * NoneImage icon, whose single button defaults to Alarm on every panel.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Emi.Xml;
using Application.Core.Domain.RemoteController;
using Application.Core.Resources;
using Application.Core.Utils;

namespace Application.Core.Domain.WirelessDevices.RemoteControllers.Models
{
    [WirelessDevice]
    public class Pb10RemoteController : RemoteController
    {
        public override string NameShortcut
        {
            get { return "PB-10"; }
        }

        public override string Name
        {
            get { return Resource.EmergencyButton; }
        }

        public override uint SerialNumberMin
        {
            // Range 52428800 to 53477375 starts one above RC-10's last serial and holds 1,048,576
            // serials.
            get { return 52428800; }
        }

        public override uint SerialNumberMax
        {
            get { return 53477375; }
        }

        public override RadioType RadioType
        {
            get { return RadioType.Radio433; }
        }

        public override ICollection<DeviceType> AvailableDevices
        {
            // Empty list, new on each read.
            get { return new List<DeviceType>(); }
        }

        public override Dictionary<DeviceType, UniversalValue[]> ButtonsDefaultFunctions
        {
            get
            {
                // Only the None key is filled, so GetButtonsDefaultFunctions returns this
                // one-entry array for any panel type asked for.
                Dictionary<DeviceType, UniversalValue[]> result = new Dictionary<DeviceType, UniversalValue[]>();
                result[DeviceType.None] = new UniversalValue[] { ButtonFunction.Alarm };
                return result;
            }
        }

        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlPb10Device(this);
        }
    }
}
