/*
 * Keeps a device's Wi-Fi channel settings in step with an editable tree of list items. The
 * constructor builds the items, nests them under four top-level groups, wires change actions that
 * show or hide dependent items, and subscribes to four messenger messages. A
 * NewConfigurationMessage makes Initialize load every item from the current context's config.
 * UpdateContext writes the items back into a given device's config and into the observable
 * device's Wi-Fi channel. Validate, Search and UpdateContext do nothing unless IsShown is true.
 * ClearChannelFromMap blanks the channel's server entries when a message names the Wi-Fi channel.
 * The _channel field is shared by the change actions and the load and save paths, and it is
 * replaced in ViewAppearing and UpdateContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Domain.ConnectionChannel.ConnectionChannelTypes;
using Application.Core.Domain.Device;
using Application.Core.Domain.Monitoring;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.DataContext;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Domain.MemoryMap.Params.ParamTypes.CustomParams;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR.CustomParams;
using Application.Core.Factories;
using Application.Core.Models;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Messages.ConfigurationMessages;
using VALNOTEC.Config.Two.Core.Utils;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class WifiViewModel : BaseViewModel, IConnectionChannel, IContextUpdater
    {
        /// <summary>
        /// The four top-level groups bound by the view. Each is created in the constructor and gets
        /// its child list in InitializeGroups.
        /// </summary>
        private GroupListItemModel _networkParametersGroup;
        private GroupListItemModel _serversGroup;
        private GroupListItemModel _connectionGroup;
        private GroupListItemModel _communicationStabilityGroup;

        /// <summary>
        /// Item fields are readonly and are built once in the constructor. Initialize sets their
        /// values; it does not replace them.
        /// </summary>
        private readonly HeaderListItemModel _primaryServerGroup;
        private readonly TextListItemModel _primaryServerAddress;
        private readonly TextNumericPortListItemModel _primaryServerPortNumber;

        /// <summary>
        /// The checkbox header is also the container of the backup address and port. Its Checked
        /// state drives the visibility of every backup-related item and BackupServer.IsActive on
        /// the channel.
        /// </summary>
        private readonly CheckableListItemModel _backupServerGroup;
        private readonly TextListItemModel _backupServerAddress;
        private readonly TextNumericPortListItemModel _backupServerPortNumber;

        /// <summary>
        /// When checked, the WPS option hides the network name and password items; see AddActions.
        /// </summary>
        private readonly CheckableListItemModel _networkParameterUseWps;
        private readonly PasswordTextListItemModel _networkParameterWifiPassword;
        private readonly TextListItemModel _networkParameterWiFiNetworkName;
        /// <summary>
        /// The IP combo box holds the five static-address items as children, which stay hidden
        /// while DHCP is selected.
        /// </summary>
        private readonly ComboBoxListItemModel _networkParameterIP;
        private readonly TextNumericListItemModel _networkParameterAddress;
        private readonly TextListItemModel _networkParameterMask;
        private readonly TextListItemModel _networkParameterGate;
        private readonly TextListItemModel _networkParameterDns1;
        private readonly TextListItemModel _networkParameterDns2;

        private readonly ComboBoxTimeItemModel _testEventsPeriod;

        private readonly HeaderListItemModel _connectionPrimaryServerGroup;
        private readonly ComboBoxTimeItemModel _primaryIntervalBetweenSubsequentConnectionAttempts;
        private readonly SliderListItemModel _primaryNumberOfConnectionAttempts;
        private readonly CheckableListItemModel _primaryAlwaysTryToConnectToPrimaryServer;

        private readonly HeaderListItemModel _connectionBackupServerGroup;
        private readonly ComboBoxTimeItemModel _backupIntervalBetweenSubsequentConnectionAttempts;
        private readonly SliderListItemModel _backupNumberOfConnectionAttempts;
        private readonly ComboBoxTimeItemModel _backupDisconnectAfter;

        /// <summary>
        /// The watchdog checkbox holds the reset-after-time and reset-device items as children;
        /// both are loaded and saved through watchdog helpers.
        /// </summary>
        private readonly CheckableListItemModel _isWatchdog;
        private readonly ComboBoxTimeItemModel _resetAfterTime;
        private readonly CheckableListItemModel _resetDevice;

        private readonly IMemoryMapService _memoryMapService;
        private readonly IDataContext _context;
        /// <summary>
        /// Not readonly: the constructor sets a placeholder, and ViewAppearing and UpdateContext
        /// replace it with the observable device's Wi-Fi channel. The change actions write through
        /// whichever instance is current.
        /// </summary>
        private WifiChannel _channel;

        public GroupListItemModel NetworkParametersGroup { get => _networkParametersGroup; set => SetProperty(ref _networkParametersGroup, value); }
        public GroupListItemModel ServersGroup { get => _serversGroup; set => SetProperty(ref _serversGroup, value); }
        public GroupListItemModel ConnectionGroup { get => _connectionGroup; set => SetProperty(ref _connectionGroup, value); }
        public GroupListItemModel CommunicationStabilityGroup { get => _communicationStabilityGroup; set => SetProperty(ref _communicationStabilityGroup, value); }
        /// <summary>
        /// Gates Search, Validate and UpdateContext, so a page that is not shown neither reports
        /// search hits or validation errors nor overwrites the config.
        /// </summary>
        public bool IsShown { get; set; }
        /// <summary>
        /// Fixed to Wifi; ClearChannelFromMap compares the message's channel list against this
        /// value.
        /// </summary>
        public ChannelType ChannelType { get => ChannelType.Wifi; }

        /// <summary>
        /// The order of steps matters. Every item must exist before InitializeGroups and AddActions
        /// reference it, and the subscriptions come last so that no message handler runs on a
        /// half-built object.
        /// </summary>
        public WifiViewModel(IMemoryMapService memoryMapService, IDataContext context)
        {
            NetworkParametersGroup = new GroupListItemModel
            {
                Text = Resource.NetworkParameters
            };

            ServersGroup = new GroupListItemModel
            {
                Text = Resource.Servers
            };

            ConnectionGroup = new GroupListItemModel
            {
                Text = Resource.Connection
            };

            CommunicationStabilityGroup = new GroupListItemModel
            {
                Text = Resource.CommunicationStability
            };

            _primaryServerGroup = new HeaderListItemModel
            {
                Text = Resource.PrimaryServer
            };

            // The argument is the maximum input length: 31 characters for server addresses and the
            // network name, 63 for the password, 15 for the IPv4 fields and 5 for ports.
            _primaryServerAddress = new TextListItemModel(31)
            {
                Text = Resource.Address,
                ValueRegexAction = Functions.IsValidBasicText,
                Hint = Application.Core.Resources.Resource.ServerAddressHint
            };

            _backupServerGroup = new CheckableListItemModel
            {
                Text = Resource.BackupServer
            };

            // Backup-server items start hidden. The backup group's change action reveals them once
            // the checkbox is checked.
            _backupServerAddress = new TextListItemModel(31)
            {
                Text = Resource.Address,
                IsVisible = false,
                ValueRegexAction = Functions.IsValidBasicText,
                Hint = Application.Core.Resources.Resource.ServerAddressHint
            };

            _networkParameterUseWps = new CheckableListItemModel
            {
                Text = Resource.UseWps
            };
            
            _networkParameterWiFiNetworkName = new TextListItemModel(31)
            {
                Text = Resource.NetworkName,
                IsVisible = true,
                Hint = Application.Core.Resources.Resource.NetworkNameHint
            };

            _networkParameterIP = new ComboBoxListItemModel
            {
                Text = Resource.Ip,
                ComboBoxItems = new List<object> { IpType.DHCP, IpType.Static }
            };

            // The static address field accepts a dotted IPv4 address, at most 15 characters.
            _networkParameterAddress = new TextNumericListItemModel(15)
            {
                Text = Resource.AddressIP,
                IsVisible = false,
                ValueRegexAction = IsValidStaticAddress,
                Hint = Application.Core.Resources.Resource.AddressIPHint
            };

            _networkParameterMask = new TextListItemModel(15)
            {
                Text = Resource.Mask,
                IsVisible = false,
                Hint = Application.Core.Resources.Resource.MaskHint
            };
            
            _networkParameterGate = new TextListItemModel(15)
            {
                Text = Resource.Gate,
                IsVisible = false,
                Hint = Application.Core.Resources.Resource.GateHint
            };
            
            _networkParameterDns1 = new TextListItemModel(15)
            {
                Text = Resource.DNS1,
                IsVisible = false,
                Hint = Application.Core.Resources.Resource.DNS1Hint
            };
            
            _networkParameterDns2 = new TextListItemModel(15)
            {
                Text = Resource.DNS2,
                IsVisible = false,
                Hint = Application.Core.Resources.Resource.DNS2Hint
            };

            // The custom selector accepts 20 to 259200 seconds, which is up to three days, for
            // values not in the predefined list.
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
                CustomValueType = TimeValue.TimeType.SEC
            };

            _connectionPrimaryServerGroup = new HeaderListItemModel
            {
                Text = Resource.PrimaryServer
            };

            // The custom interval range is 70 to 1275 seconds. The backup interval item uses the
            // same list and range.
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
                CustomValueType = TimeValue.TimeType.SEC
            };

            // The slider allows 1 to 100 attempts. It stays visible here, but the backup group's
            // change action shows or hides it together with the backup items.
            _primaryNumberOfConnectionAttempts = new SliderListItemModel()
            {
                Text = Resource.NumberOfConnectionAttemptsBeforeSwitchingToBackupServer,
                Min = 1,
                Max = 100,
            };

            _primaryAlwaysTryToConnectToPrimaryServer = new CheckableListItemModel
            {
                Text = Resource.AlwaysTryToConnectToPrimaryServerAtFirst
            };
            
            _connectionBackupServerGroup = new HeaderListItemModel
            {
                Text = Resource.BackupServer,
                IsVisible = false
            };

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
                CustomValueType = TimeValue.TimeType.SEC
            };

            _backupNumberOfConnectionAttempts = new SliderListItemModel()
            {
                Text = Resource.NumberOfConnectionAttemptsBeforeSwitchingToPrimaryServer,
                Min = 1,
                Max = 100,
                IsVisible = false
            };

            // Disconnect-after accepts 15 to 86400 seconds, up to one day. A stored zero is shown
            // as the inactive element instead; see Initialize.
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
                CustomValueType = TimeValue.TimeType.SEC
            };

            _isWatchdog = new CheckableListItemModel
            {
                Text = Resource.MonitorEventState__StateGeneral__WIFI_WATCHDOG
            };

            // There is no custom selector here, so only the watchdog list entries can be picked.
            // Values are handled in minutes, not seconds.
            _resetAfterTime = new ComboBoxTimeItemModel
            {
                Text = Resource.AfterTime,
                ComboBoxItems = TimeElementFactory.WatchdogElements.Cast<object>().ToList(),
                CustomValueType = TimeValue.TimeType.MIN
            };

            _resetDevice = new CheckableListItemModel
            {
                Text = Resource.DeviceReset
            };

            _memoryMapService = memoryMapService;
            _context = context;

            Title = Resource.Wifi;

            // These three items need the messenger from the base class, so they are built after
            // the base constructor has run.
            _networkParameterWifiPassword = new PasswordTextListItemModel(63, _messenger)
            {
                Text = Resource.Password,
                IsVisible = true,
                CanPeek = true,
                IsNumericOnly = false,
                Hint = Application.Core.Resources.Resource.EnterPassword
            };

            _primaryServerPortNumber = new TextNumericPortListItemModel(5, _messenger)
            {
                Text = Resource.Port,
                ValueRegexAction = Functions.IsValidPort,
                Hint = Application.Core.Resources.Resource.PortNumberHint
            };

            _backupServerPortNumber = new TextNumericPortListItemModel(5, _messenger)
            {
                Text = Resource.Port,
                ValueRegexAction = Functions.IsValidPort,
                Hint = Application.Core.Resources.Resource.PortNumberHint,
                IsVisible = false
            };

            // A fresh channel gives the change actions a target before ViewAppearing or
            // UpdateContext attaches the device's real channel.
            _channel = new WifiChannel();

            InitializeGroups();

            AddActions();

            // Strong references keep the handlers alive as long as the messenger holds them. The
            // tokens are kept in _subscriptionTokens.
            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize, MvvmCross.Plugin.Messenger.MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<ValidateMessage>(Validate, MvvmCross.Plugin.Messenger.MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search, MvvmCross.Plugin.Messenger.MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<ClearChannelFromMapMessage>(ClearChannelFromMap, MvvmCross.Plugin.Messenger.MvxReference.Strong));
        }

        /// <summary>
        /// Builds one result group headed by the page title and searches all four top-level groups
        /// for the text. The group is added to the message even when it has no hits.
        /// </summary>
        private void Search(SearchMessage message)
        {
            if (IsShown)
            {
                SearchedElementsGroup searchresult = new SearchedElementsGroup { Header = Title };

                SearchAssistant.AddGroup(this, NetworkParametersGroup, searchresult, message.SearchText);
                SearchAssistant.AddGroup(this, ServersGroup, searchresult, message.SearchText);
                SearchAssistant.AddGroup(this, ConnectionGroup, searchresult, message.SearchText);
                SearchAssistant.AddGroup(this, CommunicationStabilityGroup, searchresult, message.SearchText);
                message.SearchElementsGroups.Add(searchresult);
            }
        }

        private static bool IsValidStaticAddress(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return true;
            }

            string[] parts = value.Split('.');
            return parts.Length == 4 && parts.All(p => p.Length > 0 && p.Length <= 3 && p.All(char.IsDigit) && int.Parse(p) <= 255);
        }

        /// <summary>
        /// Reattaches _channel to the observable device's Wi-Fi channel each time the page appears.
        /// SingleOrDefault expects at most one channel of that type.
        /// </summary>
        public override void ViewAppearing()
        {
            _channel = (WifiChannel)_context.ObservableDevice.MonitoringChannels.SingleOrDefault(e => e.Type == ChannelType.Wifi);
        }

        /// <summary>
        /// Only five fields are checked: the primary and backup server addresses and ports, and the
        /// static IP address. The label shows the page and section where the error is, for example
        /// "Wifi -&gt; Primary server".
        /// </summary>
        private void Validate(ValidateMessage message)
        {
            if (IsShown)
            {
                ValidatorAssistant.AddIfWrong(message, _primaryServerAddress, $"{Resource.Wifi} -> {Resource.PrimaryServer}", this);
                ValidatorAssistant.AddIfWrong(message, _primaryServerPortNumber, $"{Resource.Wifi} -> {Resource.PrimaryServer}", this);
                ValidatorAssistant.AddIfWrong(message, _backupServerAddress, $"{Resource.Wifi} -> {Resource.BackupServer}", this);
                ValidatorAssistant.AddIfWrong(message, _backupServerPortNumber, $"{Resource.Wifi} -> {Resource.BackupServer}", this);
                ValidatorAssistant.AddIfWrong(message, _networkParameterAddress, $"{Resource.Wifi} -> {Resource.NetworkParameters}", this);
            }
        }

        /// <summary>
        /// Builds the item tree. Nested items, such as the server headers, the IP combo's static
        /// fields and the watchdog children, must get their lists before or alongside the top-level
        /// groups that contain them.
        /// </summary>
        private void InitializeGroups()
        {
            _primaryServerGroup.Items = new List<ListItemModel>
            {
                _primaryServerAddress,
                _primaryServerPortNumber
            };

            _backupServerGroup.Items = new List<ListItemModel>
            {
                _backupServerAddress,
                _backupServerPortNumber
            };

            _networkParameterIP.Items = new List<ListItemModel>
            {
                _networkParameterAddress,
                _networkParameterMask,
                _networkParameterGate,
                _networkParameterDns1,
                _networkParameterDns2
            };

            _connectionPrimaryServerGroup.Items = new List<ListItemModel>
            {
                _primaryIntervalBetweenSubsequentConnectionAttempts,
                _primaryNumberOfConnectionAttempts,
                _primaryAlwaysTryToConnectToPrimaryServer
            };

            _connectionBackupServerGroup.Items = new List<ListItemModel>
            {
                _backupIntervalBetweenSubsequentConnectionAttempts,
                _backupNumberOfConnectionAttempts,
                _backupDisconnectAfter
            };

            NetworkParametersGroup.Items = new List<ListItemModel>
            {
                _networkParameterUseWps,
                _networkParameterWiFiNetworkName,
                _networkParameterWifiPassword,
                _networkParameterIP
            };

            ServersGroup.Items = new List<ListItemModel>
            {
                _primaryServerGroup,
                _backupServerGroup
            };

            ConnectionGroup.Items = new List<ListItemModel>
            {
                _testEventsPeriod,
                _connectionPrimaryServerGroup,
                _connectionBackupServerGroup
            };

            _isWatchdog.Items = new List<ListItemModel>
            {
                _resetAfterTime,
                _resetDevice
            };

            CommunicationStabilityGroup.Items = new List<ListItemModel>
            {
                _isWatchdog
            };
        }

        /// <summary>
        /// Change actions run when an item's state changes. Initialize also calls the backup
        /// group's action directly so that visibility and IsActive match the loaded config.
        /// </summary>
        private void AddActions()
        {
            // WPS and manual credentials exclude each other, so checking WPS hides the network
            // name and password.
            _networkParameterUseWps.ChangeStateAction = () =>
            {
                _networkParameterWiFiNetworkName.IsVisible = !_networkParameterUseWps.Checked;
                _networkParameterWifiPassword.IsVisible = !_networkParameterUseWps.Checked;
            };

            // The cast assumes SelectedItem is always an IpType, which holds because the combo box
            // lists only DHCP and Static. The static fields are hidden exactly when DHCP is
            // selected.
            _networkParameterIP.ChangeStateAction = () =>
            {
                bool visible = IpUtils.IsDhcp((IpType)_networkParameterIP.SelectedItem);

                _networkParameterAddress.IsVisible = !visible;
                _networkParameterMask.IsVisible = !visible;
                _networkParameterGate.IsVisible = !visible;
                _networkParameterDns1.IsVisible = !visible;
                _networkParameterDns2.IsVisible = !visible;
            };

            // Besides visibility, this sets BackupServer.IsActive on the current channel, so
            // toggling the checkbox takes effect on the channel before UpdateContext runs. The
            // primary attempt count and always-try-primary option are shown only with a backup
            // server, since both concern switching between servers.
            _backupServerGroup.ChangeStateAction = () =>
            {
                bool visible = _backupServerGroup.Checked;
                _channel.BackupServer.IsActive = visible;

                _primaryNumberOfConnectionAttempts.IsVisible = visible;
                _primaryAlwaysTryToConnectToPrimaryServer.IsVisible = visible;
                _backupServerAddress.IsVisible = visible;
                _backupServerPortNumber.IsVisible = visible;
                _connectionBackupServerGroup.IsVisible = visible;
                _backupIntervalBetweenSubsequentConnectionAttempts.IsVisible = visible;
                _backupNumberOfConnectionAttempts.IsVisible = visible;
                _backupDisconnectAfter.IsVisible = visible;
            };

            // Each server address or port edit is copied to the channel at once, so the channel
            // mirrors typing even when the value is not yet valid. UpdateContext writes it again
            // only when it validates.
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
        /// Loads from _context.CurrentContext.Config and ignores the message's contents. The backup
        /// group's action runs at the end so that visibility reflects the loaded values.
        /// </summary>
        private void Initialize(NewConfigurationMessage message)
        {
            Application.Core.Domain.MemoryMap.Config config = _context.CurrentContext.Config;
            TalrolorGlobalOptions globalOptions = _memoryMapService.GetParam<TalrolorGlobalOptions>(config);

            _networkParameterWiFiNetworkName.Value = _memoryMapService.GetParam<TalrolorNetworkParameterWifiName>(config).Value;
            _networkParameterWifiPassword.Value = _memoryMapService.GetParam<TalrolorNetworkParameterWifiPassword>(config).Value;
            _networkParameterUseWps.Checked = globalOptions.WiFiWpsEnable;

            _primaryServerAddress.Value = _memoryMapService.GetParam<TalrolorWiFiPrimaryServerAddress>(config).Value;
            // Stored ports are normalised through long parsing. For example, "08080" shows as
            // "8080", and a non-numeric or empty value shows as an empty field.
            _primaryServerPortNumber.Value = long.TryParse(_memoryMapService.GetParam<TalrolorWiFiPrimaryServerPortNumber>(config).Value, out long primaryPort) ? primaryPort.ToString() : string.Empty;

            // Trimming first means an address of only whitespace counts as empty, which leaves the
            // backup checkbox unchecked on the next line.
            string backupServerAddress = _memoryMapService.GetParam<TalrolorWiFiBackupServerAddress>(config).Value.Trim();
            _backupServerAddress.Value = backupServerAddress;
            _backupServerPortNumber.Value = long.TryParse(_memoryMapService.GetParam<TalrolorWiFiBackupServerPortNumber>(config).Value, out long backupPort) ? backupPort.ToString() : string.Empty;
            _backupServerGroup.Checked = !string.IsNullOrEmpty(backupServerAddress);

            string address = _memoryMapService.GetParam<TalrolorWiFiNetworkParametersAddress>(config).Value;
            _networkParameterAddress.Value = address;
            _networkParameterMask.Value = _memoryMapService.GetParam<TalrolorWiFiNetworkParametersMask>(config).Value;
            _networkParameterGate.Value = _memoryMapService.GetParam<TalrolorWiFiNetworkParametersGate>(config).Value;
            _networkParameterDns1.Value = _memoryMapService.GetParam<TalrolorWiFiNetworkParametersDns1>(config).Value;
            _networkParameterDns2.Value = _memoryMapService.GetParam<TalrolorWiFiNetworkParametersDns2>(config).Value;
            // The IP mode is derived from the stored static address, not from a separate flag.
            // UpdateContext stores an empty address for DHCP, so the two stay consistent.
            _networkParameterIP.SelectedItem = IpUtils.GetIpType(address);

            // Stored times are converted to seconds before loading, because the time items work in
            // seconds.
            double testEventsPeriodSec = _memoryMapService.GetParam<TalrolorWiFiTestPeriod>(config).Value.TenMilisecondsToSeconds();
            _testEventsPeriod.LoadValueFrom(testEventsPeriodSec, false);

            double primaryIntervalBetweenSubsequentConnectionAttemptsSec = _memoryMapService.GetParam<TalrolorWiFiPrimaryServerInterval>(config).Value.TenMilisecondsToSeconds();
            _primaryIntervalBetweenSubsequentConnectionAttempts.LoadValueFrom(primaryIntervalBetweenSubsequentConnectionAttemptsSec, false);
            _primaryNumberOfConnectionAttempts.Value = _memoryMapService.GetParam<TalrolorWiFiPrimaryServerNumberOfConnectionAttempts>(config).Value;
            // The stored flag is inverted: the checkbox means "always try primary first", and the
            // option records the opposite. UpdateContext inverts it back.
            _primaryAlwaysTryToConnectToPrimaryServer.Checked = !globalOptions.IsNotConnectPrimaryServerFirstWifi;

            double backupIntervalBetweenSubsequentConnectionAttemptsSec = _memoryMapService.GetParam<TalrolorWiFiBackupServerInterval>(config).Value.TenMilisecondsToSeconds();

            // A stored zero interval means inactive, so the inactive element is selected instead
            // of loading a 0-second value.
            if (backupIntervalBetweenSubsequentConnectionAttemptsSec == 0)
            {
                _backupIntervalBetweenSubsequentConnectionAttempts.SelectedItem = TimeElement.INACTIVE;
            }
            else
            {
                _backupIntervalBetweenSubsequentConnectionAttempts.LoadValueFrom(TimeValue.TimeType.SEC, backupIntervalBetweenSubsequentConnectionAttemptsSec, false);
            }

            uint backupServerNumberOfConnectionAttempts = _memoryMapService.GetParam<TalrolorWiFiBackupServerNumberOfConnectionAttempts>(config).Value;
            // A stored zero attempt count is replaced by the parameter's Default, so the slider
            // never starts below its minimum of 1.
            _backupNumberOfConnectionAttempts.Value = backupServerNumberOfConnectionAttempts == 0 ? TalrolorWiFiBackupServerNumberOfConnectionAttempts.Default : backupServerNumberOfConnectionAttempts;

            double backupServerDisconnectAfterTimeSec = _memoryMapService.GetParam<TalrolorWiFiBackupServerDisconnectAfterTime>(config).Value.TenMilisecondsToSeconds();

            if (backupServerDisconnectAfterTimeSec == 0)
            {
                _backupDisconnectAfter.SelectedItem = TimeElement.INACTIVE;
            }
            else
            {
                _backupDisconnectAfter.LoadValueFrom(backupServerDisconnectAfterTimeSec, false);
            }

            TalrolorWatchdogSettingsParam watchdog = _memoryMapService.GetParam<TalrolorWatchdogSettingsParam>(config, WatchdogType.Wifi);
            
            // Sets the watchdog checkbox, reset time and reset-device option from the Wi-Fi
            // watchdog settings.
            _isWatchdog.SetWatchdogControls<TalrolorWatchdogTimeoutParam, TalrolorWatchdogOptionsParam>(_resetAfterTime, _resetDevice, watchdog);

            _backupServerGroup.ChangeStateAction();
        }

        /// <summary>
        /// Writes the items into the given device's config. With validates true, each server field
        /// and the static address is saved only if it passes validation, so an invalid entry keeps
        /// the config's previous value. With validates false, every value is saved as entered.
        /// </summary>
        public void UpdateContext(IDevice device, bool validates = true)
        {
            if (!IsShown)
            {
                return;
            }

            // Reattaches _channel before writing, so the server values go to the observable
            // device's current Wi-Fi channel and not to a stale instance.
            _channel = (WifiChannel)_context.ObservableDevice.MonitoringChannels.SingleOrDefault(e => e.Type == ChannelType.Wifi);

            Application.Core.Domain.MemoryMap.Config config = device.Config;
            // The global options object is read once, changed below for WPS and the primary-first
            // flag, and written back with the last SetParam call.
            TalrolorGlobalOptions globalOptions = _memoryMapService.GetParam<TalrolorGlobalOptions>(config);

            if (!validates || ValidatorAssistant.FieldValidates(_primaryServerAddress))
            {
                _memoryMapService.SetParam<TalrolorWiFiPrimaryServerAddress>(config, _primaryServerAddress.Value);
                _channel.PrimaryServer.Address = _primaryServerAddress.Value;
            }
            if (!validates || ValidatorAssistant.FieldValidates(_primaryServerPortNumber))
            {
                // An empty port is stored as an empty string; any other value is normalised
                // through long parsing, so "0443" is stored as "443".
                _memoryMapService.SetParam<TalrolorWiFiPrimaryServerPortNumber>(config, string.IsNullOrEmpty(_primaryServerPortNumber.Value) ? "" : long.Parse(_primaryServerPortNumber.Value).ToString());
                _channel.PrimaryServer.Port = _primaryServerPortNumber.Value;
            }
            // IsActive follows the checkbox whether or not the backup address validates.
            _channel.BackupServer.IsActive = _backupServerGroup.Checked;
            if (!validates || ValidatorAssistant.FieldValidates(_backupServerAddress))
            {
                _memoryMapService.SetParam<TalrolorWiFiBackupServerAddress>(config, _backupServerAddress.Value);
                _channel.BackupServer.Address = _backupServerAddress.Value;
            }
            if (!validates || ValidatorAssistant.FieldValidates(_backupServerPortNumber))
            {
                _memoryMapService.SetParam<TalrolorWiFiBackupServerPortNumber>(config, string.IsNullOrEmpty(_backupServerPortNumber.Value) ? "" : long.Parse(_backupServerPortNumber.Value).ToString());
                _channel.BackupServer.Port = _backupServerPortNumber.Value;
            }

            // In DHCP mode all five network fields are stored as empty strings, whatever the
            // hidden items still hold. Initialize then reads an empty address back as DHCP.
            bool dhcp = IpUtils.IsDhcp((IpType)_networkParameterIP.SelectedItem);

            if (!validates || ValidatorAssistant.FieldValidates(_networkParameterAddress))
            {
                _memoryMapService.SetParam<TalrolorWiFiNetworkParametersAddress>(config, dhcp ? "" : _networkParameterAddress.Value);
            }
            _memoryMapService.SetParam<TalrolorWiFiNetworkParametersMask>(config, dhcp ? "" : _networkParameterMask.Value);
            _memoryMapService.SetParam<TalrolorWiFiNetworkParametersGate>(config, dhcp ? "" : _networkParameterGate.Value);
            _memoryMapService.SetParam<TalrolorWiFiNetworkParametersDns1>(config, dhcp ? "" : _networkParameterDns1.Value);
            _memoryMapService.SetParam<TalrolorWiFiNetworkParametersDns2>(config, dhcp ? "" : _networkParameterDns2.Value);

            globalOptions.WiFiWpsEnable = _networkParameterUseWps.Checked;

            _memoryMapService.SetParam<TalrolorNetworkParameterWifiName>(config, _networkParameterWiFiNetworkName.Value);
            _memoryMapService.SetParam<TalrolorNetworkParameterWifiPassword>(config, _networkParameterWifiPassword.Value);

            // Each time item's selected value in seconds is converted and cast to uint for
            // storage, since the memory map stores times in its own unit.
            double testEventsPeriodSec = _testEventsPeriod.SelectedValueInCustomValueType.Value;
            _memoryMapService.SetParam<TalrolorWiFiTestPeriod>(config, (uint)testEventsPeriodSec.SecondsToTenMiliseconds());

            double primaryIntervalBetweenSubsequentConnectionAttemptsSec = _primaryIntervalBetweenSubsequentConnectionAttempts.SelectedValueInCustomValueType.Value;
            _memoryMapService.SetParam<TalrolorWiFiPrimaryServerInterval>(config, (uint)primaryIntervalBetweenSubsequentConnectionAttemptsSec.SecondsToTenMiliseconds());
            _memoryMapService.SetParam<TalrolorWiFiPrimaryServerNumberOfConnectionAttempts>(config, (uint)_primaryNumberOfConnectionAttempts.Value);
            globalOptions.IsNotConnectPrimaryServerFirstWifi = !_primaryAlwaysTryToConnectToPrimaryServer.Checked;

            // Saved without a visibility check, so the backup interval, attempts and disconnect
            // time are written even when no backup server is set.
            double backupIntervalBetweenSubsequentConnectionAttemptsSec = _backupIntervalBetweenSubsequentConnectionAttempts.SelectedValueInCustomValueType.Value;
            _memoryMapService.SetParam<TalrolorWiFiBackupServerInterval>(config, (uint)backupIntervalBetweenSubsequentConnectionAttemptsSec.SecondsToTenMiliseconds());
            _memoryMapService.SetParam<TalrolorWiFiBackupServerNumberOfConnectionAttempts>(config, (uint)_backupNumberOfConnectionAttempts.Value);

            double backupServerDisconnectAfterTimeSec = _backupDisconnectAfter.SelectedValueInCustomValueType.Value;
            _memoryMapService.SetParam<TalrolorWiFiBackupServerDisconnectAfterTime>(config, (uint)backupServerDisconnectAfterTimeSec.SecondsToTenMiliseconds());


            // Builds the Wi-Fi watchdog settings from the checkbox, reset time and reset-device
            // items, and stores them as one parameter.
            var watchdog = WatchdogAssistant.GetWatchdogParams<TalrolorWatchdogSettingsParam, TalrolorWatchdogTimeoutParam, TalrolorWatchdogOptionsParam>(
            WatchdogType.Wifi, _isWatchdog, _resetAfterTime, _resetDevice);

            _memoryMapService.SetParam(config, watchdog);

            // Written last, after both flags on the shared options object have been set.
            _memoryMapService.SetParam(config, globalOptions);

            _logger.Info($"{this} updated context");
        }

        /// <summary>
        /// Acts only when the message lists this channel type. A null channel list gives null,
        /// which is not equal to true, so nothing is cleared.
        /// </summary>
        private void ClearChannelFromMap(ClearChannelFromMapMessage message)
        {
            if (message.ChannelsToClear?.Contains(ChannelType) == true)
            {
                ClearChannelFromMap(message.Device);
            }
        }

        /// <summary>
        /// Sets the Wi-Fi priority to zero and blanks both server addresses and ports in the
        /// device's config. Network parameters, timings and watchdog settings are left unchanged.
        /// </summary>
        private void ClearChannelFromMap(IDevice device)
        {
            _memoryMapService.SetParam<TalrolorWifiPriority>(device.Config, 0);
            _memoryMapService.SetParam<TalrolorWiFiPrimaryServerAddress>(device.Config, string.Empty);
            _memoryMapService.SetParam<TalrolorWiFiPrimaryServerPortNumber>(device.Config, string.Empty);
            _memoryMapService.SetParam<TalrolorWiFiBackupServerAddress>(device.Config, string.Empty);
            _memoryMapService.SetParam<TalrolorWiFiBackupServerPortNumber>(device.Config, string.Empty);
        }
    }
}
