/*
 * Gathers a read-only summary of the connected device: model, serial number, firmware and hardware
 * versions, locks and extension modules, current and maximum counts of users, remotes, tags,
 * detectors, keypads, sirens, zones, wired inputs and outputs, partitions and smart devices, and
 * the state of the Wi-Fi, Ethernet, cellular and SMS monitoring channels. ViewAppearing captures
 * installer mode, device properties and the dual-SIM flag, then runs RefreshSummary. The messenger
 * can later trigger RefreshSummary with flags that pick which sections reload, and a new
 * configuration re-reads the dual-SIM option. Each section writes private-set properties that
 * raise nothing themselves, so RefreshSummary ends by raising change notifications for all
 * properties at once. RefreshMain and RefreshDevices read DeviceProperties, so they need
 * ViewAppearing to have run first.
 */
using Application.Core.DataContext;
using Application.Core.Domain.Connection;
using Application.Core.Domain.ConnectionChannel.ConnectionChannelTypes;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.Monitoring;
using Application.Core.Domain.Partitions;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Utils;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class SummaryViewModel : BaseViewModel
    {
        #region Properties

        public bool EthernetPrimaryActive { get; private set; }

        public bool EthernetBackupActive { get; private set; }

        public string EthernetPrimaryServer { get; private set; }

        public string EthernetBackupServer { get; private set; }

        /// <summary>
        /// True when either the primary or the backup Ethernet server passed the checks in
        /// RefreshEthernetChannel, which need IsActive plus a non-empty address and port.
        /// </summary>
        public bool EthernetActive => EthernetPrimaryActive || EthernetBackupActive;

        public bool WiFiPrimaryActive { get; private set; }

        public bool WiFiBackupActive { get; private set; }

        public string WiFiPrimaryServer { get; private set; }

        public string WiFiBackupServer { get; private set; }

        public bool WiFiActive => WiFiPrimaryActive || WiFiBackupActive;

        public bool SmsModePrimaryActive { get; private set; }

        public bool SmsModeBackupActive { get; private set; }

        public string SmsModePrimaryPhoneNumber { get; private set; }

        public string SmsModeBackupPhoneNumber { get; private set; }

        /// <summary>
        /// With dual SIM the SMS labels name the SIMs; otherwise they name the primary and backup
        /// servers.
        /// </summary>
        public string SmsModePrimaryDescription => IsDualSim ? Resource.SIM1 : Resource.PrimaryServer;

        public string SmsModeBackupDescription => IsDualSim ? Resource.SIM2 : Resource.BackupServer;

        public bool SmsModeActive => SmsModePrimaryActive || SmsModeBackupActive;

        public bool CellularPrimaryActive { get; private set; }

        public bool CellularBackupActive { get; private set; }

        public string CellularPrimaryServer { get; private set; }

        public string CellularBackupServer { get; private set; }

        /// <summary>
        /// Dual SIM puts the SIM1 label into the "{0}" slot of the server template; without dual
        /// SIM the plain primary-server label is used.
        /// </summary>
        public string CellularPrimaryDescription => IsDualSim ? Resource.ServerTemplate.Replace("{0}", Resource.SIM1) : Resource.PrimaryServer;

        public string CellularBackupDescription => IsDualSim ? Resource.ServerTemplate.Replace("{0}", Resource.SIM2) : Resource.BackupServer;

        public bool CellularActive => CellularPrimaryActive || CellularBackupActive;

        public int DetectorsCurrent { get; private set; }

        public int DetectorsMax { get; private set; }

        public int DetectorsPircamCurrent { get; private set; }

        public int DetectorsPircamMax { get; private set; }

        public int ZonesCurrent { get; private set; }

        public int ZonesMax { get; private set; }

        public int KeypadsCurrent { get; private set; }

        public int KeypadsMax { get; private set; }

        public int SirensCurrent { get; private set; }

        public int SirensMax { get; private set; }

        public int UsersCurrent { get; private set; }

        public int UsersMax { get; private set; }

        public int RemotesCurrent { get; private set; }

        public int RemotesMax { get; private set; }

        public int SmartTagsCurrent { get; private set; }

        public int SmartTagsMax { get; private set; }

        public int SmartDevicesCurrent { get; private set; }

        public int SmartDevicesMax { get; private set; }

        /// <summary>
        /// These properties sum 2, 3 or 4 device groups: 3 detectors, 1 keypad, 2 PirCam detectors
        /// and 1 siren give 4, 6 and 7.
        /// </summary>
        public int TotalCurrentTwoGroups => DetectorsCurrent + KeypadsCurrent;

        public int TotalCurrentThreeGroups => DetectorsCurrent + KeypadsCurrent + DetectorsPircamCurrent;

        public int TotalCurrentFourGroups => DetectorsCurrent + KeypadsCurrent + DetectorsPircamCurrent + SirensCurrent;

        public string Model { get; private set; }

        public string SerialNumber { get; private set; }

        public string Firmware { get; private set; }

        public string Hardware { get; private set; }

        public string Modules { get; private set; }

        public string Locks { get; private set; }

        public int WiredInputsCurrent { get; private set; }

        public int WiredInputsMax { get; private set; }

        public int WiredOutputsCurrent { get; private set; }

        public int WiredOutputsMax { get; private set; }

        public int PartitionsCurrent { get; private set; }

        public int PartitionsMax { get; private set; }

        public bool IsInstallerMode { get; private set; }

        public DeviceProperties DeviceProperties { get; private set; }

        public bool ShowTotalProgressBar { get; set; }

        /// <summary>
        /// Backing field for IsDualSim. ViewAppearing writes it directly, skipping the setter's
        /// notifications, while Initialize goes through the setter.
        /// </summary>
        private bool _IsDualSim;

        private readonly IInputService _inputService;

        private readonly IRemoteControllerService _remoteControllerService;

        private readonly IWiredOutputService _wiredOutputService;

        private readonly ISmartTagService _smartTagService;

        private readonly IDataContext _context;

        private readonly IFirmwareService _firmwareService;

        private readonly IMemoryMapService _memoryMapService;

        /// <summary>
        /// The setter raises the four description properties because they are computed from this
        /// flag and have no setters of their own.
        /// </summary>
        private bool IsDualSim
        {
            get
            {
                return _IsDualSim;
            }
            set
            {
                _IsDualSim = value;
                RaisePropertyChanged(() => CellularPrimaryDescription);
                RaisePropertyChanged(() => CellularBackupDescription);
                RaisePropertyChanged(() => SmsModePrimaryDescription);
                RaisePropertyChanged(() => SmsModeBackupDescription);
            }
        }

        #endregion

        #region Constructor

        public SummaryViewModel(IInputService inputService, IWiredOutputService wiredOutputService, ISmartTagService smartTagService, IDataContext context, IFirmwareService firmwareService, IRemoteControllerService remoteControllerService, IMemoryMapService memoryMapService)
        {
            _inputService = inputService;
            _wiredOutputService = wiredOutputService;
            _smartTagService = smartTagService;
            _context = context;
            _firmwareService = firmwareService;
            _remoteControllerService = remoteControllerService;
            _memoryMapService = memoryMapService;

            Title = Resource.Summary;

            // The flag is set through the field, so no change notifications fire during
            // construction.
            _IsDualSim = false;

            // Strong references keep these handlers subscribed for as long as the stored tokens
            // are held.
            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<RefreshSummaryMessage>(RefreshSummary, MvxReference.Strong));
        }

        public void Initialize(NewConfigurationMessage message)
        {
            var talrolor = _context.CurrentContext.Config;

            // The dual-SIM option comes from the global options parameter, read out of the current
            // configuration through the memory map service.
            var global = _memoryMapService.GetParam<TalrolorGlobalOptions>(talrolor);

            // Going through the property setter makes the cellular and SMS labels update at once.
            IsDualSim = global.IsDualSimEnable;
        }

        public override void ViewAppearing()
        {
            IsInstallerMode = _context.CurrentContext.AuthorizationType == AuthorizationType.Installer;

            DeviceProperties = _context.CurrentContext.Properties;

            // Here the flag comes from the observable device without notifications; the
            // RaiseAllPropertiesChanged at the end of RefreshSummary updates the labels anyway.
            _IsDualSim = _context.ObservableDevice.IsDualSim;

            // The total progress bar shows if wireless devices, wireless keypads or PirCam are
            // supported, or if wireless sirens are supported and count as zones.
            ShowTotalProgressBar = DeviceProperties.Support.WirelessDevice
                || DeviceProperties.Support.WirelessKeypad
                || DeviceProperties.Support.PirCam
                || (DeviceProperties.Support.WirelessSirenWithZones && DeviceProperties.Support.WirelessSiren);

            // The message is built here with this view model as sender and goes through the same
            // flag checks as messages from the messenger.
            RefreshSummary(new RefreshSummaryMessage(this));
        }

        #endregion

        #region Methods

        private void RefreshSummary(RefreshSummaryMessage message)
        {
            // Each flag on the message selects one section; sections not selected keep the values
            // from their last refresh.
            if (message.RefreshMain)
            {
                RefreshMain();
            }

            if (message.RefreshUsers)
            {
                RefreshUsers();
            }

            if (message.RefreshDevices)
            {
                RefreshDevices();
            }

            if (message.RefreshChannels)
            {
                RefreshChannels();
            }

            // Notifications are raised once, after all selected sections, because the properties
            // set above are private-set auto-properties without change notification.
            RaiseAllPropertiesChanged();
        }

        private void RefreshChannels()
        {
            // WifiChannel
            RefreshWifiChannel();

            // EthernetChannel
            RefreshEthernetChannel();

            // CellularNetworkChannel
            RefreshCellularNetworkChannel();

            // SmsModeChannel
            RefreshSmsModeChannel();
        }

        private void RefreshWifiChannel()
        {
            // SingleOrDefault gives null when the device has no Wi-Fi channel and throws when it
            // has more than one. A non-null item must be a WifiChannel, or the cast throws.
            var data = (WifiChannel)_context.ObservableDevice.MonitoringChannels.SingleOrDefault(e => e.Type == ChannelType.Wifi);

            if (data != null)
            {
                // A server counts as active only when the device flags it active and both address
                // and port are non-empty; a flagged server with an empty port is shown as
                // inactive.
                WiFiPrimaryActive = data.PrimaryServer.IsActive;
                if (WiFiPrimaryActive)
                {
                    if (string.IsNullOrEmpty(data.PrimaryServer.Address) || string.IsNullOrEmpty(data.PrimaryServer.Port))
                    {
                        WiFiPrimaryActive = false;
                        // The backup server is still read below. The Ethernet and Cellular methods
                        // below follow the same pattern.
                    }
                    else
                    {
                        // Address "srv" and port "5000" show as "srv: 5000".
                        WiFiPrimaryServer = data.PrimaryServer.Address + ": " + data.PrimaryServer.Port;
                    }
                }

                // The backup flag is taken from the channel whether or not the primary passed its
                // checks.
                WiFiBackupActive = data.BackupServer.IsActive;
                if (WiFiBackupActive)
                {
                    if (string.IsNullOrEmpty(data.BackupServer.Address) || string.IsNullOrEmpty(data.BackupServer.Port))
                    {
                        WiFiBackupActive = false;
                        return;
                    }

                    WiFiBackupServer = data.BackupServer.Address + ": " + data.BackupServer.Port;
                    return;
                }
            }
            else
            {
                // With no Wi-Fi channel both flags are cleared, which hides the channel.
                WiFiPrimaryActive = WiFiBackupActive = false;
            }
        }

        private void RefreshEthernetChannel()
        {
            // This is the same lookup and the same checks as RefreshWifiChannel, applied to the
            // Ethernet channel.
            var data = (EthernetChannel)_context.ObservableDevice.MonitoringChannels.SingleOrDefault(e => e.Type == ChannelType.Ethernet);

            if (data != null)
            {
                EthernetPrimaryActive = data.PrimaryServer.IsActive;
                if (EthernetPrimaryActive)
                {
                    if (string.IsNullOrEmpty(data.PrimaryServer.Address) || string.IsNullOrEmpty(data.PrimaryServer.Port))
                    {
                        EthernetPrimaryActive = false;
                    }
                    else
                    {
                        EthernetPrimaryServer = data.PrimaryServer.Address + ": " + data.PrimaryServer.Port;
                    }
                }

                EthernetBackupActive = data.BackupServer.IsActive;
                if (EthernetBackupActive)
                {
                    if (string.IsNullOrEmpty(data.BackupServer.Address) || string.IsNullOrEmpty(data.BackupServer.Port))
                    {
                        EthernetBackupActive = false;
                        return;
                    }

                    EthernetBackupServer = data.BackupServer.Address + ": " + data.BackupServer.Port;
                    return;
                }
            }
            else
            {
                EthernetPrimaryActive = EthernetBackupActive = false;
            }
        }

        private void RefreshCellularNetworkChannel()
        {
            // This is the same lookup and the same checks for the cellular channel. The backup
            // test reads IsActive from the server directly, which holds the same value as
            // CellularBackupActive at that point.
            var data = (CellularNetworkChannel)_context.ObservableDevice.MonitoringChannels.SingleOrDefault(e => e.Type == ChannelType.CellularNetwork);

            if (data != null)
            {
                CellularPrimaryActive = data.PrimaryServer.IsActive;
                if (CellularPrimaryActive)
                {
                    if (string.IsNullOrEmpty(data.PrimaryServer.Address) || string.IsNullOrEmpty(data.PrimaryServer.Port))
                    {
                        CellularPrimaryActive = false;
                    }
                    else
                    {
                        CellularPrimaryServer = data.PrimaryServer.Address + ": " + data.PrimaryServer.Port;
                    }
                }

                CellularBackupActive = data.BackupServer.IsActive;
                if (data.BackupServer.IsActive)
                {
                    if (string.IsNullOrEmpty(data.BackupServer.Address) || string.IsNullOrEmpty(data.BackupServer.Port))
                    {
                        CellularBackupActive = false;
                        return;
                    }

                    CellularBackupServer = data.BackupServer.Address + ": " + data.BackupServer.Port;
                    return;
                }
            }
            else
            {
                CellularPrimaryActive = CellularBackupActive = false;
            }
        }

        private void RefreshSmsModeChannel()
        {
            // SMS servers have no active flag: the primary counts as active when it has a phone
            // number, and the number is copied even when empty.
            var data = (SmsModeChannel)_context.ObservableDevice.MonitoringChannels.SingleOrDefault(e => e.Type == ChannelType.Sms);

            if (data != null)
            {
                SmsModePrimaryActive = !string.IsNullOrEmpty(data.PrimaryServer.PhoneNumber);
                SmsModePrimaryPhoneNumber = data.PrimaryServer.PhoneNumber;

                // A backup SIM number is shown only on dual-SIM devices and only when it is
                // non-empty. Otherwise SmsModeBackupActive is false and the stored number is left
                // as it was.
                SmsModeBackupActive = _context.ObservableDevice.IsDualSim;
                if (SmsModeBackupActive)
                {
                    if (string.IsNullOrEmpty(data.BackupServer.PhoneNumber))
                    {
                        SmsModeBackupActive = false;
                        return;
                    }

                    SmsModeBackupPhoneNumber = data.BackupServer.PhoneNumber;
                    return;
                }
            }
            else
            {
                SmsModePrimaryActive = SmsModeBackupActive = false;
            }
        }

        private void RefreshUsers()
        {
            // A null user collection counts as zero users; the maximum comes from the device's
            // count table.
            UsersCurrent = _context.ObservableDevice.Users?.Count ?? 0;
            UsersMax = _context.ObservableDevice.Counts.Users;

            // Remote and smart tag counts come from their services rather than from the observable
            // device.
            RemotesCurrent = _remoteControllerService.GetCurrentCountRemotes();
            RemotesMax = _remoteControllerService.GetMaxCountRemotes();

            SmartTagsCurrent = _smartTagService.GetCurrentCountSmartTags();
            SmartTagsMax = _smartTagService.GetMaxCountSmartTags();
        }

        private void RefreshDevices()
        {
            DetectorsCurrent = _inputService.GetCurrentCountDetectors();
            // Detectors use the zone limit as their maximum, the same value ZonesMax gets below.
            DetectorsMax = _context.ObservableDevice.Counts.Zones;

            DetectorsPircamCurrent = _inputService.GetCurrentCountDetectorsPircam();
            DetectorsPircamMax = _context.ObservableDevice.Counts.WirelessInputsDetectorsPircam;

            KeypadsCurrent = _inputService.GetCurrentCountKeypads();
            KeypadsMax = _context.ObservableDevice.Counts.WirelessKeypads;

            SirensCurrent = _inputService.GetCurrentCountSirens();
            SirensMax = _context.ObservableDevice.Counts.WirelessOutputs;

            WiredInputsCurrent = _inputService.GetCurrentCountWired();
            WiredInputsMax = _context.ObservableDevice.Counts.WiredInputs;

            // Every input type takes a zone: 3 detectors, 2 PirCam detectors, 1 keypad and 4 wired
            // inputs give 10. On a device whose sirens take zones, adding 1 siren makes 11.
            ZonesCurrent = (DetectorsCurrent + DetectorsPircamCurrent + KeypadsCurrent + WiredInputsCurrent);

            if (DeviceProperties.Support.WirelessSirenWithZones)
            {
                ZonesCurrent += SirensCurrent;
            }

            ZonesMax = _context.ObservableDevice.Counts.Zones;

            // The totals are computed properties, so they are raised here by name after their
            // inputs change.
            RaisePropertyChanged(() => TotalCurrentTwoGroups);
            RaisePropertyChanged(() => TotalCurrentThreeGroups);
            RaisePropertyChanged(() => TotalCurrentFourGroups);
        }

        private void RefreshMain()
        {
            Model = Functions.EnumDescriptionToString(_context.ObservableDevice.Type);

            SerialNumber = _context.CurrentContext.SerialNumber.ToString();
            if (_context.CurrentContext.Hardware.HasValue)
            {
                // Hardware and firmware numbers are turned into text through GetFirmware and then
                // ParseVersionNumber, and only when the context holds a value.
                Hardware = _firmwareService.ParseVersionNumber(_firmwareService.GetFirmware(_context.CurrentContext.Hardware.Value));
            }

            if (_context.CurrentContext.Firmware.HasValue)
            {
                Firmware = _firmwareService.ParseVersionNumber(_firmwareService.GetFirmware(_context.CurrentContext.Firmware.Value));
            }

            // Each lock area's label maps to whether SummaryHelper reports that area locked; the
            // labels also serve as the dictionary keys.
            var lockTypes = new Dictionary<string, bool>
            {
                { Resource.PremisesArming, SummaryHelper.IsPremisesLocked },
                { Resource.CommunicationParameters, SummaryHelper.IsCommunicationParametersLocked },
                { Resource.DefaultsRestoral, SummaryHelper.IsDefaultsRestoralLocked },
                { Resource.WWWServer, SummaryHelper.IsEmbeddedWWWServerLocked }
            };

            // Only locked areas are listed, joined by ", ", so with premises arming and the web
            // server locked the text holds those two labels. An installer session, or a device
            // without lock support, shows an empty string.
            Locks = DeviceProperties.Support.Locks && !IsInstallerMode
                ? string.Join(", ", lockTypes.Where(e => e.Value).Select(e => e.Key))
                : string.Empty;

            // This local helper lists the context's modules that are not among the device's
            // built-in modules, as their enum descriptions.
            IEnumerable<string> GetCurrentExtensionModules() => _context.CurrentContext.Modules.Where(module => !Array.Exists(DeviceProperties.Hardware.BuiltInModules, e => e == module)).Select(m => Functions.EnumDescriptionToString(m));

            // When every present module is built in, the Any check passes but the join gives an
            // empty string, the same result as having no modules.
            Modules = DeviceProperties.Support.ExtensionModules && _context.CurrentContext.Modules.Any()
                ? string.Join(", ", GetCurrentExtensionModules())
                : string.Empty;

            WiredOutputsCurrent = _wiredOutputService.GetCurrentCountWired();
            WiredOutputsMax = _context.ObservableDevice.Counts.WiredOutputs;

            // Null partition and smart device collections count as zero.
            PartitionsCurrent = _context.ObservableDevice.Partitions?.Count ?? 0;
            PartitionsMax = _context.ObservableDevice.Counts.Partitions;

            SmartDevicesCurrent = _context.ObservableDevice.SmartDevices?.Count ?? 0;
            SmartDevicesMax = _context.ObservableDevice.Counts.SmartDevices;
        }

        #endregion
    }
}
