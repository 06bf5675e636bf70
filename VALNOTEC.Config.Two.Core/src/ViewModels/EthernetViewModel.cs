/*
 * Edits the Ethernet settings of a device configuration: one tree of list item models feeds four
 * bound groups (network parameters, servers, connection, communication stability). Values are read
 * from the current config's memory map parameters when a NewConfigurationMessage arrives and
 * written back in UpdateContext. Server address and port edits are also mirrored into the Ethernet
 * monitoring channel held in _channel. Search and validation requests reach this class through
 * messenger subscriptions made in the constructor, and like UpdateContext they do nothing while
 * IsShown is false. Time parameters pass through TenMilisecondsToSeconds on load and
 * SecondsToTenMiliseconds on save, so the controls work in the seconds their selectors display.
 */
using Application.Core.DataContext;
using Application.Core.Domain.ConnectionChannel.ConnectionChannelTypes;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Domain.MemoryMap.Params.ParamTypes.CustomParams;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR.CustomParams;
using Application.Core.Domain.Monitoring;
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
using MvvmCross.Plugin.Messenger;
using System.Collections.Generic;
using System.Linq;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    /// <summary>
    /// Exposes ChannelType for IConnectionChannel and UpdateContext for IContextUpdater, on top of
    /// the shared view model base that supplies _messenger, _subscriptionTokens and _logger.
    /// </summary>
    public class EthernetViewModel : BaseViewModel, IConnectionChannel, IContextUpdater
    {
        /// <summary>
        /// The four public groups are the roots the view binds to; SetProperty raises change
        /// notification when one is replaced, while the nested items are fixed fields assembled
        /// once in InitializeGroups.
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
        /// Gates Search, Validate and UpdateContext: while false, each returns at once, so a hidden
        /// screen adds no search results or validation errors and writes nothing to the config.
        /// ClearChannelFromMap is not gated.
        /// </summary>
        public bool IsShown { get; set; } = false;
        public ChannelType ChannelType => ChannelType.Ethernet;

        private GroupListItemModel _networkParametersGroup = new GroupListItemModel
        {
            Text = Resource.NetworkParameters
        };

        private GroupListItemModel _serversGroup = new GroupListItemModel
        {
            Text = Resource.Servers
        };

        private GroupListItemModel _connectionGroup = new GroupListItemModel
        {
            Text = Resource.Connection
        };

        private GroupListItemModel _communicationStabilityGroup = new GroupListItemModel
        {
            Text = Resource.CommunicationStability
        };

        private readonly HeaderListItemModel _primaryServerGroup = new HeaderListItemModel
        {
            Text = Resource.PrimaryServer
        };

        /// <summary>
        /// The primary and backup address fields are built with the same constructor argument,
        /// validator and hint, so both follow the same input rules.
        /// </summary>
        private readonly TextListItemModel _primaryServerAddress = new TextListItemModel(31)
        {
            Text = Resource.Address,
            ValueRegexAction = Functions.IsValidBasicText,
            Hint = Resource.ServerAddressHint
        };

        /// <summary>
        /// The port fields are assigned in the constructor rather than here because they need
        /// _messenger, an instance member, which a field initializer cannot reference.
        /// </summary>
        private readonly TextNumericPortListItemModel _primaryServerPortNumber;

        private readonly CheckableListItemModel _backupServerGroup = new CheckableListItemModel
        {
            Text = Resource.BackupServer
        };

        private readonly TextListItemModel _backupServerAddress = new TextListItemModel(31)
        {
            Text = Resource.Address,
            IsVisible = false,
            ValueRegexAction = Functions.IsValidBasicText,
            Hint = Resource.ServerAddressHint
        };

        private readonly TextNumericPortListItemModel _backupServerPortNumber;

        /// <summary>
        /// Offers only IpType.DHCP and IpType.Static; the choice drives the visibility of the five
        /// static-address fields through the ChangeStateAction set in AddActions.
        /// </summary>
        private readonly ComboBoxListItemModel _networkParameterIP = new ComboBoxListItemModel
        {
            Text = Resource.Ip,
            ComboBoxItems = new List<object> { IpType.DHCP, IpType.Static }
        };

        /// <summary>
        /// The static-network fields start hidden until the IP combo shows them. Only this address
        /// field has a ValueRegexAction and is checked in Validate; mask, gate and both DNS fields
        /// carry no validator.
        /// </summary>
        private readonly TextListItemModel _networkParameterAddress = new TextListItemModel(15)
        {
            Text = Resource.AddressIP,
            IsVisible = false,
            ValueRegexAction = Functions.IsValidBasicText,
            Hint = Resource.AddressIPHint
        };

        private readonly TextListItemModel _networkParameterMask = new TextListItemModel(15)
        {
            Text = Resource.Mask,
            IsVisible = false,
            Hint = Resource.MaskHint
        };

        private readonly TextListItemModel _networkParameterGate = new TextListItemModel(15)
        {
            Text = Resource.Gate,
            IsVisible = false,
            Hint = Resource.GateHint
        };

        private readonly TextListItemModel _networkParameterDns1 = new TextListItemModel(15)
        {
            Text = Resource.DNS1,
            IsVisible = false,
            Hint = Resource.DNS1Hint
        };

        private readonly TextListItemModel _networkParameterDns2 = new TextListItemModel(15)
        {
            Text = Resource.DNS2,
            IsVisible = false,
            Hint = Resource.DNS2Hint
        };

        /// <summary>
        /// A custom test period is limited to 20 to 259,200 seconds, which is three days; preset
        /// choices come from TimeElementFactory.
        /// </summary>
        private readonly ComboBoxTimeItemModel _testEventsPeriod = new ComboBoxTimeItemModel
        {
            Text = Resource.TestEventsPeriod,
            ComboBoxItems = TimeElementFactory.TestEventsPeriodEthernetElements.Cast<object>().ToList(),
            CustomValueSelector = new NumericListItemModel
            {
                Text = Resource.TestEventsPeriod,
                Min = 20,
                Max = 259_200,
                Sufix = Resource.UnitSecondSufix
            },
            CustomValueType = TimeValue.TimeType.SEC
        };

        private readonly HeaderListItemModel _connectionPrimaryServerGroup = new HeaderListItemModel
        {
            Text = Resource.PrimaryServer
        };

        /// <summary>
        /// Custom retry intervals are limited to 70 to 1275 seconds; the backup server interval
        /// below uses the same presets and limits.
        /// </summary>
        private readonly ComboBoxTimeItemModel _primaryIntervalBetweenSubsequentConnectionAttempts = new ComboBoxTimeItemModel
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

        /// <summary>
        /// Visible at first, but its visibility follows the backup server checkbox once that
        /// checkbox's ChangeStateAction runs, which Initialize triggers.
        /// </summary>
        private readonly SliderListItemModel _primaryNumberOfConnectionAttempts = new SliderListItemModel
        {
            Text = Resource.NumberOfConnectionAttemptsBeforeSwitchingToBackupServer,
            Min = 1,
            Max = 100
        };

        private readonly CheckableListItemModel _primaryAlwaysTryToConnectToPrimaryServer = new CheckableListItemModel
        {
            Text = Resource.AlwaysTryToConnectToPrimaryServerAtFirst,
        };

        /// <summary>
        /// This header and the three backup connection controls start hidden and are shown together
        /// when the backup server checkbox is checked.
        /// </summary>
        private readonly HeaderListItemModel _connectionBackupServerGroup = new HeaderListItemModel
        {
            Text = Resource.BackupServer,
            IsVisible = false
        };

        private readonly ComboBoxTimeItemModel _backupIntervalBetweenSubsequentConnectionAttempts = new ComboBoxTimeItemModel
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
            IsVisible = false,
            CustomValueType = TimeValue.TimeType.SEC
        };

        private readonly SliderListItemModel _backupNumberOfConnectionAttempts = new SliderListItemModel
        {
            Text = Resource.NumberOfConnectionAttemptsBeforeSwitchingToPrimaryServer,
            Min = 1,
            Max = 100,
            IsVisible = false
        };

        /// <summary>
        /// Custom disconnect times run from 15 to 86,400 seconds; Initialize maps a stored zero to
        /// TimeElement.INACTIVE instead of loading it.
        /// </summary>
        private readonly ComboBoxTimeItemModel _backupDisconnectAfter = new ComboBoxTimeItemModel
        {
            Text = Resource.DisconnectAfter,
            ComboBoxItems = TimeElementFactory.BackupServerDisconnectTimeElements.Cast<object>().ToList(),
            CustomValueSelector = new NumericListItemModel
            {
                Text = Resource.DisconnectAfter,
                Min = 15,
                Max = 86_400,
                Sufix = Resource.UnitSecondSufix
            },
            IsVisible = false,
            CustomValueType = TimeValue.TimeType.SEC
        };

        /// <summary>
        /// Parent of the inactivity time and device reset controls; Initialize sets all three
        /// through WatchdogAssistant, and UpdateContext builds the watchdog parameters back from
        /// them.
        /// </summary>
        private readonly CheckableListItemModel _isWatchdog = new CheckableListItemModel
        {
            Text = Resource.MonitorEventState__StateGeneral__ETH_WATCHDOG
        };

        private readonly ComboBoxTimeItemModel _ethernetReactAfterInactivityTime = new ComboBoxTimeItemModel
        {
            Text = Resource.AfterTime,
            ComboBoxItems = TimeElementFactory.WatchdogElements.Cast<object>().ToList(),
            CustomValueType = TimeValue.TimeType.MIN
        };

        private readonly CheckableListItemModel _resetDevice = new CheckableListItemModel
        {
            Text = Resource.DeviceReset
        };

        /// <summary>
        /// Starts as a detached EthernetChannel so the ChangeStateActions have an object to write
        /// to, and is replaced in ViewAppearing and UpdateContext by the Ethernet entry of
        /// ObservableDevice.MonitoringChannels. SingleOrDefault yields null when no Ethernet
        /// channel exists and throws when there is more than one.
        /// </summary>
        private EthernetChannel _channel;

        private readonly IMemoryMapService _memoryMapService;
        private readonly IDataContext _context;

        /// <summary>
        /// Order matters here: the port fields must exist before InitializeGroups puts them into
        /// lists, otherwise the primary and backup lists would hold nulls. Subscriptions come last;
        /// their tokens are kept in _subscriptionTokens because the MvvmCross messenger drops a
        /// subscription once its token is collected.
        /// </summary>
        public EthernetViewModel(IMemoryMapService memoryMapService, IDataContext context)
        {
            _memoryMapService = memoryMapService;
            _context = context;
            Title = Resource.Ethernet;

            _primaryServerPortNumber = new TextNumericPortListItemModel(5, _messenger)
            {
                Text = Resource.Port,
                ValueRegexAction = Functions.IsValidPort,
                Hint = Resource.PortNumberHint
            };

            _backupServerPortNumber = new TextNumericPortListItemModel(5, _messenger)
            {
                Text = Resource.Port,
                IsVisible = false,
                ValueRegexAction = Functions.IsValidPort,
                Hint = Resource.PortNumberHint
            };

            _channel = new EthernetChannel();
            InitializeGroups();
            AddActions();

            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize));
            _subscriptionTokens.Add(_messenger.Subscribe<ValidateMessage>(Validate));
            _subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search));
            _subscriptionTokens.Add(_messenger.Subscribe<ClearChannelFromMapMessage>(ClearChannelFromMap));
        }

        /// <summary>
        /// Searches the four groups in a fixed order (servers, connection, stability, network
        /// parameters) and collects the hits under one result group titled with this screen's
        /// Title. The group is appended to the message however many matches AddGroup put into it.
        /// </summary>
        private void Search(SearchMessage message)
        {
            if (!IsShown) return;
            var searchedGroup = new SearchedElementsGroup() { Header = Title };

            SearchAssistant.AddGroup(this, _serversGroup, searchedGroup, message.SearchText);
            SearchAssistant.AddGroup(this, _connectionGroup, searchedGroup, message.SearchText);
            SearchAssistant.AddGroup(this, _communicationStabilityGroup, searchedGroup, message.SearchText);
            SearchAssistant.AddGroup(this, _networkParametersGroup, searchedGroup, message.SearchText);

            message.SearchElementsGroups.Add(searchedGroup);
        }

        /// <summary>
        /// Reloads only the channel reference and the address, mask and gate values each time the
        /// view appears, then picks the IP type from the stored address. DNS, server and timing
        /// fields keep whatever Initialize or the user last set.
        /// </summary>
        public override void ViewAppearing()
        {
            _channel = (EthernetChannel)_context.ObservableDevice.MonitoringChannels.SingleOrDefault(e => e.Type == ChannelType.Ethernet);

            var config = _context.CurrentContext.Config;
            var address = _memoryMapService.GetParam<TalrolorEthernetNetworkParametersAddress>(config).Value;

            _networkParameterAddress.Value = address;
            _networkParameterMask.Value = _memoryMapService.GetParam<TalrolorEthernetNetworkParametersMask>(config).Value;
            _networkParameterGate.Value = _memoryMapService.GetParam<TalrolorEthernetNetworkParametersGate>(config).Value;
            _networkParameterIP.SelectedItem = IpUtils.GetIpType(address);
        }

        /// <summary>
        /// Checks five fields: the two addresses, the two ports and the static IP address. Each
        /// failing field is reported with a readable path such as "Ethernet -&gt; Primary server"
        /// so the error can be traced to its section.
        /// </summary>
        private void Validate(ValidateMessage message)
        {
            if (!IsShown) return;

            message.AddIfWrong(_primaryServerAddress, Resource.Ethernet + " -> " + Resource.PrimaryServer, this);
            message.AddIfWrong(_primaryServerPortNumber, Resource.Ethernet + " -> " + Resource.PrimaryServer, this);
            message.AddIfWrong(_backupServerAddress, Resource.Ethernet + " -> " + Resource.BackupServer, this);
            message.AddIfWrong(_backupServerPortNumber, Resource.Ethernet + " -> " + Resource.BackupServer, this);
            message.AddIfWrong(_networkParameterAddress, Resource.Ethernet + " -> " + Resource.NetworkParameters, this);
        }


        /// <summary>
        /// Builds only the structure, with no values: addresses and ports sit under their server
        /// items, the static fields under the IP combo, connection settings under per-server
        /// headers, and the watchdog options under its checkbox.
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
                _ethernetReactAfterInactivityTime,
                _resetDevice
            };

            CommunicationStabilityGroup.Items = new List<ListItemModel>
            {
                _isWatchdog
            };
        }

        /// <summary>
        /// Wires the callbacks that run when the controls change: visibility rules for the IP combo
        /// and the backup checkbox, and live copying of server addresses and ports into _channel.
        /// </summary>
        private void AddActions()
        {
            _networkParameterIP.ChangeStateAction = () =>
            {
                // A DHCP selection hides every static field. Their values stay in the controls,
                // and UpdateContext writes them as empty strings while DHCP is selected.
                var isDhcp = IpUtils.IsDhcp((IpType)_networkParameterIP.SelectedItem);
                _networkParameterAddress.IsVisible = !isDhcp;
                _networkParameterMask.IsVisible = !isDhcp;
                _networkParameterGate.IsVisible = !isDhcp;
                _networkParameterDns1.IsVisible = !isDhcp;
                _networkParameterDns2.IsVisible = !isDhcp;
            };

            // Also updates _channel.BackupServer.IsActive, and ties the primary server's attempt
            // count and always-try option to the same checkbox as the backup fields, so those two
            // primary settings appear only when a backup server is configured.
            _backupServerGroup.ChangeStateAction = () =>
            {
                var isSet = _backupServerGroup.Checked;
                _channel.BackupServer.IsActive = isSet;
                _primaryNumberOfConnectionAttempts.IsVisible = isSet;
                _primaryAlwaysTryToConnectToPrimaryServer.IsVisible = isSet;

                _backupServerAddress.IsVisible = isSet;
                _backupServerPortNumber.IsVisible = isSet;
                _connectionBackupServerGroup.IsVisible = isSet;
                _backupIntervalBetweenSubsequentConnectionAttempts.IsVisible = isSet;
                _backupNumberOfConnectionAttempts.IsVisible = isSet;
                _backupDisconnectAfter.IsVisible = isSet;
            };

            // Each edit is pushed into the channel right away, so the monitoring channel reflects
            // the typed address or port before UpdateContext writes the config.
            _primaryServerAddress.ChangeStateAction = () => _channel.PrimaryServer.Address = _primaryServerAddress.Value;
            _primaryServerPortNumber.ChangeStateAction = () => _channel.PrimaryServer.Port = _primaryServerPortNumber.Value;
            _backupServerAddress.ChangeStateAction = () => _channel.BackupServer.Address = _backupServerAddress.Value;
            _backupServerPortNumber.ChangeStateAction = () => _channel.BackupServer.Port = _backupServerPortNumber.Value;
        }

        /// <summary>
        /// Loads every Ethernet setting from the current context's config. Several stored zeros are
        /// swapped for defaults, and the method ends by applying the backup checkbox state to
        /// visibility and to the channel.
        /// </summary>
        private void Initialize(NewConfigurationMessage message)
        {
            var config = _context.CurrentContext.Config;
            var globalOptions = _memoryMapService.GetParam<TalrolorGlobalOptions>(config);

            _primaryServerAddress.Value = _memoryMapService.GetParam<TalrolorEthernetPrimaryServerAddress>(config).Value;
            // Parsing and re-printing the port normalises it: a stored "0080" shows as "80", while
            // an empty or non-numeric value shows as an empty field instead of raw text.
            _primaryServerPortNumber.Value = long.TryParse(_memoryMapService.GetParam<TalrolorEthernetPrimaryServerPortNumber>(config).Value, out var primaryServerPortNumber) ? primaryServerPortNumber.ToString() : string.Empty;

            // The backup address is trimmed before its emptiness decides the checkbox state, so a
            // stored value of only spaces loads as unchecked with an empty field. The primary
            // address is not trimmed.
            var backupServerAdress = _memoryMapService.GetParam<TalrolorEthernetBackupServerAddress>(config).Value.Trim();
            _backupServerAddress.Value = backupServerAdress;
            _backupServerPortNumber.Value = long.TryParse(_memoryMapService.GetParam<TalrolorEthernetBackupServerPortNumber>(config).Value, out var backupPortNumber) ? backupPortNumber.ToString() : string.Empty; ;
            _backupServerGroup.Checked = !string.IsNullOrEmpty(backupServerAdress);

            var address = _memoryMapService.GetParam<TalrolorEthernetNetworkParametersAddress>(config).Value;
            _networkParameterAddress.Value = address;
            _networkParameterMask.Value = _memoryMapService.GetParam<TalrolorEthernetNetworkParametersMask>(config).Value;
            _networkParameterGate.Value = _memoryMapService.GetParam<TalrolorEthernetNetworkParametersGate>(config).Value;
            _networkParameterDns1.Value = _memoryMapService.GetParam<TalrolorEthernetNetworkParametersDns1>(config).Value;
            _networkParameterDns2.Value = _memoryMapService.GetParam<TalrolorEthernetNetworkParametersDns2>(config).Value;
            _networkParameterIP.SelectedItem = IpUtils.GetIpType(address);

            var testPeriod = _memoryMapService.GetParam<TalrolorEthernetTestPeriod>(config).Value.TenMilisecondsToSeconds();
            _testEventsPeriod.LoadValueFrom(testPeriod);

            var primaryInterval = _memoryMapService.GetParam<TalrolorEthernetPrimaryServerInterval>(config).Value.TenMilisecondsToSeconds();
            _primaryIntervalBetweenSubsequentConnectionAttempts.LoadValueFrom(primaryInterval);
            _primaryNumberOfConnectionAttempts.Value = _memoryMapService.GetParam<TalrolorEthernetPrimaryServerNumberOfConnectionAttempts>(config).Value;
            // The stored flag is negative, so it is inverted: IsNotConnectPrimaryServerFirstEth
            // false shows the checkbox checked.
            _primaryAlwaysTryToConnectToPrimaryServer.Checked = !globalOptions.IsNotConnectPrimaryServerFirstEth;

            var backupInterval = _memoryMapService.GetParam<TalrolorEthernetBackupServerInterval>(config).Value.TenMilisecondsToSeconds();
            // A zero backup interval is shown as the preset TimeElement.MIN_1_SEC_10 rather than
            // loaded, since zero falls below the 70-second custom minimum.
            if (backupInterval == 0)
            {
                _backupIntervalBetweenSubsequentConnectionAttempts.SelectedItem = TimeElement.MIN_1_SEC_10;
            }
            else
            {
                _backupIntervalBetweenSubsequentConnectionAttempts.LoadValueFrom(backupInterval);
            }

            var backupNumberOfConnectionAttempts = _memoryMapService.GetParam<TalrolorEthernetBackupServerNumberOfConnectionAttempts>(config).Value;
            // A stored zero attempt count is replaced by the parameter type's Default, because the
            // slider's range starts at 1.
            _backupNumberOfConnectionAttempts.Value = backupNumberOfConnectionAttempts == 0 ? TalrolorEthernetBackupServerNumberOfConnectionAttempts.Default : backupNumberOfConnectionAttempts;

            var backupDisconnectAfterTime = _memoryMapService.GetParam<TalrolorEthernetBackupServerDisconnectAfterTime>(config).Value.TenMilisecondsToSeconds();
            // Zero stored time means the disconnect is off, shown as TimeElement.INACTIVE rather
            // than as a custom value of 0 seconds.
            if (backupDisconnectAfterTime == 0)
            {
                _backupDisconnectAfter.SelectedItem = TimeElement.INACTIVE;
            }
            else
            {
                _backupDisconnectAfter.LoadValueFrom(backupDisconnectAfterTime);
            }

            var watchdogSettings = _memoryMapService.GetParam<TalrolorWatchdogSettingsParam>(config, WatchdogType.Ethernet);
            WatchdogAssistant.SetWatchdogControls(_isWatchdog, _ethernetReactAfterInactivityTime, _resetDevice, watchdogSettings);

            // Called by hand because setting Checked above is not relied on to fire the action. It
            // aligns field visibility and BackupServer.IsActive with the loaded state, writing to
            // whichever channel _channel holds at that moment.
            _backupServerGroup.ChangeStateAction();
        }

        /// <summary>
        /// Writes the screen back into the given device's config, while the monitoring channel is
        /// looked up from _context.ObservableDevice. With validates true, each validated field is
        /// written only if FieldValidates passes and keeps its old config value otherwise. With
        /// validates false, every field is written as it stands. All other settings are always
        /// written.
        /// </summary>
        public void UpdateContext(IDevice device, bool validates = true)
        {
            if (!IsShown) return;
            _channel = (EthernetChannel)_context.ObservableDevice.MonitoringChannels.SingleOrDefault(e => e.Type == ChannelType.Ethernet);

            var config = device.Config;
            var globalOptions = _memoryMapService.GetParam<TalrolorGlobalOptions>(config);

            if (!validates || _primaryServerAddress.FieldValidates())
            {
                _memoryMapService.SetParam<TalrolorEthernetPrimaryServerAddress>(config, _primaryServerAddress.Value);
                _channel.PrimaryServer.Address = _primaryServerAddress.Value;
            }

            if (!validates || _primaryServerPortNumber.FieldValidates())
            {
                // An empty port is stored as an empty string, and otherwise it is normalised
                // through long.Parse (for example "080" becomes "80"). With validates false, a
                // non-numeric port makes long.Parse throw a FormatException.
                _memoryMapService.SetParam<TalrolorEthernetPrimaryServerPortNumber>(config, string.IsNullOrEmpty(_primaryServerPortNumber.Value) ? "" : long.Parse(_primaryServerPortNumber.Value).ToString());
                _channel.PrimaryServer.Port = _primaryServerPortNumber.Value;
            }

            // Set from the checkbox whether or not the backup address and port pass validation.
            _channel.BackupServer.IsActive = _backupServerGroup.Checked;
            if (!validates || _backupServerAddress.FieldValidates())
            {
                _memoryMapService.SetParam<TalrolorEthernetBackupServerAddress>(config, _backupServerAddress.Value);
                _channel.BackupServer.Address = _backupServerAddress.Value;
            }

            if (!validates || _backupServerPortNumber.FieldValidates())
            {
                _memoryMapService.SetParam<TalrolorEthernetBackupServerPortNumber>(config, string.IsNullOrEmpty(_backupServerPortNumber.Value) ? "" : long.Parse(_backupServerPortNumber.Value).ToString());
                _channel.BackupServer.Port = _backupServerPortNumber.Value;
            }

            // With DHCP selected, all five network parameters are stored as empty strings. Only
            // the address write depends on validation; mask, gate and DNS are always written.
            var isDhcp = IpUtils.IsDhcp((IpType)_networkParameterIP.SelectedItem);
            if (!validates || _networkParameterAddress.FieldValidates())
            {
                _memoryMapService.SetParam<TalrolorEthernetNetworkParametersAddress>(config, isDhcp ? "" : _networkParameterAddress.Value);
            }
            _memoryMapService.SetParam<TalrolorEthernetNetworkParametersMask>(config, isDhcp ? "" : _networkParameterMask.Value);
            _memoryMapService.SetParam<TalrolorEthernetNetworkParametersGate>(config, isDhcp ? "" : _networkParameterGate.Value);
            _memoryMapService.SetParam<TalrolorEthernetNetworkParametersDns1>(config, isDhcp ? "" : _networkParameterDns1.Value);
            _memoryMapService.SetParam<TalrolorEthernetNetworkParametersDns2>(config, isDhcp ? "" : _networkParameterDns2.Value);

            // Each time control is read in its custom value type, which is seconds here, and
            // converted back with SecondsToTenMiliseconds before being narrowed to uint for the
            // parameter.
            var testPeriod = _testEventsPeriod.SelectedValueInCustomValueType.Value;
            _memoryMapService.SetParam<TalrolorEthernetTestPeriod>(config, (uint)testPeriod.SecondsToTenMiliseconds());

            var primaryConnectionAttempts = _primaryIntervalBetweenSubsequentConnectionAttempts.SelectedValueInCustomValueType.Value;
            _memoryMapService.SetParam<TalrolorEthernetPrimaryServerInterval>(config, (uint)primaryConnectionAttempts.SecondsToTenMiliseconds());
            _memoryMapService.SetParam<TalrolorEthernetPrimaryServerNumberOfConnectionAttempts>(config, (uint)_primaryNumberOfConnectionAttempts.Value);
            // The inverse of the mapping in Initialize: a checked box stores
            // IsNotConnectPrimaryServerFirstEth as false.
            globalOptions.IsNotConnectPrimaryServerFirstEth = !_primaryAlwaysTryToConnectToPrimaryServer.Checked;

            var backupConnectionAttempts = _backupIntervalBetweenSubsequentConnectionAttempts.SelectedValueInCustomValueType.Value;
            _memoryMapService.SetParam<TalrolorEthernetBackupServerInterval>(config, (uint)backupConnectionAttempts.SecondsToTenMiliseconds());
            _memoryMapService.SetParam<TalrolorEthernetBackupServerNumberOfConnectionAttempts>(config, (uint)_backupNumberOfConnectionAttempts.Value);

            var backupDisconnectAfter = _backupDisconnectAfter.SelectedValueInCustomValueType.Value;
            _memoryMapService.SetParam<TalrolorEthernetBackupServerDisconnectAfterTime>(config, (uint)backupDisconnectAfter.SecondsToTenMiliseconds());

            // Builds the Ethernet watchdog parameter from the checkbox, the inactivity time and
            // the reset option. globalOptions, read at the top of the method and changed above, is
            // then stored back as a whole.
            var watchdog = WatchdogAssistant.GetWatchdogParams<TalrolorWatchdogSettingsParam, TalrolorWatchdogTimeoutParam, TalrolorWatchdogOptionsParam>(WatchdogType.Ethernet, _isWatchdog, _ethernetReactAfterInactivityTime, _resetDevice);
            _memoryMapService.SetParam(config, watchdog);
            _memoryMapService.SetParam(config, globalOptions);

            _logger.Info($"{this} updated context");
        }

        /// <summary>
        /// Acts only when the message lists the Ethernet channel type; a null ChannelsToClear
        /// counts as no match because of the ?. and == true check. Unlike the other handlers, it
        /// runs even while the screen is hidden.
        /// </summary>
        private void ClearChannelFromMap(ClearChannelFromMapMessage message)
        {
            if (message.ChannelsToClear?.Contains(ChannelType) == true)
            {
                ClearChannelFromMap(message.Device);
            }
        }

        /// <summary>
        /// Sets the Ethernet priority to 0 and blanks both servers' addresses and ports in the
        /// given device's config. Network parameters, intervals, watchdog settings, the on-screen
        /// fields and _channel are left unchanged.
        /// </summary>
        private void ClearChannelFromMap(IDevice device)
        {
            _memoryMapService.SetParam<TalrolorEthernetPriority>(device.Config, 0);

            _memoryMapService.SetParam<TalrolorEthernetPrimaryServerAddress>(device.Config, string.Empty);
            _memoryMapService.SetParam<TalrolorEthernetPrimaryServerPortNumber>(device.Config, string.Empty);
            _memoryMapService.SetParam<TalrolorEthernetBackupServerAddress>(device.Config, string.Empty);
            _memoryMapService.SetParam<TalrolorEthernetBackupServerPortNumber>(device.Config, string.Empty);
        }
    }
}
