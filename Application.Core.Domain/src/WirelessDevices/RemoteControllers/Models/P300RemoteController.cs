/*
 * Describes the P300 two-button remote: a 433 MHz model with no panel types listed and the default
 * NoneImage icon. Its only button mapping is keyed by DeviceType.None, so that mapping applies to
 * every panel.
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
    public class P300RemoteController : RemoteController
    {
        public override string NameShortcut
        {
            get { return "P300"; }
        }

        public override string Name
        {
            get { return Resource.RemoteControllerWithTwoButtons; }
        }

        public override uint SerialNumberMin
        {
            // Range 50331648 to 51380223 holds 1,048,576 serials and ends just below RC-10's first
            // serial.
            get { return 50331648; }
        }

        public override uint SerialNumberMax
        {
            get { return 51380223; }
        }

        public override RadioType RadioType
        {
            get { return RadioType.Radio433; }
        }

        public override ICollection<DeviceType> AvailableDevices
        {
            // An empty list, built fresh on each read.
            get { return new List<DeviceType>(); }
        }

        public override Dictionary<DeviceType, UniversalValue[]> ButtonsDefaultFunctions
        {
            get
            {
                // A new dictionary is built on each read; GetButtonsDefaultFunctions falls back to
                // the None entry, which gives Arm, then Disarm, for any panel type.
                Dictionary<DeviceType, UniversalValue[]> result = new Dictionary<DeviceType, UniversalValue[]>();
                result[DeviceType.None] = new UniversalValue[] { ButtonFunction.Arm, ButtonFunction.Disarm };
                return result;
            }
        }

        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlP300Device(this);
        }
    }
}
