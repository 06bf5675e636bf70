/*
 * Builds a read-only summary of the connected transmitter: its identity, versions, locks,
 * extension modules, wired input and output counts, partition counts, and the Ethernet, cellular
 * and SMS monitoring channels. Values are read from the shared data context and three services
 * into get-only properties, and a single change notification then covers them all. A refresh runs
 * when the view appears and whenever a RefreshSummaryMessage arrives, and the message's flags
 * choose which of the main, device and channel sections are rebuilt. The view must appear first,
 * because the main section reads the installer flag and the device properties captured there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Utils;
using Application.Core;
using Application.Core.DataContext;
using Application.Core.Domain.Connection;
using Application.Core.Domain.ConnectionChannel.ConnectionChannelTypes;
using Application.Core.Domain.Device;
using Application.Core.Domain.Monitoring;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class SummaryTransmitterViewModel : BaseViewModel
    {
        #region Fields
        /// <summary>
        /// The services supply the current wired input and output counts and turn raw version
        /// numbers into display strings; the data context supplies everything else.
        /// </summary>
        private readonly IInputService _inputService;
        private readonly IFirmwareService _firmwareService;
        private readonly IWiredOutputService _wiredOutputService;
        private readonly IDataContext _context;
        #endregion

        #region Summary properties
        public bool EthernetPrimaryActive { get; private set; }

        public bool EthernetBackupActive { get; private set; }

        public string EthernetPrimaryServer { get; private set; }

        public string EthernetBackupServer { get; private set; }

        /// <summary>
        /// Computed from the two flags and never stored, so it is only re-read when the refresh
        /// raises change notifications for all properties.
        /// </summary>
        public bool EthernetActive => EthernetPrimaryActive || EthernetBackupActive;

        public bool SmsModePrimaryActive { get; private set; }

        public bool SmsModeBackupActive { get; private set; }

        public string SmsModePrimaryPhoneNumber { get; private set; }

        public string SmsModeBackupPhoneNumber { get; private set; }

        /// <summary>
        /// On a dual-SIM device the two SMS numbers are labelled as SIM1 and SIM2; otherwise they
        /// use the primary and backup server labels.
        /// </summary>
        public string SmsModePrimaryDescription => _context.ObservableDevice.IsDualSim ? Resource.SIM1 : Resource.PrimaryServer;

        public string SmsModeBackupDescription => _context.ObservableDevice.IsDualSim ? Resource.SIM2 : Resource.BackupServer;

        public bool SmsModeActive => SmsModePrimaryActive || SmsModeBackupActive;

        public bool CellularPrimaryActive { get; private set; }

        public bool CellularBackupActive { get; private set; }

        public string CellularPrimaryServer { get; private set; }

        public string CellularBackupServer { get; private set; }

        /// <summary>
        /// The "{0}" placeholder in the template is replaced with the SIM name, so a template of
        /// "Server {0}" yields "Server " followed by the SIM1 text.
        /// </summary>
        public string CellularPrimaryDescription => _context.ObservableDevice.IsDualSim
            ? Resource.ServerTemplate.Replace("{0}", Resource.SIM1)
            : Resource.PrimaryServer;

        public string CellularBackupDescription => _context.ObservableDevice.IsDualSim
            ? Resource.ServerTemplate.Replace("{0}", Resource.SIM2)
            : Resource.BackupServer;

        public bool CellularActive => CellularPrimaryActive || CellularBackupActive;

        public string Model { get; private set; }

        public string SerialNumber { get; private set; }

        public string Firmware { get; private set; }

        public string Hardware { get; private set; }

        public string Modules { get; private set; }

        public string Locks { get; private set; }

        /// <summary>
        /// Each Current/Max pair is set from different sources: the current count comes from a
        /// service or the device's partition list, and the maximum comes from the device's Counts.
        /// </summary>
        public int WiredInputsCurrent { get; private set; }

        public int WiredInputsMax { get; private set; }

        public int WiredOutputsCurrent { get; private set; }

        public int WiredOutputsMax { get; private set; }

        public int PartitionsCurrent { get; private set; }

        public int PartitionsMax { get; private set; }

        public bool IsInstallerMode { get; private set; }

        /// <summary>
        /// Captured in ViewAppearing; RefreshMain reads its Support and Hardware members.
        /// </summary>
        public DeviceProperties DeviceProperties { get; private set; }
        #endregion

        #region *tor
        public SummaryTransmitterViewModel(
            IInputService inputService,
            IFirmwareService firmwareService,
            IWiredOutputService wiredOutputService,
            IDataContext context)
        {
            _inputService = inputService;
            _firmwareService = firmwareService;
            _wiredOutputService = wiredOutputService;
            _context = context;

            Title = Resource.Summary;
            // The messenger keeps a strong reference to the handler, so the subscription lives as
            // long as its token is held in _subscriptionTokens.
            _subscriptionTokens
                .Add(_messenger.Subscribe<RefreshSummaryMessage>(RefreshSummary, MvxReference.Strong));
        }
        #endregion

        #region Methods
        public override void ViewAppearing()
        {
            // Read here, before any refresh, because RefreshMain uses both values to decide
            // whether locks are shown and which modules count as extensions.
            IsInstallerMode = _context.CurrentContext.AuthorizationType == AuthorizationType.Installer;
            DeviceProperties = _context.CurrentContext.Properties;
            // The flags on this message decide which sections are rebuilt on appearance.
            RefreshSummary(new RefreshSummaryMessage(this));
        }

        private void RefreshSummary(RefreshSummaryMessage message)
        {
            if (message.RefreshMain)
                RefreshMain();
            if (message.RefreshDevices)
                RefreshDevices();
            if (message.RefreshChannels)
                RefreshChannels();
            // Raised once after all sections are updated, so computed properties such as
            // EthernetActive and the SIM-based descriptions are re-read too.
            RaiseAllPropertiesChanged();
        }

        private void RefreshChannels()
        {
            RefreshEthernetChannel();
            RefreshCellularNetworkChannel();
            RefreshSmsModeChannel();
        }

        private void RefreshEthernetChannel()
        {
            // SingleOrDefault expects at most one Ethernet channel; none, or a channel that is not
            // an EthernetChannel, gives null and clears both flags.
            var channel = _context.ObservableDevice.MonitoringChannels
                .SingleOrDefault(e => e.Type == ChannelType.Ethernet) as EthernetChannel;
            if (channel != null)
            {
                // A server counts as active only if it is flagged active and has both an address
                // and a port; an active server with an empty port is shown as inactive.
                EthernetPrimaryActive = channel.PrimaryServer.IsActive;
                if (EthernetPrimaryActive)
                {
                    if (string.IsNullOrEmpty(channel.PrimaryServer.Address) ||
                        string.IsNullOrEmpty(channel.PrimaryServer.Port))
                    {
                        EthernetPrimaryActive = false;
                        // The backup server below is still refreshed.
                    }
                    else
                    {
                        // Formatted as address, colon, space, port, so address "host" and port
                        // "5000" give "host: 5000". The string is only assigned on this branch.
                        EthernetPrimaryServer = $"{channel.PrimaryServer.Address}: {channel.PrimaryServer.Port}";
                    }
                }

                // The backup is evaluated by the same rules whatever the primary's outcome.
                EthernetBackupActive = channel.BackupServer.IsActive;
                if (EthernetBackupActive)
                {
                    if (string.IsNullOrEmpty(channel.BackupServer.Address) ||
                        string.IsNullOrEmpty(channel.BackupServer.Port))
                    {
                        EthernetBackupActive = false;
                        return;
                    }

                    EthernetBackupServer = $"{channel.BackupServer.Address}: {channel.BackupServer.Port}";
                }
            }
            else
            {
                EthernetPrimaryActive = EthernetBackupActive = false;
            }
        }

        private void RefreshCellularNetworkChannel()
        {
            // Same lookup and rules as the Ethernet channel, applied to the cellular network
            // channel.
            var channel = _context.ObservableDevice.MonitoringChannels
                .SingleOrDefault(e => e.Type == ChannelType.CellularNetwork) as CellularNetworkChannel;
            if (channel != null)
            {
                CellularPrimaryActive = channel.PrimaryServer.IsActive;
                if (CellularPrimaryActive)
                {
                    if (string.IsNullOrEmpty(channel.PrimaryServer.Address) ||
                        string.IsNullOrEmpty(channel.PrimaryServer.Port))
                    {
                        CellularPrimaryActive = false;
                        // As with Ethernet, the cellular backup server below is still refreshed.
                    }
                    else
                    {
                        CellularPrimaryServer = $"{channel.PrimaryServer.Address}: {channel.PrimaryServer.Port}";
                    }
                }

                CellularBackupActive = channel.BackupServer.IsActive;
                // Reads IsActive straight from the channel, which holds the same value just copied
                // into CellularBackupActive.
                if (channel.BackupServer.IsActive)
                {
                    if (string.IsNullOrEmpty(channel.BackupServer.Address) ||
                        string.IsNullOrEmpty(channel.BackupServer.Port))
                    {
                        CellularBackupActive = false;
                        return;
                    }

                    CellularBackupServer = $"{channel.BackupServer.Address}: {channel.BackupServer.Port}";
                }
            }
            else
            {
                CellularPrimaryActive = CellularBackupActive = false;
            }
        }

        private void RefreshSmsModeChannel()
        {
            // Unlike the IP channels, SMS servers have no IsActive flag; a non-empty phone number
            // is what makes a number active.
            var channel = _context.ObservableDevice.MonitoringChannels
                .SingleOrDefault(e => e.Type == ChannelType.Sms) as SmsModeChannel;
            if (channel != null)
            {
                SmsModePrimaryActive = !string.IsNullOrEmpty(channel.PrimaryServer.PhoneNumber);
                SmsModePrimaryPhoneNumber = channel.PrimaryServer.PhoneNumber;

                // The backup number only counts on dual-SIM devices; on a single-SIM device it is
                // inactive even if a backup number is stored.
                SmsModeBackupActive = _context.ObservableDevice.IsDualSim;
                if (SmsModeBackupActive)
                {
                    if (string.IsNullOrEmpty(channel.BackupServer.PhoneNumber))
                    {
                        SmsModeBackupActive = false;
                        return;
                    }

                    SmsModeBackupPhoneNumber = channel.BackupServer.PhoneNumber;
                }
            }
            else
            {
                SmsModePrimaryActive = SmsModeBackupActive = false;
            }
        }

        private void RefreshDevices()
        {
            // The current count comes from the input service while the maximum is the device
            // model's limit, so the two may be shown as "current of max".
            WiredInputsCurrent = _inputService.GetCurrentCountWired();
            WiredInputsMax = _context.ObservableDevice.Counts.WiredInputs;
        }

        private void RefreshMain()
        {
            Model = _context.ObservableDevice.Type.EnumDescriptionToString();
            SerialNumber = _context.CurrentContext.SerialNumber.ToString();

            // Hardware and Firmware are nullable; when either is null, the matching display string
            // keeps whatever it held before.
            if (_context.CurrentContext.Hardware != null)
                Hardware =
                    _firmwareService.ParseVersionNumber(_firmwareService.GetFirmware(_context.CurrentContext.Hardware.Value));
            if (_context.CurrentContext.Firmware != null)
                Firmware =
                    _firmwareService.ParseVersionNumber(_firmwareService.GetFirmware(_context.CurrentContext.Firmware.Value));

            // Each entry pairs a display label with whether that area is locked, read from
            // SummaryHelper's flags.
            var lockList = new Dictionary<string, bool>
            {
                {Resource.PremisesArming, SummaryHelper.IsPremisesLocked},
                {Resource.CommunicationParameters, SummaryHelper.IsCommunicationParametersLocked},
                {Resource.DefaultsRestoral, SummaryHelper.IsDefaultsRestoralLocked},
                {Resource.WWWServer, SummaryHelper.IsEmbeddedWWWServerLocked}
            };
            // Locks are listed only when the device supports them and the user is not an
            // installer. For example, with premises arming and the WWW server locked, the result
            // is those two labels joined by ", ". When no flag is set, it is an empty string.
            Locks = DeviceProperties.Support.Locks && !IsInstallerMode
                ? string.Join(", ",
                    lockList.Where(e => e.Value)
                        .Select(e => e.Key))
                : string.Empty;

            // Built-in modules are excluded, so a device reporting modules A and B with A built in
            // shows only B's description. The local function is evaluated lazily, only when
            // string.Join runs.
            IEnumerable<string> GetCurrentExtensionModules() => _context.CurrentContext.Modules
                .Where(module => !Array.Exists(DeviceProperties.Hardware.BuiltInModules,
                    e => e == module)).Select(m => m.EnumDescriptionToString());

            // If every present module is built in, the join still runs but yields an empty string.
            Modules = DeviceProperties.Support.ExtensionModules && _context.CurrentContext.Modules.Any()
                ? string.Join(", ", GetCurrentExtensionModules())
                : string.Empty;

            WiredOutputsCurrent = _wiredOutputService.GetCurrentCountWired();
            WiredOutputsMax = _context.ObservableDevice.Counts.WiredOutputs;

            // A null partition list is treated as zero partitions.
            PartitionsCurrent = _context.ObservableDevice.Partitions?.Count ?? 0;
            PartitionsMax = _context.ObservableDevice.Counts.Partitions;
        }
        #endregion
    }
}
