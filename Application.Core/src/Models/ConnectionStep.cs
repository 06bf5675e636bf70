/*
 * Defines the connection steps as shared static UniversalValue instances, each with a numeric id
 * and a display text from Resource. Connecting, DetectingDevice and SwappingFirmware also pass
 * additionalInformation as true. The class also builds display texts for the two writing steps
 * from a device. ConnectionSteps removes entries by reference to these instances, so code must
 * pass the same static objects, not equal copies.
 */
using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Resources;
using Application.Core.Utils;

namespace Application.Core.Models
{
    public class ConnectionStep : UniversalValuesList
    {
        /// <summary>
        /// Step - Connecting to the device
        /// </summary>
        public static UniversalValue Connecting = new UniversalValue(id: 0, representationValue: Resource.ConnectionStepConnecting, additionalInformation: true);

        /// <summary>
        /// Step - Detecting Device Type
        /// </summary>
        public static UniversalValue DetectingDevice = new UniversalValue(id: 1, representationValue: Resource.ConnectionStepDetectingDevice, additionalInformation: true);

        /// <summary>
        /// Step - Reading configuration
        /// </summary>
        public static UniversalValue ReadingConfiguration = new UniversalValue(id: 2, representationValue: Resource.ConnectionStepReadingConfiguration);

        /// <summary>
        /// Step - Reading users
        /// </summary>
        public static UniversalValue ReadingUsers = new UniversalValue(id: 3, representationValue: Resource.ConnectionStepReadingUsers);

        /// <summary>
        /// Step - Reading devices
        /// </summary>
        public static UniversalValue ReadingDevices = new UniversalValue(id: 4, representationValue: Resource.ConnectionStepReadingDevices);

        /// <summary>
        /// Step - Writing system config
        /// </summary>
        public static UniversalValue WritingConfiguration = new UniversalValue(id: 5, representationValue: Resource.ConnectionStepWritingConfiguration);

        /// <summary>
        /// Step - Writing users
        /// </summary>
        public static UniversalValue WritingUserRelated = new UniversalValue(id: 6, representationValue: string.Empty);

        /// <summary>
        /// Step - Writing devices
        /// </summary>
        public static UniversalValue WritingDevices = new UniversalValue(id: 8, representationValue: string.Empty);

        /// <summary>
        /// Step - Writing date/time
        /// </summary>
        public static UniversalValue WritingDateTime = new UniversalValue(id: 9, representationValue: Resource.ConnectionStepWritingDateTime);

        /// <summary>
        /// Step - Sending firmware
        /// </summary>
        public static UniversalValue SendingFirmware = new UniversalValue(id: 10, representationValue: Resource.ConnectionStepSendingFirmware);

        /// <summary>
        /// Step - Firmware swap
        /// </summary>
        public static UniversalValue SwappingFirmware = new UniversalValue(id: 11, representationValue: Resource.ConnectionStepSwappingFirmware, additionalInformation: true);

        /// <summary>
        /// Step - Reading events history
        /// </summary>
        public static UniversalValue ReadingEventHistory = new UniversalValue(id: 12, representationValue: Resource.ConnectionStepReadingEventHistory);

        /// <summary>
        /// Step - Reading device info
        /// </summary>
        public static UniversalValue ReadingDeviceInfo = new UniversalValue(id: 13, representationValue: Resource.ConnectionStepReadingDeviceInfo);

        /// <summary>
        /// Builds the label from the device counts: the Resource writing text, a space, then the
        /// name of each item whose count is above zero, joined by a comma and a space. For example,
        /// 3 users, 0 remote controllers and 1 smart tag give ConnectionStepWriting + " " +
        /// ConnectionStepItem_Users + ", " + ConnectionStepItem_AvaKeys. With all counts at zero,
        /// only the writing text and a trailing space remain.
        /// </summary>
        public static string GetStepWriteUserRelatedName(IDevice device)
        {
            // The order of the checks below fixes the order of the names in the label.
            List<string> names = new List<string>();
            if (device.Counts.Users > 0)
                names.Add(Resource.ConnectionStepItem_Users);
            if (device.Counts.RemoteControllers > 0)
                names.Add(Resource.ConnectionStepItem_Remotes);
            if (device.Counts.SmartTags > 0)
                names.Add(Resource.ConnectionStepItem_AvaKeys);

            return Resource.ConnectionStepWriting + " " + string.Join(", ", names.ToArray());
        }

        /// <summary>
        /// Same shape as the user-related label, but the names come from the device's wireless
        /// support flags, in the order detectors, sirens, keypads. A device supporting only sirens
        /// and keypads gives the writing text, a space, then the siren and keypad names separated
        /// by a comma. With no flag set, only the writing text and a space remain.
        /// </summary>
        public static string GetStepWriteDevicesName(IDevice device)
        {
            List<string> names = new List<string>();
            if (device.Properties.Support.WirelessDevice)
                names.Add(Resource.ConnectionStepItem_Detectors);
            if (device.Properties.Support.WirelessSiren)
                names.Add(Resource.ConnectionStepItem_Sirens);
            if (device.Properties.Support.WirelessKeypad)
                names.Add(Resource.ConnectionStepItem_Keypads);

            return Resource.ConnectionStepWriting + " " + string.Join(", ", names.ToArray());

        }

        /// <summary>
        /// The remaining steps continue the id sequence from 14 to 19.
        /// </summary>
        public static UniversalValue ReadingSmartDevice = new UniversalValue(id: 14, representationValue: Resource.ReadingSmartDeviceParameters);
        public static UniversalValue WritingSmartDevice = new UniversalValue(id: 15, representationValue: Resource.WritingSmartDeviceParameters);
        public static UniversalValue SwitchingPanelMode = new UniversalValue(id: 16, representationValue: Resource.SwitchControlPanelMode);

        public static UniversalValue RemovingDevices = new UniversalValue(id: 17, representationValue: Resource.RemoveDevices);

        public static UniversalValue WritingSmartHomeConfiguration = new UniversalValue(id: 18, representationValue: Resource.WritingSmartHomeConfiguration);
        public static UniversalValue ReadingSmartHomeConfiguration = new UniversalValue(id: 19, representationValue: Resource.ReadingSmartHomeConfiguration);
    }
}
