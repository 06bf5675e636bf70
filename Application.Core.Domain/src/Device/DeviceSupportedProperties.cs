/*
 * Feature switches for a device model. Each settable flag defaults to false, and a model's
 * initializer turns on only the features it has, so every flag left out means unsupported. A few
 * read-only flags combine others, and they are recomputed on each read.
 */
namespace Application.Core.Domain.Device
{
    public class DeviceSupportedProperties
    {
        /// <summary>
        /// A new instance has every flag false, as the ActiveTrack models use it.
        /// </summary>
        public bool SmartDevices { get; set; }
        public bool SmartHomeConfiguration { get; set; }
        public bool AvaKey { get; set; }
        public bool PirCam { get; set; }
        public bool WirelessSirenWithoutZones { get; set; }
        public bool WirelessSirenWithZones { get; set; }
        /// <summary>
        /// True when the model supports either siren variant.
        /// </summary>
        public bool WirelessSiren => WirelessSirenWithZones || WirelessSirenWithoutZones;
        /// <summary>
        /// True when any one of six flags is set: AvaKey, either siren variant, WirelessDevice,
        /// WirelessKeypad or RemoteController. PirCam and SmartDevices do not count.
        /// </summary>
        public bool AnyWirelessDevices => AvaKey || WirelessSirenWithoutZones || WirelessSirenWithZones || WirelessDevice || WirelessKeypad || RemoteController;
        public bool DevicesWithZones { get; set; }
        /// <summary>
        /// True for any wireless device flag or for DevicesWithZones; for example, RemoteController
        /// alone makes it true.
        /// </summary>
        public bool DevicesWithZonesSeparate => AnyWirelessDevices || DevicesWithZones;
        /// <summary>
        /// Of the models shown, only Lx20B sets this flag.
        /// </summary>
        public bool DualSim { get; set; }
        public bool PhotoServer { get; set; }
        public bool ServerWWW { get; set; }
        public bool ChannelPriorities { get; set; }
        public bool RemoteController { get; set; }
        public bool WirelessDevice { get; set; }
        public bool WirelessKeypad { get; set; }
        public bool TEOL { get; set; }
        public bool SnapL { get; set; }
        public bool ExtensionModules { get; set; }
        public bool Chime { get; set; }
        public bool AlarmUsingLED { get; set; }
        public bool EmergencyButtons { get; set; }
        public bool KP32 { get; set; }
        /// <summary>
        /// Epx400, Lx20B and Lx2NB set UserCode.
        /// </summary>
        public bool UserCode { get; set; }
        public bool ExtendedEthernetValues { get; set; }
        public bool PSTN { get; set; }
        public bool MonitorCode { get; set; }
        public bool FirmwareCode { get; set; }
        public bool UserCategory { get; set; }
        public bool UserName { get; set; }
        public bool UserNameInMemoryMap { get; set; }
        public bool UserSnapCRC { get; set; }
        public bool UserOldSnapCommands { get; set; }
        public bool UserNewSnapCommands { get; set; }
        /// <summary>
        /// Depends only on the two snap-command flags. Epx400 sets UserCode and neither snap flag,
        /// so Users is false for it.
        /// </summary>
        public bool Users => UserOldSnapCommands || UserNewSnapCommands;

        public bool DNS { get; set; }
        public bool ContactId { get; set; }
        public bool Locks { get; set; }
        public bool WiredKeypad { get; set; }
        public bool AlarmHistoryNotificationDisabling { get; set; }
        public bool QuickArming { get; set; }
        public bool PreventArming { get; set; }
        public bool PartitionArmingModeInsteadInputsInterlockingStates { get; set; }
        public bool AccessCodeLength { get; set; }
        public bool ControlPanelSettingsKeypadAndRemotesBothSupported { get; set; }
        public bool ControlPanelMultiStatusZoneStatusPacked { get; set; }
        public bool AlarmMemory { get; set; }
        public bool SmsMessageAutoNumber { get; set; }
        public bool NamedLines { get; set; }
        public bool PartitionSoundSignalling { get; set; }
        public bool PartitionAutoArming { get; set; }
        public bool A1D8UserIds { get; set; }
        public bool A1D8LineNumbers { get; set; }
        /// <summary>
        /// Ethernet and CellularNetwork are independent switches; Epx400 sets both.
        /// </summary>
        public bool Ethernet { get; set; }
        public bool Wifi { get; set; }
        public bool CellularNetwork { get; set; }
        public bool SmsMode { get; set; }
        public bool UsingUsedPartitionsInMultiStatus { get; set; }
        public bool UsingUsedOutputsInMultiStatus { get; set; }
        public bool ZoneStatusUseIndexAsZoneNumber { get; set; }
        public bool NotUsingAllEventsForTimeUpdate { get; set; }
        public bool SmsModeAfterFailedConnectionAttempts { get; set; }
        public bool ExternalPhoneLine { get; set; }
        public bool Battery { get; set; }
        public bool EmiJsonConfiguration { get; set; }
        /// <summary>
        /// Of the models shown, only Epx400 sets this flag.
        /// </summary>
        public bool SleepWhenBatteryVoltageLessThan { get; set; }
        public bool Grade3 { get; set; }
        public bool NonVolatileEvents { get; set; }
    }
}
