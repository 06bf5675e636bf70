/*
 * Sets up the TALROLOR200NB in its constructor: counts, blank and events file names, logo,
 * hardware matcher, import source, remote-control button choices and the feature flags that other
 * code reads from Properties.
 */
using Application.Core.Domain.RemoteController;
using System.Collections.Generic;
using System;

namespace Application.Core.Domain.Device.TalrolorDevice.Models
{
    /// <summary>
    /// Family 6 panel without ISM and with a platform-C module. It is the supported form of the
    /// TALROLOR200N, and configurations can be imported from that model.
    /// </summary>
    public class Talrolor200nb : TalrolorDevice
    {
        #region Overriden Device methods

        public override DeviceType Type
        {
            get
            {
                return DeviceType.TALROLOR200NB;
            }
        }

        #endregion Overriden Device methods

        public Talrolor200nb()
        {
            // Replaces the false set by the TalrolorDevice constructor, which runs first.
            Supported = true;

            // Same values as the TALROLOR200N, except that the wireless counts are not assigned
            // and keep whatever DeviceCounts gives them by default.
            Counts = new DeviceCounts()
            {
                WiredInputs = 7,
                WiredOutputs = 3,
                Partitions = 2,
                Users = 9,
                SmsForwards = 2,
                AuthorizedSmsPhoneNumbers = 5,
                SmsCustomMessageLength = 31,
                SmsNotifications = 10,
                SmsMessagesTotal = 32,
                WiredKeypads = 3,
            };

            // Compared with the TALROLOR200N, this model adds a blank file, a logo, an import list
            // and a button list. Its flags add DevicesWithZones,
            // ControlPanelMultiStatusZoneStatusPacked, UserSnapCRC and
            // ZoneStatusUseIndexAsZoneNumber. The button list offers arming in full, sleep and
            // stay mode separately, and switches only outputs 1 to 3, which matches WiredOutputs
            // of 3.
            Properties = new DeviceProperties()
            {
                BlankFileName = "blank_talrolor200nb",
                EventsFileName = "Events_TALROLOR",
                LogoImageName = "CallistoW",

                Hardware = new DeviceHardware()
                {
                    MemorySize = 7680,
                    Matches = hw => hw.Family == 6 && !hw.HasISM && hw.HasPlatformCBasedModule,
                    RecvBufferSize = 256,
                },

                CanImportFrom = new DeviceType[]
                {
                    DeviceType.TALROLOR200N
                },

                RemoteControlButtonFunctionsAvailable = new List<Utils.UniversalValue>()
                {
                    ButtonFunction.Nop,

                    ButtonFunction.ArmInFullMode,
                    ButtonFunction.ArmInSleepMode,
                    ButtonFunction.ArmInStayMode,
                    ButtonFunction.Disarm,

                    ButtonFunction.Alarm,
                    ButtonFunction.SilentAlarm,

                    ButtonFunction.Medic,

                    ButtonFunction.Out1On,
                    ButtonFunction.Out2On,
                    ButtonFunction.Out3On,
                    ButtonFunction.Out1Off,
                    ButtonFunction.Out2Off,
                    ButtonFunction.Out3Off,
                },

                Support = new DeviceSupportedProperties()
                {
                    DevicesWithZones = true,
                    UserOldSnapCommands = true,
                    SmsMode = true,
                    CellularNetwork = true,

                    WiredKeypad = true,
                    EmergencyButtons = true,
                    PartitionArmingModeInsteadInputsInterlockingStates = true,
                    ControlPanelMultiStatusZoneStatusPacked = true,

                    Battery = true,

                    PartitionSoundSignalling = true,
                    PartitionAutoArming = true,

                    UserSnapCRC = true,
                    ZoneStatusUseIndexAsZoneNumber = true
                },
                UserRecordSizeInNVTable = 20,
            };
        }

        public override string ToString()
        {
            return Type.ToString();
        }
    }
}
