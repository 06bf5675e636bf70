/*
 * Edits the cellular-network server settings of a device configuration. The constructor builds a
 * tree of list-item models in three top groups: servers, connection timing and link-control
 * watchdog. Initialize loads their values from the memory map when a NewConfigurationMessage
 * arrives, and ViewAppearing refreshes the dual-SIM labels and APN fields. UpdateContext writes
 * everything back into a device config. Address and port edits are also pushed at once into the
 * device's cellular monitoring channel held in _channel, which DualSimAdjustControls and
 * UpdateContext re-fetch from the observable device. Search, Validate and UpdateContext do nothing
 * unless IsShown is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Domain.ConnectionChannel.ConnectionChannelTypes;
using Application.Core.Domain.Device;
using Application.Core.Domain.Monitoring;
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes.CustomParams;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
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
using MvvmCross.Plugin.Messenger;
using IDataContext = Application.Core.DataContext.IDataContext;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class CellularNetworkViewModel : BaseViewModel, IConnectionChannel, IContextUpdater
    {
        private readonly IMemoryMapService _memoryMapService;
        private readonly IDataContext _context;
        #region Properties

        #region Server

        /// <summary>
        /// Top-level group for primary and backup server addressing; its children are assigned in
        /// InitializeGroups.
        /// </summary>
        private GroupListItemModel _serversGroup;
        private HeaderListItemModel _connectionPrimaryServerGroup;
        private ComboBoxTimeItemModel _primaryIntervalBetweenSubsequentConnectionAttempts;
        private SliderListItemModel _primaryNumberOfConnectionAttempts;
        private CheckableListItemModel _primaryAlwaysTryToConnectToPrimaryServer;

        public GroupListItemModel ServersGroup
        {
            get { return _serversGroup; }
            set { SetProperty(ref _serversGroup, value); }
        }

        #endregion

        #region Connection
        /// <summary>
        /// Top-level group holding the test-events period and the per-server retry timing headers.
        /// </summary>
        private GroupListItemModel _connectionServerGroup;
        private HeaderListItemModel _connectionBackupServerGroup;
        private ComboBoxTimeItemModel _backupIntervalBetweenSubsequentConnectionAttempts;
        private SliderListItemModel _backupNumberOfConnectionAttempts;
        private ComboBoxTimeItemModel _backupDisconnectAfter;
        
        public GroupListItemModel ConnectionGroup
        {
            get { return _connectionServerGroup; }
            set { SetProperty(ref _connectionServerGroup, value); }
        }

        #endregion

        #region LinkControl

        /// <summary>
        /// Top-level group for the watchdog settings.
        /// </summary>
        private GroupListItemModel _linkControlServerGroup;
        /// <summary>
        /// Header over the primary address, port and APN subgroup. DualSimAdjustControls rewrites
        /// its Text depending on whether dual SIM is enabled.
        /// </summary>
        private readonly HeaderListItemModel _primaryServerGroup;
        private CheckableListItemModel _isGprsWatchdog;
        private ComboBoxTimeItemModel _gprsReactAfterInactivityTime;
        private CheckableListItemModel _resetDevice;
        public GroupListItemModel LinkControlGroup
        {
            get { return _linkControlServerGroup; }
            set { SetProperty(ref _linkControlServerGroup, value); }
        }

        #endregion
        
        /// <summary>
        /// Set from outside this class. When false, search, validation and writing back to the
        /// config are all skipped, so a hidden channel never alters the device config through
        /// UpdateContext.
        /// </summary>
        public bool IsShown { get; set; }

        #endregion

        #region Fields

        #region Server

        private readonly TextListItemModel _primaryAddress;
        private readonly TextNumericPortListItemModel _primaryPortNumber;
        private readonly HeaderListItemModel _primaryApnGroup;
        private readonly TextListItemModel _primaryApnName;
        private readonly TextListItemModel _primaryApnUserId;
        private readonly PasswordTextListItemModel _primaryApnUserPassword;
        private readonly TextListItemModel _primaryNetworkParameterDns1;
        private readonly TextListItemModel _primaryNetworkParameterDns2;
        /// <summary>
        /// Checkbox item rather than a plain header: its Checked state decides whether the backup
        /// server is active and whether the backup-related controls are visible.
        /// </summary>
        private readonly CheckableListItemModel _backupServerGroup;
        private readonly TextListItemModel _backupAddress;
        private readonly TextNumericPortListItemModel _backupPortNumber;
        private readonly HeaderListItemModel _backupApnGroup;
        private readonly TextListItemModel _backupApnName;
        private readonly TextListItemModel _backupApnUserId;
        private readonly PasswordTextListItemModel _backupApnUserPassword;
        /// <summary>
        /// Lives in the connection group, although it is declared with the server fields.
        /// </summary>
        private readonly ComboBoxTimeItemModel _testEventsPeriod;

        #endregion


        /// <summary>
        /// Starts as a fresh instance. It is replaced by the device's cellular monitoring channel,
        /// or by null if the device has none, in DualSimAdjustControls and UpdateContext. Handlers
        /// that write to it therefore act on whichever channel was last fetched.
        /// </summary>
        private CellularNetworkChannel _channel;

        #endregion

        /// <summary>
        /// Compared against ClearChannelFromMapMessage.ChannelsToClear to decide whether this view
        /// model clears its parameters.
        /// </summary>
        public ChannelType ChannelType { get { return ChannelType.CellularNetwork; } }

        #region Constructors
         
        public CellularNetworkViewModel(IMemoryMapService memoryMapService, IDataContext context)
        {
            #region Server

            _serversGroup = new GroupListItemModel { Text = Resource.Servers };
            _primaryServerGroup = new HeaderListItemModel { Text = Resource.PrimaryServer };
            _primaryAddress = new TextListItemModel(31)
            {
                Text = Resource.Address,
                ValueRegexAction = Functions.IsValidBasicText,
                Hint = Resource.ServerAddressHint
            };
            _primaryApnGroup = new HeaderListItemModel() { Text = Resource.APNParameters };
            _primaryApnName = new TextListItemModel(31) { Text = Resource.APN, Hint = Resource.APNNameHint };
            _primaryApnUserId = new TextListItemModel(31) { Text = Resource.UserId, Hint = Resource.APNUserIdHint };
            _primaryApnUserPassword = new PasswordTextListItemModel(31, _messenger)
            {
                Text = Resource.UserPassword,
                CanPeek = true,
                IsNumericOnly = false,
                Hint = Resource.EnterPassword
            };
            _primaryNetworkParameterDns1 = new TextListItemModel(15) { Text = Resource.DNS1, Hint = Resource.DNS1Hint };
            _primaryNetworkParameterDns2 = new TextListItemModel(15) { Text = Resource.DNS2, Hint = Resource.DNS2Hint };
            _primaryPortNumber = new TextNumericPortListItemModel(5, _messenger)
            {
                Text = Resource.Port,
                ValueRegexAction = Functions.IsValidPort,
                Hint = Resource.PortNumberHint
            };
            _backupServerGroup = new CheckableListItemModel{
                Text = Resource.BackupServer
            };
            _backupAddress = new TextListItemModel(31)
            {
                Text = Resource.Address,
                ValueRegexAction = Functions.IsValidBasicText,
                Hint = Resource.ServerAddressHint
            };
            _backupApnGroup = new HeaderListItemModel() { Text = Resource.APNParameters };
            _backupApnName = new TextListItemModel(31) { Text = Resource.APN, Hint = Resource.APNNameHint};
            _backupApnUserId = new TextListItemModel(31) { Text = Resource.UserId, Hint = Resource.APNUserIdHint};
            _backupApnUserPassword = new PasswordTextListItemModel(31, _messenger)
            {
                Text = Resource.UserPassword,
                CanPeek = true,
                IsNumericOnly = false,
                Hint = Resource.EnterPassword
            };
            _backupPortNumber = new TextNumericPortListItemModel(5, _messenger)
            {
                Text = Resource.Port,
                ValueRegexAction = Functions.IsValidPort,
                Hint = Resource.PortNumberHint
            };
            // The combo offers preset periods. A custom value is entered in seconds within 20 to
            // 259200, and CustomValueType SEC makes SelectedValueInCustomValueType report seconds,
            // which UpdateContext then converts for the memory map.
            _testEventsPeriod = new ComboBoxTimeItemModel
            {
                Text = Resource.TestEventsPeriod,
                ComboBoxItems = TimeElementFactory.TestEventsPeriodCellularElements.Cast<object>().ToList(),
                CustomValueSelector = new NumericListItemModel()
                {
                    Text = Resource.TestEventsPeriod,
                    Min = 20,
                    Max = 259200,
                    Sufix = Resource.UnitSecondSufix
                },
                CustomValueType = TimeValue.TimeType.SEC,
            };
            #endregion

            #region Connection

            _connectionServerGroup = new GroupListItemModel { Text = Resource.Connection };
            _connectionPrimaryServerGroup = new HeaderListItemModel { Text = Resource.PrimaryServer };
            // Custom intervals are limited to 70 to 1275 seconds; the backup interval below uses
            // the same range and presets.
            _primaryIntervalBetweenSubsequentConnectionAttempts = new ComboBoxTimeItemModel
            {
                Text = Resource.IntervalBetweenSubsequentConnectionAttempts,
                ComboBoxItems = TimeElementFactory.SubsequentConnectionsIntervalCellularElements.Cast<object>().ToList(),
                CustomValueSelector = new NumericListItemModel()
                {
                    Text = Resource.IntervalBetweenSubsequentConnectionAttempts,
                    Min = 70,
                    Max = 1275,
                    Sufix = Resource.UnitSecondSufix
                },
                CustomValueType = TimeValue.TimeType.SEC,
            };
            // Slider bounds of 1 to 100 also cap what UpdateContext writes back, since the slider
            // value is stored as-is.
            _primaryNumberOfConnectionAttempts = new SliderListItemModel
            {
                Text = Resource.SIMNumberOfConnectionAttemptsBeforeSwitchingToBackupServer,
                Min = 1,
                Max = 100,
            };
            _primaryAlwaysTryToConnectToPrimaryServer = new CheckableListItemModel
            {
                Text = Resource.SIMAlwaysTryToConnectToPrimaryServerAtFirst,
            };
            // Hidden at construction, like the backup disconnect time below. The backup checkbox
            // action reveals them only when the backup server is checked.
            _connectionBackupServerGroup = new HeaderListItemModel { Text = Resource.BackupServer, IsVisible = false };
            _backupIntervalBetweenSubsequentConnectionAttempts = new ComboBoxTimeItemModel
            {
                Text = Resource.IntervalBetweenSubsequentConnectionAttempts,
                ComboBoxItems = TimeElementFactory.SubsequentConnectionsIntervalCellularElements.Cast<object>().ToList(),
                CustomValueSelector = new NumericListItemModel()
                {
                    Text = Resource.IntervalBetweenSubsequentConnectionAttempts,
                    Min = 70,
                    Max = 1275,
                    Sufix = Resource.UnitSecondSufix
                },
                CustomValueType = TimeValue.TimeType.SEC,
            };
            _backupNumberOfConnectionAttempts = new SliderListItemModel
            {
                Text = Resource.SIMNumberOfConnectionAttemptsBeforeSwitchingToPrimaryServer,
                Min = 1,
                Max = 100,
            };
            // Custom disconnect times range from 15 to 86400 seconds. A stored 0 is shown as
            // TimeElementFactory.InfiniteTime by Initialize.
            _backupDisconnectAfter = new ComboBoxTimeItemModel
            {
                Text = Resource.DisconnectAfter,
                ComboBoxItems = TimeElementFactory.BackupServerDisconnectTimeElements.Cast<object>().ToList(),
                IsVisible = false,
                CustomValueSelector = new NumericListItemModel()
                {
                    Text = Resource.DisconnectAfter,
                    Min = 15,
                    Max = 86400,
                    Sufix = Resource.UnitSecondSufix
                },
                CustomValueType = TimeValue.TimeType.SEC,
            };


            #endregion

            #region LinkControl

            _linkControlServerGroup = new GroupListItemModel {Text = Resource.CommunicationStability};
            _isGprsWatchdog = new CheckableListItemModel
            {
                Text = Resource.MonitorEventState__StateGeneral__GPRS_WATCHDOG,
            };
            // Watchdog time has no custom selector, so only the preset WatchdogElements can be
            // chosen. Its custom value type is minutes, not seconds.
            _gprsReactAfterInactivityTime = new ComboBoxTimeItemModel
            {
                Text = Resource.AfterTime,
                ComboBoxItems = TimeElementFactory.WatchdogElements.Cast<object>().ToList(),
                CustomValueType = TimeValue.TimeType.MIN,
            };
            _resetDevice = new CheckableListItemModel
            {
                Text = Resource.DeviceReset
            };

            #endregion

            _memoryMapService = memoryMapService;
            _context = context;
            Title = Resource.CellularNetwork;
            // Initial channel object, so that _channel is not null before Initialize looks up the
            // device's real channel.
            _channel = new CellularNetworkChannel();
            
            // Groups must be wired before AddActions and before any message handler runs, because
            // Search walks the group tree.
            InitializeGroups();
            AddActions();
            
            // Strong references keep these handlers alive for as long as the subscriptions exist.
            // The tokens are kept in _subscriptionTokens.
            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<ValidateMessage>(Validate, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<ClearChannelFromMapMessage>(ClearChannelFromMap, MvxReference.Strong));
        }

        #endregion

        /// <summary>
        /// Builds one result group headed with the view's Title. SearchAssistant adds matching
        /// items from each of the three top-level groups to it, and the group is appended to the
        /// message even if nothing matched.
        /// </summary>
        private void Search(SearchMessage message)
        {
            if (IsShown)
            {
                var group = new SearchedElementsGroup
                {
                    Header = Title
                };
                SearchAssistant.AddGroup(this, _serversGroup, group, message.SearchText);
                SearchAssistant.AddGroup(this, _connectionServerGroup, group, message.SearchText);
                SearchAssistant.AddGroup(this, _linkControlServerGroup, group, message.SearchText);
                message.SearchElementsGroups.Add(group);
            }
        }

        /// <summary>
        /// Only the primary and backup address and port fields are checked; APN, DNS and timing
        /// fields are not. Each error is labelled with a path such as the CellularNetwork resource
        /// followed by PrimaryServer or BackupServer.
        /// </summary>
        private void Validate(ValidateMessage message)
        {
            if (IsShown)
            {
                ValidatorAssistant.AddIfWrong(message, _primaryAddress, Resource.CellularNetwork + " -> " + Resource.PrimaryServer, this);
                ValidatorAssistant.AddIfWrong(message, _primaryPortNumber, Resource.CellularNetwork + " -> " + Resource.PrimaryServer, this);
                ValidatorAssistant.AddIfWrong(message, _backupAddress, Resource.CellularNetwork + " -> " + Resource.BackupServer, this);
                ValidatorAssistant.AddIfWrong(message, _backupPortNumber, Resource.CellularNetwork + " -> " + Resource.BackupServer, this);
            }
        }

        /// <summary>
        /// Wires change handlers: the backup checkbox drives visibility and the channel's
        /// BackupServer.IsActive, and address or port edits are copied into _channel immediately,
        /// before UpdateContext runs.
        /// </summary>
        private void AddActions()
        {
            #region Server

            // Also invoked directly at the end of Initialize, so visibility matches the loaded
            // Checked state even when no user interaction happened.
            _backupServerGroup.ChangeStateAction = () =>
            {
                bool isEnable = _backupServerGroup.Checked;
                // _channel can be null once it has been re-fetched from a device without a
                // cellular channel, so the active flag is only set when a channel exists.
                if (_channel != null)
                {
                    _channel.BackupServer.IsActive = isEnable;
                }
                _primaryNumberOfConnectionAttempts.IsVisible = isEnable;
                _primaryAlwaysTryToConnectToPrimaryServer.IsVisible = isEnable;
                _connectionBackupServerGroup.IsVisible = isEnable;
                _backupAddress.IsVisible = isEnable;
                _backupPortNumber.IsVisible = isEnable;
                // The backup APN controls exist only on devices whose properties support dual SIM.
                // They are shown only when the backup is checked and the observable device reports
                // IsDualSim.
                if (_context.CurrentContext.Properties.Support.DualSim)
                {
                    ChangeBackupApnVisibility(isEnable && _context.ObservableDevice.IsDualSim);
                }
                _backupIntervalBetweenSubsequentConnectionAttempts.IsVisible = isEnable;
                _backupNumberOfConnectionAttempts.IsVisible = isEnable;
                _backupDisconnectAfter.IsVisible = isEnable;
            };
            // These four handlers assign to _channel without a null check. The two backup handlers
            // follow the same pattern as the primary ones.
            _primaryAddress.ChangeStateAction = () => { _channel.PrimaryServer.Address = _primaryAddress.Value; };
            _primaryPortNumber.ChangeStateAction = () => { _channel.PrimaryServer.Port = _primaryPortNumber.Value; };
            _backupAddress.ChangeStateAction = () => { _channel.BackupServer.Address = _backupAddress.Value; };
            _backupPortNumber.ChangeStateAction = () => { _channel.BackupServer.Port = _backupPortNumber.Value; };
            #endregion
        }

        /// <summary>
        /// Shows or hides the backup APN header together with its three fields, so they never get
        /// out of step.
        /// </summary>
        private void ChangeBackupApnVisibility(bool isVisible)
        {
            _backupApnGroup.IsVisible = isVisible;
            _backupApnName.IsVisible = isVisible;
            _backupApnUserId.IsVisible = isVisible;
            _backupApnUserPassword.IsVisible = isVisible;
        }

        /// <summary>
        /// The primary APN header nests DNS1 and DNS2 along with the APN name, user and password.
        /// The backup APN header has no DNS fields.
        /// </summary>
        private void InitializeGroups()
        {
            #region Server
            _primaryApnGroup.Items = new List<ListItemModel>
            {
                _primaryApnName, 
                _primaryApnUserId, 
                _primaryApnUserPassword, 
                _primaryNetworkParameterDns1,
                _primaryNetworkParameterDns2,
            };
            _primaryServerGroup.Items = new List<ListItemModel>
            {
                _primaryAddress,
                _primaryPortNumber,
                _primaryApnGroup,
            };
            _backupApnGroup.Items = new List<ListItemModel>
            {
                _backupApnName, 
                _backupApnUserId, 
                _backupApnUserPassword
            };
            _backupServerGroup.Items = new List<ListItemModel>
            {
                _backupAddress,
                _backupPortNumber
            };
            // The backup APN subgroup is only attached on dual-SIM-capable devices; on other
            // devices it is never part of the tree and is not searched.
            if (_context.CurrentContext.Properties.Support.DualSim)
            {
                _backupServerGroup.Items.Add(_backupApnGroup);
            }
            #endregion
            #region Connection
            _connectionPrimaryServerGroup.Items = new List<ListItemModel>
            {
                _primaryIntervalBetweenSubsequentConnectionAttempts,
                _primaryNumberOfConnectionAttempts,
                _primaryAlwaysTryToConnectToPrimaryServer,
            };
            _connectionBackupServerGroup.Items = new List<ListItemModel>
            {
                _backupIntervalBetweenSubsequentConnectionAttempts,
                _backupNumberOfConnectionAttempts,
                _backupDisconnectAfter
            };
            #endregion
            #region ServerSeverSetupItems
            _serversGroup.Items = new List<ListItemModel>{_primaryServerGroup,_backupServerGroup};
            // Ordering sets the display order: the test period first, then the primary and backup
            // connection headers.
            _connectionServerGroup.Items = new List<ListItemModel>{_testEventsPeriod,_connectionPrimaryServerGroup, _connectionBackupServerGroup};
            #endregion
            #region LinkControl
            // The watchdog checkbox owns the timeout and reset items as its children.
            _isGprsWatchdog.Items = new List<ListItemModel> {_gprsReactAfterInactivityTime, _resetDevice};
            _linkControlServerGroup.Items = new List<ListItemModel>
            {
                _isGprsWatchdog
            };
            #endregion
        }

        /// <summary>
        /// Loads every control from the current context's config rather than from the message. The
        /// order matters: values first, then the backup checkbox action for visibility, then
        /// DualSimAdjustControls, which also re-fetches _channel, and finally the APN fields.
        /// </summary>
        public void Initialize(NewConfigurationMessage message)
        {
            var config = _context.CurrentContext.Config;
            _primaryAddress.Value = _memoryMapService.GetParam<TalrolorCellularNetworkPrimaryServerAddress>(config).Value;
            // Ports are normalised by a round trip through long, so a stored "08080" is shown as
            // "8080", and an empty or non-numeric value becomes an empty field.
            _primaryPortNumber.Value = long.TryParse(_memoryMapService.GetParam<TalrolorCellularNetworkPrimaryServerPortNumber>(config).Value, out var primaryPort) ? primaryPort.ToString() : string.Empty;
            _backupAddress.Value = _memoryMapService.GetParam<TalrolorGprsServerBackupAddress>(config).Value;
            _backupPortNumber.Value = long.TryParse(_memoryMapService.GetParam<TalrolorGprsServerBackupPortNumber>(config).Value, out var backupPort) ? backupPort.ToString() : string.Empty;
            // The backup server counts as enabled exactly when a backup address is stored: ""
            // gives unchecked and any text gives checked.
            _backupServerGroup.Checked = _backupAddress.Value != string.Empty;
            // Memory-map time values are converted with TenMilisecondsToSeconds before loading;
            // UpdateContext applies SecondsToTenMiliseconds on the way back.
            var testPeriodValue = Converters.TenMilisecondsToSeconds(_memoryMapService.GetParam<TalrolorGprsTestPeriod>(config).Value);
            _testEventsPeriod.LoadValueFrom(testPeriodValue);
            
            var intervalBetweenSubsequentConnectionAttemptsValue = Converters.TenMilisecondsToSeconds(_memoryMapService.GetParam<TalrolorServerIntervalBetweenConnectionAttempts>(config).Value);
            _primaryIntervalBetweenSubsequentConnectionAttempts.LoadValueFrom(intervalBetweenSubsequentConnectionAttemptsValue);
            _primaryNumberOfConnectionAttempts.Value = _memoryMapService.GetParam<TalrolorConectionAttemptsBeforeSwichingToServerBackup>(config).Value;
            var options = _memoryMapService.GetParam<TalrolorGlobalOptions>(config);
            // The config stores a negative flag, so the checkbox shows its inverse. UpdateContext
            // inverts it again when saving.
            _primaryAlwaysTryToConnectToPrimaryServer.Checked = !options.IsNotConnectPrimaryServerFirstGprs;

            var backupIntervalBetweenSubsequentConnectionAttemptsValue = Converters.TenMilisecondsToSeconds(_memoryMapService.GetParam<TalrolorServerBackupIntervalBetweenConnectionAttempts>(config).Value);
            // A stored 0 selects the static instant element directly instead of going through
            // LoadValueFrom.
            if (backupIntervalBetweenSubsequentConnectionAttemptsValue == 0)
            {
                _backupIntervalBetweenSubsequentConnectionAttempts.SelectedItem =
                    (TimeElement) TimeElementFactory.StaticInstantValue;
            }
            else
            {
                _backupIntervalBetweenSubsequentConnectionAttempts.LoadValueFrom(backupIntervalBetweenSubsequentConnectionAttemptsValue);
            }
            var numberOfBackupConnectionAttempts = _memoryMapService.GetParam<TalrolorConectionAttemptsBeforeSwichingToServerPrimary>(config).Value;
            // A stored 0 attempts is replaced by the parameter's Default, so the slider never
            // starts below its minimum of 1. Saving writes the slider value, so the 0 is not
            // written back unchanged.
            _backupNumberOfConnectionAttempts.Value = numberOfBackupConnectionAttempts == 0
                ? TalrolorConectionAttemptsBeforeSwichingToServerPrimary.Default
                : numberOfBackupConnectionAttempts;
            var backupDisconnectValue = Converters.TenMilisecondsToSeconds(_memoryMapService.GetParam<TalrolorDisconnectBackupServerAfterTime>(config).Value);
            // A stored 0 disconnect time is shown as the infinite choice rather than as zero
            // seconds.
            if (backupDisconnectValue == 0)
            {
                _backupDisconnectAfter.SelectedItem =
                    TimeElementFactory.InfiniteTime;
            }
            else
            {
                _backupDisconnectAfter.LoadValueFrom(backupDisconnectValue);
            }

            
            
            // The GPRS watchdog settings are read with WatchdogType.Gprs. WatchdogAssistant then
            // sets the checkbox, timeout and reset items from them.
            var watchdogSettingsParam =
                _memoryMapService.GetParam<TalrolorWatchdogSettingsParam>(config, WatchdogType.Gprs);
            
            WatchdogAssistant.SetWatchdogControls<TalrolorWatchdogTimeoutParam, TalrolorWatchdogOptionsParam>(_isGprsWatchdog,
                _gprsReactAfterInactivityTime, _resetDevice, watchdogSettingsParam);
            
            // Runs before DualSimAdjustControls re-fetches _channel. The action's own null check
            // on _channel covers this, but the BackupServer.IsActive it sets goes to the channel
            // held at that moment.
            _backupServerGroup.ChangeStateAction.Invoke();
            var globalOptions = _memoryMapService.GetParam<TalrolorGlobalOptions>(config);
            // Dual-SIM state comes from the config's global options here, while the backup
            // checkbox action uses ObservableDevice.IsDualSim.
            DualSimAdjustControls(globalOptions.IsDualSimEnable);
            InitializeApnData(config);
        }

        /// <summary>
        /// Primary APN and DNS fields are always loaded. The backup APN fields are loaded only on
        /// dual-SIM-capable devices, matching where they appear in the tree.
        /// </summary>
        private void InitializeApnData(Application.Core.Domain.MemoryMap.Config config)
        {
            _primaryApnName.Value = _memoryMapService.GetParam<TalrolorPrimaryNameApn>(config).Value;
            _primaryApnUserId.Value = _memoryMapService.GetParam<TalrolorPrimaryUseIdApn>(config).Value;
            _primaryApnUserPassword.Value = _memoryMapService.GetParam<TalrolorPrimaryUserPasswordApn>(config).Value;
            _primaryNetworkParameterDns1.Value = _memoryMapService.GetParam<TalrolorPrimaryCellularNetworkDns1>(config).Value;
            _primaryNetworkParameterDns2.Value = _memoryMapService.GetParam<TalrolorPrimaryCellularNetworkDns2>(config).Value;
            if (_context.CurrentContext.Properties.Support.DualSim)
            {
                _backupApnName.Value = _memoryMapService.GetParam<TalrolorBackupNameApn>(config).Value;
                _backupApnUserId.Value = _memoryMapService.GetParam<TalrolorBackupUseIdApn>(config).Value;
                _backupApnUserPassword.Value = _memoryMapService.GetParam<TalrolorBackupUserPasswordApn>(config).Value;
            }
        }

        /// <summary>
        /// Adjusts backup APN visibility and rewrites group and slider labels for single- or
        /// dual-SIM wording, then re-fetches _channel from the observable device.
        /// </summary>
        private void DualSimAdjustControls(bool isDualSim)
        {
            if (_context.CurrentContext.Properties.Support.DualSim)
            {
                // Uses the current backup Checked state, so calling this after the checkbox
                // changes gives the same visibility as the checkbox action would.
                ChangeBackupApnVisibility(isDualSim && _backupServerGroup.Checked);
            }
            if (isDualSim)
            {
                // In this branch isDualSim is true, so "{0}" in SIMServerTemplate is replaced with
                // SIM1 for the primary labels and SIM2 for the backup labels.
                _primaryServerGroup.Text = Resource.SIMServerTemplate.Replace("{0}", isDualSim ? Resource.SIM1 : string.Empty);
                _backupServerGroup.Text = Resource.SIMServerTemplate.Replace("{0}", isDualSim ? Resource.SIM2 : string.Empty);
                _connectionPrimaryServerGroup.Text = Resource.SIMServerTemplate.Replace("{0}", isDualSim ? Resource.SIM1 : string.Empty);
                _connectionBackupServerGroup.Text = Resource.SIMServerTemplate.Replace("{0}", isDualSim ? Resource.SIM2 : string.Empty);
                _primaryNumberOfConnectionAttempts.Text = Resource.SIMNumberOfConnectionAttemptsBeforeSwitchingToBackupServer;
                _backupNumberOfConnectionAttempts.Text = Resource.SIMNumberOfConnectionAttemptsBeforeSwitchingToPrimaryServer;
                _primaryAlwaysTryToConnectToPrimaryServer.Text = Resource.SIMAlwaysTryToConnectToPrimaryServerAtFirst;
            }
            else
            {
                // In this branch isDualSim is false, so each conditional yields an empty string
                // and the "{0}" placeholder is simply removed from the primary or backup template.
                _primaryServerGroup.Text = Resource.PrimaryServerTemplate.Replace("{0}", isDualSim ? "("+Resource.SIM1+")" : string.Empty);
                _backupServerGroup.Text = Resource.BackupServerTemplate.Replace("{0}", isDualSim ? "("+Resource.SIM2+")" : string.Empty);
                _connectionPrimaryServerGroup.Text = Resource.PrimaryServerTemplate.Replace("{0}", isDualSim ? "("+Resource.SIM1+")" : string.Empty);
                _connectionBackupServerGroup.Text = Resource.BackupServerTemplate.Replace("{0}", isDualSim ? "("+Resource.SIM2+")" : string.Empty);
                _primaryNumberOfConnectionAttempts.Text = Resource.NumberOfConnectionAttemptsBeforeSwitchingToBackupServer;
                _backupNumberOfConnectionAttempts.Text = Resource.NumberOfConnectionAttemptsBeforeSwitchingToPrimaryServer;
                _primaryAlwaysTryToConnectToPrimaryServer.Text = Resource.AlwaysTryToConnectToPrimaryServerAtFirst;
            }
            // SingleOrDefault returns null when the device has no cellular channel and throws if
            // it has more than one. The cast requires the match to be a CellularNetworkChannel.
            _channel = (CellularNetworkChannel)_context.ObservableDevice.MonitoringChannels.SingleOrDefault(e => e.Type == ChannelType.CellularNetwork);
        }

        /// <summary>
        /// Re-applies the dual-SIM labels and reloads APN values from the current config each time
        /// the view appears, not only after a new configuration message.
        /// </summary>
        public override void ViewAppearing()
        {
            var config = _context.CurrentContext.Config;
            var globalOptions = _memoryMapService.GetParam<TalrolorGlobalOptions>(config);
            DualSimAdjustControls(globalOptions.IsDualSimEnable);
            InitializeApnData(config);
        }

        /// <summary>
        /// Writes the controls into device.Config. The channel lookup and the backup APN check use
        /// _context rather than the device argument. With validates false, the address and port
        /// fields are written even when they fail validation.
        /// </summary>
        public void UpdateContext(IDevice device, bool validates = true)
        {
            if (!IsShown)
            {
                return;
            }
            // Refreshed here because the set of monitoring channels may differ from when
            // Initialize ran.
            _channel = (CellularNetworkChannel)_context.ObservableDevice.MonitoringChannels.SingleOrDefault(e => e.Type == ChannelType.CellularNetwork);
            var config = device.Config;
            
            // Main address
            if (_context.ObservableDevice.MonitoringChannels.Count(e => e.Type == ChannelType.CellularNetwork) > 0 )
            {
                // Primary address and port are written only together: both must validate. The
                // backup fields below are validated and written independently.
                if (!validates  || ValidatorAssistant.AllFieldsValidates(_primaryAddress, _primaryPortNumber))
                {
                    _memoryMapService.SetParam<TalrolorCellularNetworkPrimaryServerAddress>(config,
                        _primaryAddress.Value);
                    // Port is normalised through long.Parse, so "0443" is stored as "443", and an
                    // empty field is stored as "".
                    _memoryMapService.SetParam<TalrolorCellularNetworkPrimaryServerPortNumber>(config,
                        string.IsNullOrEmpty(_primaryPortNumber.Value)
                            ? ""
                            : long.Parse(_primaryPortNumber.Value).ToString());
                    // Inside this branch at least one cellular channel exists, and SingleOrDefault
                    // would already have thrown on two or more, so _channel is not null here.
                    _channel.PrimaryServer.Address = _primaryAddress.Value;
                    _channel.PrimaryServer.Port = _primaryPortNumber.Value;
                }
            }
            else
            {
                // Without a cellular channel on the device, the primary server address and port in
                // the config are blanked instead.
                _memoryMapService.SetParam<TalrolorCellularNetworkPrimaryServerAddress>(config,string.Empty);
                _memoryMapService.SetParam<TalrolorCellularNetworkPrimaryServerPortNumber>(config, string.Empty);
            }
            // APN and DNS values are written unconditionally, even when the device has no cellular
            // channel and even if validation failed.
            _memoryMapService.SetParam<TalrolorPrimaryNameApn>(config, _primaryApnName.ObservableValue);
            _memoryMapService.SetParam<TalrolorPrimaryUseIdApn>(config, _primaryApnUserId.ObservableValue);
            _memoryMapService.SetParam<TalrolorPrimaryUserPasswordApn>(config, _primaryApnUserPassword.Value);
            _memoryMapService.SetParam<TalrolorPrimaryCellularNetworkDns1>(config, _primaryNetworkParameterDns1.Value);
            _memoryMapService.SetParam<TalrolorPrimaryCellularNetworkDns2>(config, _primaryNetworkParameterDns2.Value);

            //Backup Ip
            if (_channel != null)
            {
                // Mirrors the checkbox into the channel. The backup address itself is still
                // written below whether or not the checkbox is checked.
                _channel.BackupServer.IsActive = _backupServerGroup.Checked;
            }
            if (!validates || ValidatorAssistant.FieldValidates(_backupAddress))
            {
                _memoryMapService.SetParam<TalrolorGprsServerBackupAddress>(config, _backupAddress.Value);
                if (_channel != null)
                {
                    _channel.BackupServer.Address = _backupAddress.Value;
                }
            }
            if (!validates || ValidatorAssistant.FieldValidates(_backupPortNumber))
            {
                _memoryMapService.SetParam<TalrolorGprsServerBackupPortNumber>(config, string.IsNullOrEmpty(_backupPortNumber.Value) ? "" : long.Parse(_backupPortNumber.Value).ToString());
                if (_channel != null)
                {
                    _channel.BackupServer.Port = _backupPortNumber.Value;
                }
            }
            // The backup APN parameters are written only on dual-SIM-capable devices, matching
            // where they are loaded and shown.
            if (_context.CurrentContext.Properties.Support.DualSim)
            {
                _memoryMapService.SetParam<TalrolorBackupNameApn>(config, _backupApnName.ObservableValue);
                _memoryMapService.SetParam<TalrolorBackupUseIdApn>(config, _backupApnUserId.ObservableValue);
                _memoryMapService.SetParam<TalrolorBackupUserPasswordApn>(config, _backupApnUserPassword.Value);
            }
            
            // The selection is read in the item's custom value type (seconds), converted to
            // ten-millisecond units and cast to uint for the memory map.
            var testPeriodValue = _testEventsPeriod.SelectedValueInCustomValueType.Value;
            _memoryMapService.SetParam<TalrolorGprsTestPeriod>(config, (uint)Converters.SecondsToTenMiliseconds(testPeriodValue));
            
            var intervalBetweenSubsequentConnectionAttemptsValue = _primaryIntervalBetweenSubsequentConnectionAttempts.SelectedValueInCustomValueType.Value;
            _memoryMapService.SetParam<TalrolorServerIntervalBetweenConnectionAttempts>(config, (uint)Converters.SecondsToTenMiliseconds(intervalBetweenSubsequentConnectionAttemptsValue));
            // The slider value is written as-is, so it stays within the slider's 1 to 100 bounds.
            _memoryMapService.SetParam<TalrolorConectionAttemptsBeforeSwichingToServerBackup>(config, (uint)_primaryNumberOfConnectionAttempts.Value);
            
            // Read-modify-write: only the primary-first flag is changed, so the other global
            // options already in the config are kept.
            var options = _memoryMapService.GetParam<TalrolorGlobalOptions>(config);
            options.IsNotConnectPrimaryServerFirstGprs = !_primaryAlwaysTryToConnectToPrimaryServer.Checked;
            _memoryMapService.SetParam(config, options);

            var backupIntervalBetweenSubsequentConnectionAttemptsValue = _backupIntervalBetweenSubsequentConnectionAttempts.SelectedValueInCustomValueType.Value;
            _memoryMapService.SetParam<TalrolorServerBackupIntervalBetweenConnectionAttempts>(config, (uint)Converters.SecondsToTenMiliseconds(backupIntervalBetweenSubsequentConnectionAttemptsValue));
            _memoryMapService.SetParam<TalrolorConectionAttemptsBeforeSwichingToServerPrimary>(config, (uint)_backupNumberOfConnectionAttempts.Value);
            // The disconnect time is converted the same way, whether it came from a preset or a
            // custom entry.
            var backupDisconnectValue = _backupDisconnectAfter.SelectedValueInCustomValueType.Value;
            _memoryMapService.SetParam<TalrolorDisconnectBackupServerAfterTime>(config, (uint)Converters.SecondsToTenMiliseconds(backupDisconnectValue));
            // WatchdogAssistant turns the checkbox, timeout and reset items back into GPRS
            // watchdog settings, reversing what Initialize loaded.
            var watchdogParams =
                WatchdogAssistant.GetWatchdogParams<TalrolorWatchdogSettingsParam, TalrolorWatchdogTimeoutParam, TalrolorWatchdogOptionsParam>(WatchdogType.Gprs, _isGprsWatchdog, _gprsReactAfterInactivityTime, _resetDevice);
            _memoryMapService.SetParam(config, watchdogParams);
            _logger.Info($"{this} updated context");
        }

        /// <summary>
        /// A null ChannelsToClear list makes the condition false, so the message is ignored unless
        /// it explicitly names the cellular channel type.
        /// </summary>
        private void ClearChannelFromMap(ClearChannelFromMapMessage message)
        {
            if (message.ChannelsToClear?.Contains(ChannelType) == true)
            {
                ClearChannelFromMap(message.Device);
            }
        }

        /// <summary>
        /// Zeroes the cellular priority and blanks both server addresses and ports. APN, timing and
        /// watchdog parameters are left unchanged.
        /// </summary>
        private void ClearChannelFromMap(IDevice device)
        {
            _memoryMapService.SetParam<TalrolorCellularNetworkPriority>(device.Config, 0);
            _memoryMapService.SetParam<TalrolorCellularNetworkPrimaryServerAddress>(device.Config, string.Empty);
            _memoryMapService.SetParam<TalrolorCellularNetworkPrimaryServerPortNumber>(device.Config, string.Empty);
            _memoryMapService.SetParam<TalrolorGprsServerBackupAddress>(device.Config, string.Empty);
            _memoryMapService.SetParam<TalrolorGprsServerBackupPortNumber>(device.Config, string.Empty);
        }
    }
}
