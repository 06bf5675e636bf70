/*
 * Base for remote controllers. It supplies four default button image names and a lookup that picks
 * a button function array for a given panel type.
 */
using System.Collections.Generic;
using Application.Core.Utils;

namespace Application.Core.Domain.WirelessDevices.RemoteControllers
{
    public abstract class RemoteController : WirelessDevice
    {
        public virtual IList<string> ButtonsImageNames
        {
            get { return new List<string> { "RC_10_Button1", "RC_10_Button2", "RC_10_Button3", "RC_10_Button4" }; }
        }

        /// <summary>
        /// No setter and no value here, so it stays null unless a model overrides it.
        /// </summary>
        public virtual Dictionary<Device.DeviceType, UniversalValue[]> ButtonsDefaultFunctions { get; }

        public override WirelessDeviceType Type
        {
            get { return WirelessDeviceType.RemoteController; }
        }

        public UniversalValue[] GetButtonsDefaultFunctions(Device.DeviceType deviceType)
        {
            // Lookup order is the exact panel key, then the None key, else null; for example, a
            // P300 asked for TALROLOR300W gets its None array of Arm and Disarm.
            UniversalValue[] result = null;
            if (ButtonsDefaultFunctions != null)
            {
                bool returnNone = true;
                if (ButtonsDefaultFunctions.ContainsKey(deviceType))
                {
                    result = ButtonsDefaultFunctions[deviceType];
                    returnNone = false;
                }
                if (returnNone && ButtonsDefaultFunctions.ContainsKey(Device.DeviceType.None))
                {
                    result = ButtonsDefaultFunctions[Device.DeviceType.None];
                }
            }
            return result;
        }
    }
}
