/*
 * Edits the Ethernet transmitter settings of a device configuration, covering server addresses and
 * ports, network parameters, connection retry timing and a watchdog. The constructor builds the
 * list items, nests them into four groups, attaches change actions and subscribes to messenger
 * messages. On a NewConfigurationMessage, Initialize loads the items from the memory map of the
 * current context. UpdateContext writes them back into a device config and into the Ethernet
 * monitoring channel, and ClearChannelFromMap empties the priority, addresses and ports. The
 * change actions write into `_channel`, which ViewAppearing and UpdateContext replace with the
 * channel found on the observable device.
 */
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Domain.MemoryMap.Params.ParamTypes.CustomParams;
using Application.Core.Domain.MemoryMap.Parameters.Transmitter.CustomParams;
using Application.Core.Models;
using static Application.Core.Models.TimeValue;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Utils;
using Application.Core.Factories;
using Application.Core.Domain.Monitoring;
using Application.Core.Domain.ConnectionChannel.ConnectionChannelTypes;
using System.Collections.Generic;
using System.Linq;
using VALNOTEC.Config.Two.Core.Messages;
using MvvmCross.Plugin.Messenger;
using VALNOTEC.Config.Two.Core.Messages.ConfigurationMessages;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class EthernetTransmitterViewModel : BaseViewModel, IConnectionChannel, IContextUpdater
    {
        #region -----Private Fields----

        private GroupListItemModel _networkParametersGroup;

        private GroupListItemModel _serversGroup;

        private GroupListItemModel _connectionGroup;

        private GroupListItemModel _communicationStabilityGroup;

        /// <summary>
        /// Header under ServersGroup holding the primary server address and port.
        /// </summary>
        private readonly HeaderListItemModel _primaryServerGroup;

        private readonly TextListItemModel _primaryServerAddress;

        private readonly TextNumericPortListItemModel _primaryServerPortNumber;

        /// <summary>
        /// Checkbox whose Checked state shows or hides every backup-server item and sets
        /// `_channel.BackupServer.IsActive`. Initialize checks it when a backup address is stored.
        /// </summary>
        private readonly CheckableListItemModel _backupServerGroup;

        private readonly TextListItemModel _backupServerAddress;

        private readonly TextNumericPortListItemModel _backupServerPortNumber;

        /// <summary>
        /// DHCP/Static selector; its nested address, mask, gate and (when DNS is supported) DNS
        /// items are visible only for Static.
        /// </summary>
        private readonly ComboBoxListItemModel _networkParameterIP;

        private readonly TextListItemModel _networkParameterAddress;

        private readonly TextListItemModel _networkParameterMask;

        private readonly TextListItemModel _networkParameterGate;

        private readonly TextListItemModel _networkParameterDns1;

        private readonly TextListItemModel _networkParameterDns2;

        /// <summary>
        /// Test events period in seconds; a custom value is limited to 20..259200, with the minimum
        /// lowered to 10 when extended Ethernet values are supported.
        /// </summary>
        private readonly ComboBoxTimeItemModel _testEventsPeriod;

        private readonly HeaderListItemModel _connectionPrimaryServerGroup;

        private readonly ComboBoxTimeItemModel _primaryIntervalBetweenSubsequentConnectionAttempts;

        private readonly SliderListItemModel _primaryNumberOfConnectionAttempts;

        /// <summary>
        /// Set from the global options on load and from the backup disconnect time whenever that
        /// time changes; written back to the options in UpdateContext.
        /// </summary>
        private readonly CheckableListItemModel _primaryAlwaysTryToConnectToPrimaryServer;

        private readonly HeaderListItemModel _connectionBackupServerGroup;

        private readonly ComboBoxTimeItemModel _backupIntervalBetweenSubsequentConnectionAttempts;

        private readonly SliderListItemModel _backupNumberOfConnectionAttempts;

        private readonly ComboBoxTimeItemModel _backupDisconnectAfter;

        /// <summary>
        /// Watchdog checkbox that nests the reaction time and the device reset option; all three
        /// are filled and read through WatchdogAssistant.
        /// </summary>
        private readonly CheckableListItemModel _isWatchdog;

        private readonly ComboBoxTimeItemModel _ethernetReactAfterInactivityTime;

        private readonly CheckableListItemModel _resetDevice;

        /// <summary>
        /// Ethernet monitoring channel that the change actions update live. It starts as a
        /// standalone instance and is replaced by the observable device's channel in ViewAppearing
        /// and UpdateContext.
        /// </summary>
        private EthernetChannel _channel;

        private readonly IMemoryMapService _memoryMapService;

        private readonly IDataContext _context;

        #endregion

        #region -----Public-----

        /// <summary>
        /// Top-level groups exposed to the view; SetProperty raises change notification when a
        /// group is replaced.
        /// </summary>
        public GroupListItemModel NetworkParametersGroup
        {
            get => _networkParametersGroup;
            set => SetProperty(ref _networkParametersGroup, value);
        }

        public GroupListItemModel ServersGroup
        {
            get => _serversGroup;
            set => SetProperty(ref _serversGroup, value);
        }

        public GroupListItemModel ConnectionGroup
        {
            get => _connectionGroup;
            set => SetProperty(ref _connectionGroup, value);
        }

        public GroupListItemModel CommunicationStabilityGroup
        {
            get => _communicationStabilityGroup;
            set => SetProperty(ref _communicationStabilityGroup, value);
        }

        /// <summary>
        /// Gate for Search, Validate and UpdateContext, which do nothing while it is false.
        /// </summary>
        public bool IsShown { get; set; }

        /// <summary>
        /// Used to find this view model's channel among the device's monitoring channels and to
        /// match ClearChannelFromMapMessage requests.
        /// </summary>
        public ChannelType ChannelType { get; } = ChannelType.Ethernet;

        /// <summary>
        /// `_context` is assigned before InitializeGroups runs, because that method reads the DNS
        /// support flag from the current context.
        /// </summary>
        public EthernetTransmitterViewModel(IMemoryMapService memoryMapService, IDataContext context)
        {
            _networkParametersGroup = new GroupListItemModel
            {
                Text = Resource.NetworkParameters
            };

            _serversGroup = new GroupListItemModel
            {
                Text = Resource.Servers
            };

            _connectionGroup = new GroupListItemModel
            {
                Text = Resource.Connection
            };

            _communicationStabilityGroup = new GroupListItemModel
            {
                Text = Resource.CommunicationStability
            };

            _primaryServerGroup = new HeaderListItemModel { Text = Resource.PrimaryServer };

            _primaryServerAddress = new TextListItemModel(31)
            {
                Text = Resource.Address,
                ValueRegexAction = Functions.IsValidBasicText,
                Hint = Resource.ServerAddressHint
            };

            _backupServerGroup = new CheckableListItemModel
            {
                Text = Resource.BackupServer
            };

            _backupServerAddress = new TextListItemModel(31)
            {
                Text = Resource.Address,
                IsVisible = false,
                ValueRegexAction = Functions.IsValidBasicText,
                Hint = Resource.ServerAddressHint
            };

            // The combo items are IpType values, so AddActions and UpdateContext can cast
            // SelectedItem back to IpType.
            _networkParameterIP = new ComboBoxListItemModel()
            {
                Text = Resource.Ip,
                ComboBoxItems = new List<object> { IpType.DHCP, IpType.Static }
            };

            _networkParameterAddress = new TextListItemModel(15)
            {
                Text = Resource.AddressIP,
                IsVisible = false,
                ValueRegexAction = Functions.IsValidBasicText,
                Hint = Resource.AddressIPHint,
            };

            _networkParameterMask = new TextListItemModel(15)
            {
                Text = Resource.Mask,
                IsVisible = false,
                Hint = Resource.MaskHint
            };

            _networkParameterGate = new TextListItemModel(15)
            {
                Text = Resource.Gate,
                IsVisible = false,
                Hint = Resource.GateHint
            };

            _networkParameterDns1 = new TextListItemModel(15)
            {
                Text = Resource.DNS1,
                IsVisible = false,
                Hint = Resource.DNS1Hint
            };

            _networkParameterDns2 = new TextListItemModel(15)
            {
                Text = Resource.DNS2,
                IsVisible = false,
                Hint = Resource.DNS2Hint
            };

            // The preset list is copied with ToList, so the Insert made in Initialize changes only
            // this item's list and not the factory collection.
            _testEventsPeriod = new ComboBoxTimeItemModel
            {
                Text = Resource.TestEventsPeriod,
                ComboBoxItems = TimeElementFactory.TestEventsPeriodEthernetElements.Cast<object>().ToList(),
                CustomValueSelector = new NumericListItemModel
                {
                    Text = Resource.TestEventsPeriod,
                    Min = 20,
                    Max = 259200,
                    Sufix = Resource.UnitSecondSufix
                },
                CustomValueType = TimeType.SEC
            };

            // Same caption as `_primaryServerGroup`, but this header groups the primary server's
            // retry settings inside ConnectionGroup.
            _connectionPrimaryServerGroup = new HeaderListItemModel { Text = Resource.PrimaryServer };

            _primaryIntervalBetweenSubsequentConnectionAttempts = new ComboBoxTimeItemModel
            {
                Text = Resource.IntervalBetweenSubsequentConnectionAttempts,
                ComboBoxItems = TimeElementFactory.SubsequentConnectionsIntervalEthernetElements.Cast<object>().ToList(),
                CustomValueSelector = new NumericListItemModel
                {
                    Text = Resource.IntervalBetweenSubsequentConnectionAttempts,
                    Min = 70,
                    Max = 1275,
                    Sufix = Resource.UnitSecondSufix
                },
                CustomValueType = TimeType.SEC
            };

            // Number of attempts on the primary server, limited to 1..100; written to the memory
            // map as a uint.
            _primaryNumberOfConnectionAttempts = new SliderListItemModel
            {
                Text = Resource.NumberOfConnectionAttemptsBeforeSwitchingToBackupServer,
                Min = 1,
                Max = 100
            };

            _primaryAlwaysTryToConnectToPrimaryServer =
                new CheckableListItemModel { Text = Resource.AlwaysTryToConnectToPrimaryServerAtFirst };

            // Hidden until the backup server checkbox is checked, together with the three items it
            // holds.
            _connectionBackupServerGroup = new HeaderListItemModel { Text = Resource.BackupServer, IsVisible = false };

            _backupIntervalBetweenSubsequentConnectionAttempts = new ComboBoxTimeItemModel
            {
                Text = Resource.IntervalBetweenSubsequentConnectionAttempts,
                ComboBoxItems = TimeElementFactory.SubsequentConnectionsIntervalEthernetElements.Cast<object>().ToList(),
                IsVisible = false,
                CustomValueSelector = new NumericListItemModel
                {
                    Text = Resource.IntervalBetweenSubsequentConnectionAttempts,
                    Min = 70,
                    Max = 1275,
                    Sufix = Resource.UnitSecondSufix
                },
                CustomValueType = TimeType.SEC
            };

            _backupNumberOfConnectionAttempts = new SliderListItemModel
            {
                Text = Resource.NumberOfConnectionAttemptsBeforeSwitchingToPrimaryServer,
                IsVisible = false,
                Min = 1,
                Max = 100
            };

            // Disconnect time on the backup server; a stored zero is shown as
            // TimeElement.INACTIVE, and its change action drives the "always try primary first"
            // checkbox.
            _backupDisconnectAfter = new ComboBoxTimeItemModel
            {
                Text = Resource.DisconnectAfter,
                ComboBoxItems = TimeElementFactory.BackupServerDisconnectTimeElements.Cast<object>().ToList(),
                IsVisible = false,
                CustomValueSelector = new NumericListItemModel
                {
                    Text = Resource.DisconnectAfter,
                    Min = 15,
                    Max = 86400,
                    Sufix = Resource.UnitSecondSufix
                },
                CustomValueType = TimeType.SEC
            };

            _isWatchdog = new CheckableListItemModel { Text = Resource.MonitorEventState__StateGeneral__ETH_WATCHDOG };

            // Unlike the other time items, it has no custom value selector and its values are in
            // minutes.
            _ethernetReactAfterInactivityTime = new ComboBoxTimeItemModel
            {
                Text = Resource.AfterTime,
                ComboBoxItems = TimeElementFactory.WatchdogElements.Cast<object>().ToList(),
                CustomValueType = TimeType.MIN
            };

            _resetDevice = new CheckableListItemModel { Text = Resource.DeviceReset };

            _memoryMapService = memoryMapService;
            _context = context;

            // Both port items take the messenger from the base class and validate their text with
            // Functions.IsValidPort.
            _primaryServerPortNumber = new TextNumericPortListItemModel(5, _messenger)
            {
                Text = Resource.Port,
                ValueRegexAction = Functions.IsValidPort,
                Hint = Resource.PortNumberHint
            };

            _backupServerPortNumber = new TextNumericPortListItemModel(5, _messenger)
            {
                Text = Resource.Port,
                ValueRegexAction = Functions.IsValidPort,
                Hint = Resource.PortNumberHint,
                IsVisible = false
            };

            // Title also serves as the header of the group this view model contributes to search
            // results.
            Title = Resource.Ethernet;

            InitializeGroups();
            AddActions();

            // Replaced once the view appears; until then the change actions write into this
            // detached channel.
            _channel = new EthernetChannel();

            // Strong references keep the messenger holding these handlers; the tokens are kept in
            // the base class's `_subscriptionTokens` list.
            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<ValidateMessage>(Validate, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<ClearChannelFromMapMessage>(ClearChannelFromMap, MvxReference.Strong));
        }

        /// <summary>
        /// Collects matching items from the four groups into one group headed by Title. The group
        /// is added to the message whatever AddGroup found.
        /// </summary>
        private void Search(SearchMessage message)
        {
            if (IsShown)
            {
                var group = new SearchedElementsGroup
                {
                    Header = Title
                };

                SearchAssistant.AddGroup(this, ServersGroup, group, message.SearchText);
                SearchAssistant.AddGroup(this, ConnectionGroup, group, message.SearchText);
                SearchAssistant.AddGroup(this, CommunicationStabilityGroup, group, message.SearchText);
                SearchAssistant.AddGroup(this, NetworkParametersGroup, group, message.SearchText);

                message.SearchElementsGroups.Add(group);
            }
        }

        public override void ViewAppearing()
        {
            // SingleOrDefault expects at most one Ethernet channel: it yields null when there is
            // none and throws when there are several.
            _channel = (EthernetChannel)_context.ObservableDevice.MonitoringChannels.SingleOrDefault(e => e.Type == ChannelType);
        }

        /// <summary>
        /// Reports each listed item that fails validation, with a path label such as "Ethernet
        /// -&gt; Primary server" so the user can locate it.
        /// </summary>
        private void Validate(ValidateMessage message)
        {
            if (IsShown)
            {
                message.AddIfWrong(_primaryServerAddress, $"{Resource.Ethernet} -> {Resource.PrimaryServer}", this);
                message.AddIfWrong(_primaryServerPortNumber, $"{Resource.Ethernet} -> {Resource.PrimaryServer}", this);
                message.AddIfWrong(_backupServerAddress, $"{Resource.Ethernet} -> {Resource.BackupServer}", this);
                message.AddIfWrong(_backupServerPortNumber, $"{Resource.Ethernet} -> {Resource.BackupServer}", this);
                message.AddIfWrong(_networkParameterAddress, $"{Resource.Ethernet} -> {Resource.NetworkParameters}", this);
            }
        }

        /// <summary>
        /// Builds the item tree. Servers holds the primary header and the backup checkbox, each
        /// with an address and a port. NetworkParameters holds the IP selector with its static
        /// fields. Connection holds the test period and both servers' retry settings.
        /// CommunicationStability holds the watchdog.
        /// </summary>
        private void InitializeGroups()
        {
            _primaryServerGroup.Items = new List<ListItemModel>
            {
                _primaryServerAddress, _primaryServerPortNumber
            };

            _backupServerGroup.Items = new List<ListItemModel>
            {
                _backupServerAddress, _backupServerPortNumber
            };

            _networkParameterIP.Items = new List<ListItemModel>
            {
                _networkParameterAddress, _networkParameterMask, _networkParameterGate
            };

            // The DNS items join the tree only if the context at construction time supports DNS;
            // later calls check the same flag before touching them.
            if (_context.CurrentContext.Properties.Support.DNS)
            {
                _networkParameterIP.Items.Add(_networkParameterDns1);
                _networkParameterIP.Items.Add(_networkParameterDns2);
            }

            _connectionPrimaryServerGroup.Items = new List<ListItemModel>
            {
                _primaryIntervalBetweenSubsequentConnectionAttempts, _primaryNumberOfConnectionAttempts, _primaryAlwaysTryToConnectToPrimaryServer
            };

            _connectionBackupServerGroup.Items = new List<ListItemModel>
            {
                _backupIntervalBetweenSubsequentConnectionAttempts, _backupNumberOfConnectionAttempts, _backupDisconnectAfter
            };

            NetworkParametersGroup.Items = new List<ListItemModel>
            {
                _networkParameterIP
            };

            ServersGroup.Items = new List<ListItemModel>
            {
                _primaryServerGroup, _backupServerGroup
            };

            ConnectionGroup.Items = new List<ListItemModel>
            {
                _testEventsPeriod, _connectionPrimaryServerGroup, _connectionBackupServerGroup
            };

            _isWatchdog.Items = new List<ListItemModel>
            {
                _ethernetReactAfterInactivityTime, _resetDevice
            };

            CommunicationStabilityGroup.Items = new List<ListItemModel>
            {
                _isWatchdog
            };
        }

        /// <summary>
        /// Attaches the change actions. The closures read `_channel` when they run, so they follow
        /// whichever channel instance is current.
        /// </summary>
        private void AddActions()
        {
            _networkParameterIP.ChangeStateAction = () =>
            {
                // Selecting DHCP hides the static address fields, and selecting Static shows them;
                // the stored values stay in the items.
                var isDhcp = IpUtils.IsDhcp((IpType)_networkParameterIP.SelectedItem);
                _networkParameterAddress.IsVisible = !isDhcp;
                _networkParameterMask.IsVisible = !isDhcp;
                _networkParameterGate.IsVisible = !isDhcp;

                if (_context.CurrentContext.Properties.Support.DNS)
                {
                    _networkParameterDns1.IsVisible = !isDhcp;
                    _networkParameterDns2.IsVisible = !isDhcp;
                }
            };

            // Toggling the backup checkbox shows or hides the backup address, port and retry
            // items, and marks the channel's backup server active or inactive.
            _backupServerGroup.ChangeStateAction = () =>
            {
                var isVisible = _backupServerGroup.Checked;
                _channel.BackupServer.IsActive = isVisible;
                _backupServerAddress.IsVisible = isVisible;
                _backupServerPortNumber.IsVisible = isVisible;

                _connectionBackupServerGroup.IsVisible = isVisible;
                _backupIntervalBetweenSubsequentConnectionAttempts.IsVisible = isVisible;
                _backupNumberOfConnectionAttempts.IsVisible = isVisible;
                _backupDisconnectAfter.IsVisible = isVisible;

                if (isVisible)
                {
                    // On enabling the backup server, the checkbox follows the current disconnect
                    // time: for example a 60 s disconnect checks it and a zero value clears it.
                    _primaryAlwaysTryToConnectToPrimaryServer.Checked = _backupDisconnectAfter.SelectedValueObservable.Value != 0;
                }
            };

            // Any change of the backup disconnect time checks "always try primary first" only if a
            // disconnect time is set. Initialize applies the loaded option again after loading
            // the disconnect time.
            _backupDisconnectAfter.ChangeStateAction = () =>
            {
                _primaryAlwaysTryToConnectToPrimaryServer.Checked = _backupDisconnectAfter.SelectedValueObservable.Value != 0;
            };

            // These four actions copy each edit straight into the channel without validation; only
            // UpdateContext checks FieldValidates before writing to the memory map.
            _primaryServerAddress.ChangeStateAction = () =>
            {
                _channel.PrimaryServer.Address = _primaryServerAddress.Value;
            };

            _primaryServerPortNumber.ChangeStateAction = () =>
            {
                _channel.PrimaryServer.Port = _primaryServerPortNumber.Value;
            };

            _backupServerAddress.ChangeStateAction = () =>
            {
                _channel.BackupServer.Address = _backupServerAddress.Value;
            };

            _backupServerPortNumber.ChangeStateAction = () =>
            {
                _channel.BackupServer.Port = _backupServerPortNumber.Value;
            };
        }

        /// <summary>
        /// Reads from `_context.CurrentContext.Config` rather than from the message, so the message
        /// only acts as a trigger.
        /// </summary>
        private void Initialize(NewConfigurationMessage message)
        {
            var config = _context.CurrentContext.Config;
            var options = _memoryMapService.GetParam<TransmitterGlobalOptions>(config);

            _primaryServerAddress.Value = _memoryMapService.GetParam<TransmitterEthernetPrimaryServerAddress>(config).Value;
            // A stored port that parses as a long is normalised, so "0080" loads as "80". Text
            // that does not parse loads as an empty field.
            _primaryServerPortNumber.Value = long.TryParse(_memoryMapService.GetParam<TransmitterEthernetPrimaryServerPortNumber>(config).Value, out var temp)
                ? temp.ToString()
                : string.Empty;

            // The trimmed backup address also decides the checkbox below: any non-empty address
            // enables the backup server.
            var port = _memoryMapService.GetParam<TransmitterEthernetBackupServerAddress>(config).Value.Trim();
            _backupServerAddress.Value = port;
            _backupServerPortNumber.Value = long.TryParse(_memoryMapService.GetParam<TransmitterEthernetBackupServerPortNumber>(config).Value, out var temp2)
                ? temp2.ToString()
                : string.Empty;

            _backupServerGroup.Checked = !string.IsNullOrEmpty(port);

            var ip = _memoryMapService.GetParam<TransmitterEthernetNetworkParametersAddress>(config).Value;
            _networkParameterAddress.Value = ip;
            _networkParameterMask.Value = _memoryMapService.GetParam<TransmitterEthernetNetworkParametersMask>(config).Value;
            _networkParameterGate.Value = _memoryMapService.GetParam<TransmitterEthernetNetworkParametersGate>(config).Value;

            if (_context.CurrentContext.Properties.Support.DNS)
            {
                _networkParameterDns1.Value = _memoryMapService.GetParam<TransmitterEthernetNetworkParametersDns1>(config).Value;
                _networkParameterDns2.Value = _memoryMapService.GetParam<TransmitterEthernetNetworkParametersDns2>(config).Value;
            }

            // The IP type is derived from the stored address after all network fields are loaded,
            // so switching to Static shows the loaded values.
            _networkParameterIP.SelectedItem = IpUtils.GetIpType(ip);

            // Extended support lowers the custom minimums to 10 and prepends sub-second presets:
            // MS_100 for the test period, and MS_100..MS_600 ahead of both interval lists.
            if (_context.CurrentContext.Properties.Support.ExtendedEthernetValues)
            {
                (_testEventsPeriod.CustomValueSelector as NumericListItemModel).Min = 10;
                _testEventsPeriod.ComboBoxItems.Insert(0, TimeElement.MS_100);

                var testEventsIntervalElements = new List<TimeElement>
                {
                    TimeElement.MS_100, TimeElement.MS_200, TimeElement.MS_300, TimeElement.MS_400, TimeElement.MS_500, TimeElement.MS_600
                };

                (_primaryIntervalBetweenSubsequentConnectionAttempts.CustomValueSelector as NumericListItemModel).Min = 10;
                _primaryIntervalBetweenSubsequentConnectionAttempts.ComboBoxItems = testEventsIntervalElements.Cast<object>().Concat(_primaryIntervalBetweenSubsequentConnectionAttempts.ComboBoxItems).ToList();

                (_backupIntervalBetweenSubsequentConnectionAttempts.CustomValueSelector as NumericListItemModel).Min = 10;
                _backupIntervalBetweenSubsequentConnectionAttempts.ComboBoxItems = testEventsIntervalElements.Cast<object>().Concat(_backupIntervalBetweenSubsequentConnectionAttempts.ComboBoxItems).ToList();
            }

            // Times are stored in ten-millisecond units and converted to seconds here;
            // UpdateContext converts them back with SecondsToTenMiliseconds.
            var testEventsPeriod = _memoryMapService.GetParam<TransmitterEthernetTestPeriod>(config).Value.TenMilisecondsToSeconds();
            _testEventsPeriod.LoadValueFrom(testEventsPeriod, false);

            var intervalBetweenConnections = _memoryMapService.GetParam<TransmitterEthernetPrimaryServerInterval>(config).Value.TenMilisecondsToSeconds();
            _primaryIntervalBetweenSubsequentConnectionAttempts.LoadValueFrom(intervalBetweenConnections);

            _primaryNumberOfConnectionAttempts.Value = _memoryMapService.GetParam<TransmitterEthernetPrimaryServerNumberOfConnectionAttempts>(config).Value;

            var backupIntervalBetweenConnections = _memoryMapService.GetParam<TransmitterEthernetBackupServerInterval>(config).Value.TenMilisecondsToSeconds();
            // A stored zero interval selects the first preset of the list, which is MS_100 when
            // extended values were prepended.
            if (backupIntervalBetweenConnections == 0)
            {
                _backupIntervalBetweenSubsequentConnectionAttempts.SelectedItem = _backupIntervalBetweenSubsequentConnectionAttempts.ComboBoxItems.First() ?? TimeElement.MS_700;
            }
            else
            {
                _backupIntervalBetweenSubsequentConnectionAttempts.LoadValueFrom(backupIntervalBetweenConnections);
            }

            var backupNumberOfConnectionAttemps = _memoryMapService.GetParam<TransmitterEthernetBackupServerNumberOfConnectionAttempts>(config).Value;
            // A stored zero is replaced by the parameter's default, so the slider never starts
            // below its minimum of 1.
            _backupNumberOfConnectionAttempts.Value = backupNumberOfConnectionAttemps == 0
                ? (uint)TransmitterEthernetBackupServerNumberOfConnectionAttempts.Default
                : backupNumberOfConnectionAttemps;

            var backupDisconnectAfter = _memoryMapService.GetParam<TransmitterEthernetBackupServerDisconnectAfterTime>(config).Value.TenMilisecondsToSeconds();
            // A zero disconnect time is shown as INACTIVE instead of being looked up among the
            // presets.
            if (backupDisconnectAfter == 0)
            {
                _backupDisconnectAfter.SelectedItem = TimeElement.INACTIVE;
            }
            else
            {
                _backupDisconnectAfter.LoadValueFrom(backupDisconnectAfter, false);
            }

            // Stays after the disconnect time is loaded, because that load can run the disconnect
            // change action, which overwrites this checkbox.
            _primaryAlwaysTryToConnectToPrimaryServer.Checked = options.IsConnectPrimaryServerFirstEth;

            // The Ethernet watchdog settings are read once, then spread by WatchdogAssistant over
            // the checkbox, the reaction time and the reset option.
            var paramWatchdog = _memoryMapService.GetParam<TransmitterWatchdogSettingsParam>(config, WatchdogType.Ethernet);
            WatchdogAssistant.SetWatchdogControls<TransmitterWatchdogTimeoutParam, TransmitterWatchdogOptionsParam>(
                _isWatchdog, _ethernetReactAfterInactivityTime, _resetDevice, paramWatchdog);
        }

        /// <summary>
        /// With `validates` true, fields that fail validation leave their memory map entry and
        /// channel value unchanged. With false, every field is written as it stands.
        /// </summary>
        public void UpdateContext(IDevice device, bool validates = true)
        {
            if (!IsShown)
            {
                return;
            }
            // The channel is resolved again so the values below reach the observable device's
            // current Ethernet channel, not an earlier instance.
            _channel = (EthernetChannel)_context.ObservableDevice.MonitoringChannels.SingleOrDefault(e => e.Type == ChannelType);

            var config = device.Config;
            // The global options are read first, changed in memory below, and written back near
            // the end together with the watchdog parameters.
            var options = _memoryMapService.GetParam<TransmitterGlobalOptions>(config);

            if (!validates || _primaryServerAddress.FieldValidates())
            {
                _memoryMapService.SetParam<TransmitterEthernetPrimaryServerAddress>(config, _primaryServerAddress.Value);
                _channel.PrimaryServer.Address = _primaryServerAddress.Value;
            }

            if (!validates || _primaryServerPortNumber.FieldValidates())
            {
                // An empty port is stored as an empty string; otherwise long.Parse normalises it,
                // so "080" is written as "80".
                _memoryMapService.SetParam<TransmitterEthernetPrimaryServerPortNumber>(config, string.IsNullOrEmpty(_primaryServerPortNumber.Value) ? "" : long.Parse(_primaryServerPortNumber.Value).ToString());
                _channel.PrimaryServer.Port = _primaryServerPortNumber.Value;
            }

            // The active flag follows the checkbox even when the backup address or port fails
            // validation.
            _channel.BackupServer.IsActive = _backupServerGroup.Checked;
            if (!validates || _backupServerAddress.FieldValidates())
            {
                _memoryMapService.SetParam<TransmitterEthernetBackupServerAddress>(config, _backupServerAddress.Value);
                _channel.BackupServer.Address = _backupServerAddress.Value;
            }

            if (!validates || _backupServerPortNumber.FieldValidates())
            {
                _memoryMapService.SetParam<TransmitterEthernetBackupServerPortNumber>(config, string.IsNullOrEmpty(_backupServerPortNumber.Value) ? "" : long.Parse(_backupServerPortNumber.Value).ToString());
                _channel.BackupServer.Port = _backupServerPortNumber.Value;
            }

            // Under DHCP, the address, mask, gateway and DNS entries are all written as empty
            // strings; only the address is subject to validation.
            var isDhcp = IpUtils.IsDhcp((IpType)_networkParameterIP.SelectedItem);
            if (!validates || _networkParameterAddress.FieldValidates())
            {
                _memoryMapService.SetParam<TransmitterEthernetNetworkParametersAddress>(config, isDhcp ? "" : _networkParameterAddress.Value);
            }

            _memoryMapService.SetParam<TransmitterEthernetNetworkParametersMask>(config, isDhcp ? "" : _networkParameterMask.Value);
            _memoryMapService.SetParam<TransmitterEthernetNetworkParametersGate>(config, isDhcp ? "" : _networkParameterGate.Value);

            if (_context.CurrentContext.Properties.Support.DNS)
            {
                _memoryMapService.SetParam<TransmitterEthernetNetworkParametersDns1>(config, isDhcp ? "" : _networkParameterDns1.Value);
                _memoryMapService.SetParam<TransmitterEthernetNetworkParametersDns2>(config, isDhcp ? "" : _networkParameterDns2.Value);
            }

            // Each time item is read in seconds, converted to ten-millisecond units and cast to
            // uint. An INACTIVE disconnect time thus goes back as whatever value INACTIVE carries.
            var testEventsPeriod = _testEventsPeriod.SelectedValueInCustomValueType.Value;
            _memoryMapService.SetParam<TransmitterEthernetTestPeriod>(config, ((uint)testEventsPeriod.SecondsToTenMiliseconds()));

            var intervalBetweenConnections = _primaryIntervalBetweenSubsequentConnectionAttempts.SelectedValueInCustomValueType.Value;
            _memoryMapService.SetParam<TransmitterEthernetPrimaryServerInterval>(config, ((uint)intervalBetweenConnections.SecondsToTenMiliseconds()));

            _memoryMapService.SetParam<TransmitterEthernetPrimaryServerNumberOfConnectionAttempts>(config, (uint)_primaryNumberOfConnectionAttempts.Value);
            options.IsConnectPrimaryServerFirstEth = _primaryAlwaysTryToConnectToPrimaryServer.Checked;

            var backupIntervalBetweenConnections = _backupIntervalBetweenSubsequentConnectionAttempts.SelectedValueInCustomValueType.Value;
            _memoryMapService.SetParam<TransmitterEthernetBackupServerInterval>(config, ((uint)backupIntervalBetweenConnections.SecondsToTenMiliseconds()));

            _memoryMapService.SetParam<TransmitterEthernetBackupServerNumberOfConnectionAttempts>(config, (uint)_backupNumberOfConnectionAttempts.Value);

            var backupDisconnectAfter = _backupDisconnectAfter.SelectedValueInCustomValueType.Value;
            _memoryMapService.SetParam<TransmitterEthernetBackupServerDisconnectAfterTime>(config, ((uint)backupDisconnectAfter.SecondsToTenMiliseconds()));

            // WatchdogAssistant rebuilds the Ethernet watchdog settings from the three controls
            // that Initialize filled.
            var paramWatchdog = WatchdogAssistant.GetWatchdogParams<TransmitterWatchdogSettingsParam, TransmitterWatchdogTimeoutParam, TransmitterWatchdogOptionsParam>(
                WatchdogType.Ethernet, _isWatchdog, _ethernetReactAfterInactivityTime, _resetDevice);

            _memoryMapService.SetParam(config, paramWatchdog);

            _memoryMapService.SetParam(config, options);

            _logger.Info($"{this} updated context");
        }

        /// <summary>
        /// Acts only when the message's channel list exists and contains Ethernet.
        /// </summary>
        private void ClearChannelFromMap(ClearChannelFromMapMessage message)
        {
            if (message.ChannelsToClear?.Contains(ChannelType) == true)
            {
                ClearChannelFromMap(message.Device);
            }
        }

        /// <summary>
        /// Sets the priority to zero and empties both servers' addresses and ports; network
        /// parameters, timing and watchdog settings are left as they are.
        /// </summary>
        private void ClearChannelFromMap(IDevice device)
        {
            _memoryMapService.SetParam<TransmitterEthernetPriority>(device.Config, 0);
            _memoryMapService.SetParam<TransmitterEthernetPrimaryServerAddress>(device.Config, string.Empty);
            _memoryMapService.SetParam<TransmitterEthernetPrimaryServerPortNumber>(device.Config, string.Empty);
            _memoryMapService.SetParam<TransmitterEthernetBackupServerAddress>(device.Config, string.Empty);
            _memoryMapService.SetParam<TransmitterEthernetBackupServerPortNumber>(device.Config, string.Empty);
        }

        #endregion
    }
}
