/*
 * Describes the RC-10 four-button remote: a 433 MHz model offered on five panel types. Its default
 * button functions depend on the panel, with one mapping for TALROLOR300W and a fallback for the
 * rest. Its four functions match the four RC_10 button image names that RemoteController gives by
 * default.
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
    public class Rc10RemoteController : RemoteController
    {
        public override string NameShortcut
        {
            get { return "RC-10"; }
        }

        public override string Name
        {
            get { return Resource.RemoteControllerWithFoursButtons; }
        }

        public override uint SerialNumberMin
        {
            // Range 51380224 to 52428799 sits between the P300 and PB-10 ranges and holds
            // 1,048,576 serials.
            get { return 51380224; }
        }

        public override uint SerialNumberMax
        {
            get { return 52428799; }
        }

        public override RadioType RadioType
        {
            get { return RadioType.Radio433; }
        }

        public override string IconResourceName
        {
            get { return "RC_10"; }
        }

        public override ICollection<DeviceType> AvailableDevices
        {
            get { return new List<DeviceType>() { DeviceType.TALROLOR200NW, DeviceType.TALROLOR200NWB, DeviceType.TALROLOR220NWB, DeviceType.TALROLOR230NWB, DeviceType.TALROLOR300W }; }
        }

        public override Dictionary<DeviceType, UniversalValue[]> ButtonsDefaultFunctions
        {
            get
            {
                // Worked case: GetButtonsDefaultFunctions(TALROLOR220NWB) finds no such key and
                // returns the None array, so button 1 is Arm; for TALROLOR300W the exact key wins
                // and button 1 is ArmInFullMode.
                Dictionary<DeviceType, UniversalValue[]> result = new Dictionary<DeviceType, UniversalValue[]>();
                result[DeviceType.None] = new UniversalValue[] { ButtonFunction.Arm, ButtonFunction.Disarm, ButtonFunction.SilentAlarm, ButtonFunction.Alarm };
                // On a TALROLOR300W panel, the first button arms in full mode. Every other panel uses
                // the None mapping.
                result[DeviceType.TALROLOR300W] = new UniversalValue[] { ButtonFunction.ArmInFullMode, ButtonFunction.Disarm, ButtonFunction.SilentAlarm, ButtonFunction.Alarm };
                return result;
            }
        }

        public override XmlWirelessDeviceBase GetXmlWirelessDevice()
        {
            return new XmlRc10Device(this);
        }
    }
}
