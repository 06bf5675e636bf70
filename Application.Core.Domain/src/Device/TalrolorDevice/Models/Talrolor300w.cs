/*
 * Defines the Talrolor300w model. Its constructor fills in the counts, file names, hardware match
 * rule, importable models, remote button functions and feature flags that the common device view
 * exposes. Type always returns TALROLOR300W, and ToString prints that enum name. The Matches
 * checks for 4 partitions, 4 outputs and 8 inputs agree with the Partitions, WiredOutputs and
 * WiredInputs counts.
 */
using Application.Core.Domain.RemoteController;
using Application.Core.Utils;
using System;
using System.Collections.Generic;

namespace Application.Core.Domain.Device.TalrolorDevice.Models
{
    /// <summary>
    /// Model definition for the TALROLOR300W panel; the constructor fixes every limit and feature flag,
    /// so changing a count here changes what the configuration accepts for this model.
    /// </summary>
    public class Talrolor300w : TalrolorDevice
    {
        /// <summary>
        /// Fixed model code, 31 in DeviceType.
        /// </summary>
        public override DeviceType Type =>
            DeviceType.TALROLOR300W;

        /// <summary>
        /// The base constructor runs first, so the Supported, Counts and Properties values assigned
        /// below replace anything it set.
        /// </summary>
        public Talrolor300w() : base()
        {
            Supported = true;

            // Replaces the whole Counts object with per-model limits; WiredKeypads 0 allows none,
            // and SmsCustomMessageLength is a length rather than a count.
            Counts = new DeviceCounts
            {
                WirelessKeypads = 8,
                WirelessInputs = 56,
                WirelessInputsDetectorsPircam = 8,
                WiredInputs = 8,
                WiredOutputs = 4,
                Partitions = 4,
                RemoteControllers = 32,
                SmartTags = 32,
                WirelessOutputs = 8,
                Users = 32,
                SmsForwards = 2,
                SmsMessagesTotal = 64,
                SmsCustomMessageLength = 31,
                SmsNotifications = 10,
                AuthorizedSmsPhoneNumbers = 5,
                SmartDevices = 16,
                WiredKeypads = 0,
                Rules = 20,
                SmartHomeSectors = 16,
                SmartHomeTestSectors = 1
            };

            Properties = new DeviceProperties
            {
                BlankFileName = "blank_talrolor300w",
                EventsFileName = "Events_TALROLOR",
                LogoImageName = "AvaPro",
                Hardware = new DeviceHardware
                {
                    MemorySize = 16 * 1024 - 512, // 16kB - 512B
                    Matches = (DeviceHardware hw) => hw.Family == 6 && hw.HasISM && hw.HasPlatformCBasedModule && hw.Model == 2 && hw.Partitions == 4 && hw.Outputs == 4 && hw.Inputs == 8,
                    RecvBufferSize = 357 - 12,
                    BuiltInModules = new DeviceModule[]
                    {
                        DeviceModule.RADIO_868,
                    }
                },
                CanImportFrom = new DeviceType[]
                {
                    DeviceType.TALROLOR200N,
                    DeviceType.TALROLOR200NB,
                    DeviceType.TALROLOR200NW,
                    DeviceType.TALROLOR200NWB,
                    DeviceType.TALROLOR220NWB,
                    DeviceType.TALROLOR230NWB
                },
                RemoteControlButtonFunctionsAvailable = new List<UniversalValue>()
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
                    ButtonFunction.Out4On,
                    ButtonFunction.Out1Off,
                    ButtonFunction.Out2Off,
                    ButtonFunction.Out3Off,
                    ButtonFunction.Out4Off,
                },
                UserRecordSizeInNVTable = 52,
                Support = new DeviceSupportedProperties
                {
                    SmartDevices = true,
                    AvaKey = true,
                    PirCam = true,
                    WirelessSirenWithZones = true,
                    DualSim = true,
                    PhotoServer = true,
                    ServerWWW = true,
                    ChannelPriorities = true,
                    WirelessDevice = true,
                    RemoteController = true,
                    WirelessKeypad = true,
                    TEOL = true,
                    SnapL = true,
                    ExtensionModules = true,
                    AlarmUsingLED = true,
                    UserNewSnapCommands = true,
                    UserCategory = true,
                    UserName = true,
                    UserNameInMemoryMap = true,
                    Battery = true,
                    ContactId = true,
                    Ethernet = true,
                    SmsMode = true,
                    Wifi = true,
                    CellularNetwork = true,
                    Locks = true,
                    AlarmHistoryNotificationDisabling = true,
                    ControlPanelSettingsKeypadAndRemotesBothSupported = true,
                    AlarmMemory = true,
                    SmsMessageAutoNumber = true,
                    UsingUsedOutputsInMultiStatus = true,
                    UsingUsedPartitionsInMultiStatus = true,
                    NotUsingAllEventsForTimeUpdate = true,
                    SmartHomeConfiguration = false,
                    EmiJsonConfiguration = true,
                    PartitionAutoArming = true
                },
                MinimumRecommendedFirmwareVersion = Constants.FirmwareCompatibility_TALROLOR300W,
            };
        }

        /// <summary>
        /// Returns the enum member name, e.g. "TALROLOR300W", and ignores its Description text.
        /// </summary>
        public override string ToString() =>
            Type.ToString();
    }
}
