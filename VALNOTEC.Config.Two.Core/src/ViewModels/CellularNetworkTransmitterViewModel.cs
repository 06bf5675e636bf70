/*
 * Presents the cellular network transmitter settings as a tree of list-item models, loads them
 * from the device memory map and writes them back. The constructor builds every item and nests
 * them under three top-level groups exposed as ServersGroup, ConnectionGroup and LinkControlGroup.
 * It then wires change callbacks and subscribes to messenger messages: Initialize fills the items
 * from the current config, Validate and Search report on them, and ClearChannelFromMap blanks the
 * channel's memory-map entries. ViewAppearing relabels items for single or dual SIM and swaps
 * _channel for the device's cellular monitoring channel. From then on, address, port and
 * backup-state edits are mirrored into that channel. UpdateContext writes the items back into a
 * device config; it, Search and Validate do nothing unless IsShown is true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Domain.ConnectionChannel.ConnectionChannelTypes;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap.Parameters.Transmitter.CustomParams;
using Application.Core.Domain.MemoryMap.Params.ParamTypes.CustomParams;
using Application.Core.Domain.Monitoring;
using Application.Core.Factories;
using Application.Core.Models;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Services;
using Application.Core.Utils;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Core.Messages;
using DataContext = Application.Core.DataContext;
using MemoryMap = Application.Core.Domain.MemoryMap;
using ConfigurationMessages = VALNOTEC.Config.Two.Core.Messages.ConfigurationMessages;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    /// <summary>
    /// Acts both as the editor for the cellular channel (IConnectionChannel, with a fixed
    /// ChannelType) and as a context updater that copies edited values into a device configuration
    /// through the memory-map service.
    /// </summary>
    public class CellularNetworkTransmitterViewModel : BaseViewModel, IConnectionChannel, IContextUpdater
    {
        /// <summary>
        /// The three top-level groups are the only settable item fields, exposed as bindable
        /// properties through SetProperty; every nested item below is readonly and reached only
        /// through these groups' Items lists.
        /// </summary>
        private GroupListItemModel _serversGroup;
        private GroupListItemModel _connectionServerGroup;
        private GroupListItemModel _linkControlServerGroup;
        private readonly HeaderListItemModel _primaryServerGroup;
        private readonly TextListItemModel _primaryAddress;
        private readonly TextNumericPortListItemModel _primaryPortNumber;
        private readonly HeaderListItemModel _primaryApnGroup;
        private readonly TextListItemModel _primaryApnName;
        private readonly TextListItemModel _primaryApnUserId;
        private readonly TextListItemModel _networkParameterDns1;
        private readonly TextListItemModel _networkParameterDns2;
        private readonly PasswordTextListItemModel _primaryApnUserPassword;
        /// <summary>
        /// A checkable item rather than a plain header. Its Checked state decides whether the
        /// backup server is active on the channel and whether all backup-related items, including
        /// those in the connection group, are visible.
        /// </summary>
        private readonly CheckableListItemModel _backupServerGroup;
        private readonly TextListItemModel _backupAddress;
        private readonly TextNumericPortListItemModel _backupPortNumber;
        /// <summary>
        /// Shown in seconds in the UI, but stored in the memory map in ten-millisecond units;
        /// Initialize and UpdateContext do the conversion in both directions.
        /// </summary>
        private readonly ComboBoxTimeItemModel _testEventsPeriod;
        private readonly HeaderListItemModel _connectionPrimaryServerGroup;
        private readonly ComboBoxTimeItemModel _primaryIntervalBetweenSubsequentConnectionAttempts;
        private readonly SliderListItemModel _primaryNumberOfConnectionAttempts;
        /// <summary>
        /// Lives in the primary connection header, yet its visibility and checked state are driven
        /// by the backup server checkbox and the backup disconnect combobox.
        /// </summary>
        private readonly CheckableListItemModel _primaryAlwaysTryToConnectToPrimaryServer;
        private readonly HeaderListItemModel _connectionBackupServerGroup;
        private readonly ComboBoxTimeItemModel _backupIntervalBetweenSubsequentConnectionAttempts;
        private readonly SliderListItemModel _backupNumberOfConnectionAttempts;
        private readonly ComboBoxTimeItemModel _backupDisconnectAfter;
        /// <summary>
        /// Parent checkbox whose Items are the reaction time and the reset option;
        /// WatchdogAssistant reads and writes all three together as one GPRS watchdog setting.
        /// </summary>
        private readonly CheckableListItemModel _isGprsWatchdog;
        private readonly ComboBoxTimeItemModel _gprsReactAfterInactivityTime;
        private readonly CheckableListItemModel _resetDevice;
        private readonly HeaderListItemModel _backupApnGroup;
        private readonly TextListItemModel _backupApnName;
        private readonly TextListItemModel _backupApnUserId;
        private readonly PasswordTextListItemModel _backupApnUserPassword;
        /// <summary>
        /// Not readonly. It starts as a new channel object not attached to any device and is
        /// replaced by the device's cellular monitoring channel in ViewAppearing and UpdateContext.
        /// The change callbacks read this field each time they run, so they write into whichever
        /// channel is current.
        /// </summary>
        private CellularNetworkChannel _channel;
        private readonly IMemoryMapService _memoryMapService;
        private readonly DataContext.IDataContext _context;

        public GroupListItemModel ServersGroup
        {
            get { return _serversGroup; }
            set { SetProperty(ref _serversGroup, value); }
        }

        public GroupListItemModel ConnectionGroup
        {
            get { return _connectionServerGroup; }
            set { SetProperty(ref _connectionServerGroup, value); }
        }

        public GroupListItemModel LinkControlGroup
        {
            get { return _linkControlServerGroup; }
            set { SetProperty(ref _linkControlServerGroup, value); }
        }

        /// <summary>
        /// Nothing in this class sets it. While it is false, Search, Validate and UpdateContext
        /// return without doing anything, so a hidden channel neither reports errors nor overwrites
        /// the config.
        /// </summary>
        public bool IsShown { get; set; }

        /// <summary>
        /// Fixed value, compared against the message's list in ClearChannelFromMap to decide
        /// whether this view model must clear its memory-map entries.
        /// </summary>
        public ChannelType ChannelType { get { return ChannelType.CellularNetwork; } }

        /// <summary>
        /// The order matters. All items must exist before InitializeGroups puts them into groups
        /// and before AddActions attaches callbacks to them. _channel must be set before any
        /// callback can run. The subscriptions come last, so no message can reach a half-built
        /// object. InitializeGroups reads _context.CurrentContext, so a current context must
        /// already be set when this runs.
        /// </summary>
        public CellularNetworkTransmitterViewModel(IMemoryMapService memoryMapService, DataContext.IDataContext context)
        {
            _serversGroup = new GroupListItemModel { Text = Resource.Servers };
            _connectionServerGroup = new GroupListItemModel { Text = Resource.Connection };
            _linkControlServerGroup = new GroupListItemModel { Text = Resource.CommunicationStability };
            _primaryServerGroup = new HeaderListItemModel { Text = Resource.PrimaryServer };
            _primaryAddress = new TextListItemModel(31)
            {
                Text = Resource.Address,
                ValueRegexAction = Functions.IsValidBasicText,
                Hint = Resource.ServerAddressHint
            };
            _primaryApnGroup = new HeaderListItemModel { Text = Resource.APNParameters };
            _primaryApnName = new TextListItemModel(31)
            {
                Text = Resource.APN,
                Hint = Resource.APNNameHint
            };
            _primaryApnUserId = new TextListItemModel(31)
            {
                Text = Resource.UserId,
                Hint = Resource.APNUserIdHint
            };
            _networkParameterDns1 = new TextListItemModel(15)
            {
                Text = Resource.DNS1,
                Hint = Resource.DNS1Hint
            };
            _networkParameterDns2 = new TextListItemModel(15)
            {
                Text = Resource.DNS2,
                Hint = Resource.DNS2Hint
            };
            _backupServerGroup = new CheckableListItemModel { Text = Resource.BackupServer };
            _backupAddress = new TextListItemModel(31)
            {
                Text = Resource.Address,
                ValueRegexAction = Functions.IsValidBasicText,
                Hint = Resource.ServerAddressHint
            };
            // The preset list comes from TimeElementFactory. A custom value is entered through the
            // nested numeric selector, limited to 20 to 259200 seconds, and is kept in seconds
            // because CustomValueType is SEC.
            _testEventsPeriod = new ComboBoxTimeItemModel
            {
                Text = Resource.TestEventsPeriod,
                ComboBoxItems = TimeElementFactory.TestEventsPeriodCellularElements.Cast<object>().ToList(),
                CustomValueSelector = new NumericListItemModel
                {
                    Text = Resource.TestEventsPeriod,
                    Min = 20,
                    Max = 259200,
                    Sufix = Resource.UnitSecondSufix
                },
                CustomValueType = TimeValue.TimeType.SEC
            };
            _connectionPrimaryServerGroup = new HeaderListItemModel { Text = Resource.PrimaryServer };
            // The primary and backup interval comboboxes share the same preset list and the same
            // custom range of 70 to 1275 seconds. They differ only in which memory-map parameter
            // they are loaded from and saved to.
            _primaryIntervalBetweenSubsequentConnectionAttempts = new ComboBoxTimeItemModel
            {
                Text = Resource.IntervalBetweenSubsequentConnectionAttempts,
                ComboBoxItems = TimeElementFactory.SubsequentConnectionsIntervalCellularElements.Cast<object>().ToList(),
                CustomValueSelector = new NumericListItemModel
                {
                    Text = Resource.IntervalBetweenSubsequentConnectionAttempts,
                    Min = 70,
                    Max = 1275,
                    Sufix = Resource.UnitSecondSufix
                },
                CustomValueType = TimeValue.TimeType.SEC
            };
            // The slider is limited to 1 to 100. The backup slider uses the same bounds, and
            // Initialize replaces a stored 0 for the backup counter with the parameter's default.
            _primaryNumberOfConnectionAttempts = new SliderListItemModel
            {
                Text = Resource.SIMNumberOfConnectionAttemptsBeforeSwitchingToBackupServer,
                Min = 1,
                Max = 100
            };
            _primaryAlwaysTryToConnectToPrimaryServer = new CheckableListItemModel { Text = Resource.SIMAlwaysTryToConnectToPrimaryServerAtFirst };
            // Starts hidden; the backup server checkbox callback shows it only while a backup
            // server is enabled.
            _connectionBackupServerGroup = new HeaderListItemModel { Text = Resource.BackupServer, IsVisible = false };
            _backupIntervalBetweenSubsequentConnectionAttempts = new ComboBoxTimeItemModel
            {
                Text = Resource.IntervalBetweenSubsequentConnectionAttempts,
                ComboBoxItems = TimeElementFactory.SubsequentConnectionsIntervalCellularElements.Cast<object>().ToList(),
                CustomValueSelector = new NumericListItemModel
                {
                    Text = Resource.IntervalBetweenSubsequentConnectionAttempts,
                    Min = 70,
                    Max = 1275,
                    Sufix = Resource.UnitSecondSufix
                },
                CustomValueType = TimeValue.TimeType.SEC
            };
            _backupNumberOfConnectionAttempts = new SliderListItemModel
            {
                Text = Resource.SIMNumberOfConnectionAttemptsBeforeSwitchingToPrimaryServer,
                Min = 1,
                Max = 100
            };
            // Hidden at start, like the backup connection header. Custom values run from 15 to
            // 86400 seconds. A stored 0 is shown as the INACTIVE preset rather than as a custom
            // value.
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
            _isGprsWatchdog = new CheckableListItemModel { Text = Resource.MonitorEventState__StateGeneral__GPRS_WATCHDOG };
            // Unlike the other time comboboxes it has no custom value selector and works in
            // minutes, so only the presets from WatchdogElements can be chosen.
            _gprsReactAfterInactivityTime = new ComboBoxTimeItemModel
            {
                Text = Resource.AfterTime,
                ComboBoxItems = TimeElementFactory.WatchdogElements.Cast<object>().ToList(),
                CustomValueType = TimeValue.TimeType.MIN
            };
            _resetDevice = new CheckableListItemModel { Text = Resource.DeviceReset };
            _backupApnGroup = new HeaderListItemModel { Text = Resource.APNParameters };
            // The backup APN items have no hints. They are placed in the tree and loaded or saved
            // only when the device type supports dual SIM.
            _backupApnName = new TextListItemModel(31) { Text = Resource.APN };
            _backupApnUserId = new TextListItemModel(31) { Text = Resource.UserId };
            _memoryMapService = memoryMapService;
            _context = context;
            Title = Resource.CellularNetwork;
            // These four items take _messenger, a base-class field, in their constructors, so they
            // are built in a separate block after the plain items and the Title assignment.
            _primaryApnUserPassword = new PasswordTextListItemModel(31, _messenger)
            {
                Text = Resource.UserPassword,
                CanPeek = true,
                IsNumericOnly = false,
                Hint = Resource.EnterPassword
            };
            _primaryPortNumber = new TextNumericPortListItemModel(5, _messenger)
            {
                Text = Resource.Port,
                ValueRegexAction = Functions.IsValidPort,
                Hint = Resource.PortNumberHint
            };
            _backupPortNumber = new TextNumericPortListItemModel(5, _messenger)
            {
                Text = Resource.Port,
                ValueRegexAction = Functions.IsValidPort,
                Hint = Resource.PortNumberHint
            };
            _backupApnUserPassword = new PasswordTextListItemModel(31, _messenger)
            {
                Text = Resource.UserPassword,
                CanPeek = true,
                IsNumericOnly = false,
                Hint = Resource.EnterPassword
            };
            _channel = new CellularNetworkChannel();
            InitializeGroups();
            AddActions();
            // Each subscription token is kept in _subscriptionTokens. NewConfigurationMessage
            // reloads every item, ValidateMessage and SearchMessage collect results from this
            // channel, and ClearChannelFromMapMessage wipes the channel's address fields in a
            // given device's config.
            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize));
            _subscriptionTokens.Add(_messenger.Subscribe<ValidateMessage>(Validate));
            _subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search));
            _subscriptionTokens.Add(_messenger.Subscribe<ConfigurationMessages.ClearChannelFromMapMessage>(ClearChannelFromMap));
        }

        /// <summary>
        /// Builds one result group headed by this view model's Title and lets SearchAssistant add
        /// matches from the servers, connection and link-control trees, in that order. The group is
        /// appended to the message whenever the view is shown, whether or not anything in it
        /// matched.
        /// </summary>
        private void Search(SearchMessage message)
        {
            if (IsShown)
            {
                var group = new SearchedElementsGroup { Header = Title };

                SearchAssistant.AddGroup(this, _serversGroup, group, message.SearchText);
                SearchAssistant.AddGroup(this, _connectionServerGroup, group, message.SearchText);
                SearchAssistant.AddGroup(this, _linkControlServerGroup, group, message.SearchText);

                message.SearchElementsGroups.Add(group);
            }
        }

        /// <summary>
        /// Shows or hides the backup APN header and its three children together, so the header is
        /// never visible without its fields and the fields never without their header.
        /// </summary>
        private void ChangeBackupApnVisibility(bool isVisible)
        {
            _backupApnGroup.IsVisible = isVisible;
            _backupApnName.IsVisible = isVisible;
            _backupApnUserId.IsVisible = isVisible;
            _backupApnUserPassword.IsVisible = isVisible;
        }

        /// <summary>
        /// Only the server addresses and ports are checked. Each failure is recorded under a path
        /// label such as the channel name followed by the primary or backup server name, with this
        /// view model passed along as the owner of the failing field.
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
        /// Wires the change callbacks. The backup checkbox and the backup disconnect combobox drive
        /// visibility and the primary-first option, while the four address and port fields copy
        /// their values straight into the current _channel as they change.
        /// </summary>
        private void AddActions()
        {
            // Checking the backup server marks the channel's backup as active and shows its
            // address, port and connection settings; unchecking hides them all again. The backup
            // APN items appear only when the device type supports dual SIM and the connected
            // device actually is dual SIM.
            _backupServerGroup.ChangeStateAction = () =>
            {
                bool isBackupServerActive = _backupServerGroup.Checked;
                _channel.BackupServer.IsActive = _backupServerGroup.Checked;
                _backupAddress.IsVisible = _backupServerGroup.Checked;
                _backupPortNumber.IsVisible = _backupServerGroup.Checked;
                if (_context.CurrentContext.Properties.Support.DualSim)
                {
                    ChangeBackupApnVisibility(isBackupServerActive && _context.ObservableDevice.IsDualSim);
                }
                _connectionBackupServerGroup.IsVisible = _backupServerGroup.Checked;
                _primaryNumberOfConnectionAttempts.IsVisible = _backupServerGroup.Checked;
                _primaryAlwaysTryToConnectToPrimaryServer.IsVisible = _backupServerGroup.Checked;
                _backupIntervalBetweenSubsequentConnectionAttempts.IsVisible = _backupServerGroup.Checked;
                _backupNumberOfConnectionAttempts.IsVisible = _backupServerGroup.Checked;
                _backupDisconnectAfter.IsVisible = _backupServerGroup.Checked;
                // When the backup server is switched on, the primary-first option follows the
                // disconnect setting. For example, a selected disconnect value of 0 leaves it
                // unchecked, while any nonzero value checks it.
                if (isBackupServerActive)
                {
                    _primaryAlwaysTryToConnectToPrimaryServer.Checked = _backupDisconnectAfter.SelectedValueObservable.Value != 0;
                }
            };
            // Any change of the backup disconnect time forces the primary-first option on,
            // whatever its previous state.
            _backupDisconnectAfter.ChangeStateAction = () =>
            {
                _primaryAlwaysTryToConnectToPrimaryServer.Checked = true;
            };
            // These lambdas read _channel when they run, not when they are created. After
            // ViewAppearing has swapped in the device's channel, edits land on that channel rather
            // than on the object built in the constructor.
            _primaryAddress.ChangeStateAction = () => _channel.PrimaryServer.Address = _primaryAddress.Value;
            _primaryPortNumber.ChangeStateAction = () => _channel.PrimaryServer.Port = _primaryPortNumber.Value;
            _backupAddress.ChangeStateAction = () => _channel.BackupServer.Address = _backupAddress.Value;
            _backupPortNumber.ChangeStateAction = () => _channel.BackupServer.Port = _backupPortNumber.Value;
        }

        /// <summary>
        /// Builds the item tree. Servers holds the primary header (address, port, APN group) and
        /// the backup checkbox (address, port, and the backup APN group on dual-SIM capable types).
        /// Connection holds the test period and the primary and backup connection headers. Link
        /// control holds the watchdog checkbox with its two children.
        /// </summary>
        private void InitializeGroups()
        {
            _primaryApnGroup.Items = new List<ListItemModel>
            {
                _primaryApnName,
                _primaryApnUserId,
                _primaryApnUserPassword
            };
            _backupApnGroup.Items = new List<ListItemModel>
            {
                _backupApnName,
                _backupApnUserId,
                _backupApnUserPassword
            };
            // The DNS fields join the primary APN group only when the device type supports DNS.
            // Initialize and UpdateContext check the same flag, so the fields are never loaded or
            // saved when they are not shown.
            if (_context.CurrentContext.Properties.Support.DNS)
            {
                _primaryApnGroup.Items.Add(_networkParameterDns1);
                _primaryApnGroup.Items.Add(_networkParameterDns2);
            }
            _primaryServerGroup.Items = new List<ListItemModel>
            {
                _primaryAddress,
                _primaryPortNumber,
                _primaryApnGroup
            };
            _backupServerGroup.Items = new List<ListItemModel>
            {
                _backupAddress,
                _backupPortNumber
            };
            if (_context.CurrentContext.Properties.Support.DualSim)
            {
                _backupServerGroup.Items.Add(_backupApnGroup);
            }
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
            _isGprsWatchdog.Items = new List<ListItemModel>
            {
                _gprsReactAfterInactivityTime,
                _resetDevice
            };
            LinkControlGroup.Items = new List<ListItemModel>
            {
                _isGprsWatchdog
            };
        }

        /// <summary>
        /// Runs whenever the view appears. It refreshes backup APN visibility and relabels the
        /// server headers and connection texts for the connected device, then re-attaches _channel
        /// to the device's cellular monitoring channel.
        /// </summary>
        public override void ViewAppearing()
        {
            bool isDualSim = _context.ObservableDevice.IsDualSim;
            if (_context.CurrentContext.Properties.Support.DualSim)
            {
                ChangeBackupApnVisibility(isDualSim && _backupServerGroup.Checked);
            }
            // Within each branch the conditional always gives the same result. On a dual-SIM
            // device the headers come from SIMServerTemplate with "{0}" replaced by SIM1 or SIM2.
            // Otherwise they come from the primary or backup template with "{0}" removed.
            if (isDualSim)
            {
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
                _primaryServerGroup.Text = Resource.PrimaryServerTemplate.Replace("{0}", isDualSim ? "(" + Resource.SIM1 + ")" : string.Empty);
                _backupServerGroup.Text = Resource.BackupServerTemplate.Replace("{0}", isDualSim ? "(" + Resource.SIM2 + ")" : string.Empty);
                _connectionPrimaryServerGroup.Text = Resource.PrimaryServerTemplate.Replace("{0}", isDualSim ? "(" + Resource.SIM1 + ")" : string.Empty);
                _connectionBackupServerGroup.Text = Resource.BackupServerTemplate.Replace("{0}", isDualSim ? "(" + Resource.SIM2 + ")" : string.Empty);
                _primaryNumberOfConnectionAttempts.Text = Resource.NumberOfConnectionAttemptsBeforeSwitchingToBackupServer;
                _backupNumberOfConnectionAttempts.Text = Resource.NumberOfConnectionAttemptsBeforeSwitchingToPrimaryServer;
                _primaryAlwaysTryToConnectToPrimaryServer.Text = Resource.AlwaysTryToConnectToPrimaryServerAtFirst;
            }
            // SingleOrDefault expects at most one cellular channel among the device's monitoring
            // channels; more than one would throw here.
            _channel = (CellularNetworkChannel)_context.ObservableDevice.MonitoringChannels.SingleOrDefault(e => e.Type == ChannelType.CellularNetwork);
        }

        /// <summary>
        /// Fills every item from the current context's config, not from the message's contents.
        /// Values that are stored in ten-millisecond units are converted to seconds before being
        /// loaded into the time comboboxes.
        /// </summary>
        public void Initialize(NewConfigurationMessage message)
        {
            MemoryMap.Config config = _context.CurrentContext.Config;
            _primaryAddress.Value = _memoryMapService.GetParam<MemoryMap.TransmitterCellularNetworkPrimaryServerAddress>(config).Value;
            // The stored port text is normalised through long.TryParse. For example, "0080" loads
            // as "80", and text that is not a number loads as an empty field.
            _primaryPortNumber.Value = long.TryParse(_memoryMapService.GetParam<MemoryMap.TransmitterCellularNetworkPrimaryServerPortNumber>(config).Value, out long v) ? v.ToString() : string.Empty;
            _primaryApnName.Value = _memoryMapService.GetParam<MemoryMap.TransmitterPrimaryNameApn>(config).Value;
            _primaryApnUserId.Value = _memoryMapService.GetParam<MemoryMap.TransmitterPrimaryUseIdApn>(config).Value;
            _primaryApnUserPassword.Value = _memoryMapService.GetParam<MemoryMap.TransmitterPrimaryUserPasswordApn>(config).Value;
            if (_context.CurrentContext.Properties.Support.DNS)
            {
                _networkParameterDns1.Value = _memoryMapService.GetParam<MemoryMap.TransmitterCellularNetworkNetworkParametersDns1>(config).Value;
                _networkParameterDns2.Value = _memoryMapService.GetParam<MemoryMap.TransmitterCellularNetworkNetworkParametersDns2>(config).Value;
            }
            _backupAddress.Value = _memoryMapService.GetParam<MemoryMap.TransmitterGprsServerBackupAddress>(config).Value;
            _backupPortNumber.Value = long.TryParse(_memoryMapService.GetParam<MemoryMap.TransmitterGprsServerBackupPortNumber>(config).Value, out long w) ? w.ToString() : string.Empty;
            if (_context.CurrentContext.Properties.Support.DualSim)
            {
                _backupApnName.Value = _memoryMapService.GetParam<MemoryMap.TransmitterBackupNameApn>(config).Value;
                _backupApnUserId.Value = _memoryMapService.GetParam<MemoryMap.TransmitterBackupUseIdApn>(config).Value;
                _backupApnUserPassword.Value = _memoryMapService.GetParam<MemoryMap.TransmitterBackupUserPasswordApn>(config).Value;
            }
            // The backup server counts as enabled exactly when a backup address is stored. This
            // runs after the address is loaded because it depends on that value.
            _backupServerGroup.Checked = _backupAddress.Value != string.Empty;
            double testPeriod = Converters.TenMilisecondsToSeconds(_memoryMapService.GetParam<MemoryMap.TransmitterGprsTestPeriod>(config).Value);
            _testEventsPeriod.LoadValueFrom(testPeriod, false);
            double primaryServerInterval = Converters.TenMilisecondsToSeconds(_memoryMapService.GetParam<MemoryMap.TransmitterServerIntervalBetweenConnectionAttempts>(config).Value);
            _primaryIntervalBetweenSubsequentConnectionAttempts.LoadValueFrom(primaryServerInterval, false);
            _primaryNumberOfConnectionAttempts.Value = _memoryMapService.GetParam<MemoryMap.TransmitterConectionAttemptsBeforeSwichingToServerBackup>(config).Value;
            MemoryMap.TransmitterGlobalOptions transmitterGlobalOptions = _memoryMapService.GetParam<MemoryMap.TransmitterGlobalOptions>(config);
            // The primary-first flag is one bit of the shared global options parameter, read here
            // from the whole options object.
            _primaryAlwaysTryToConnectToPrimaryServer.Checked = transmitterGlobalOptions.IsconnectPrimaryServerFirstGprs;
            double backupServerInterval = Converters.TenMilisecondsToSeconds(_memoryMapService.GetParam<MemoryMap.TransmitterServerBackupIntervalBetweenConnectionAttempts>(config).Value);
            // Stored zeros are replaced with usable values. A backup interval of 0 selects the
            // SEC_20 preset, a backup attempt counter of 0 becomes the parameter's Default, and a
            // disconnect time of 0 selects INACTIVE.
            if (backupServerInterval == 0)
            {
                _backupIntervalBetweenSubsequentConnectionAttempts.SelectedItem = TimeElement.SEC_20;
            }
            else
            {
                _backupIntervalBetweenSubsequentConnectionAttempts.LoadValueFrom(backupServerInterval, false);
            }
            uint backupServerCounter = _memoryMapService.GetParam<MemoryMap.TransmitterConectionAttemptsBeforeSwichingToServerPrimary>(config).Value;
            _backupNumberOfConnectionAttempts.Value = backupServerCounter == 0 ? MemoryMap.TransmitterConectionAttemptsBeforeSwichingToServerPrimary.Default : backupServerCounter;
            double backupDisconnect = Converters.TenMilisecondsToSeconds(_memoryMapService.GetParam<MemoryMap.TransmitterDisconnectBackupServerAfterTime>(config).Value);
            if (backupDisconnect == 0)
            {
                _backupDisconnectAfter.SelectedItem = TimeElement.INACTIVE;
            }
            else
            {
                _backupDisconnectAfter.LoadValueFrom(backupDisconnect, false);
            }
            // The GPRS watchdog settings are read as one custom parameter selected by
            // WatchdogType.Gprs, and the assistant spreads them over the checkbox, the time
            // combobox and the reset option.
            TransmitterWatchdogSettingsParam gprsWatchdog = _memoryMapService.GetParam<MemoryMap.Parameters.Transmitter.CustomParams.TransmitterWatchdogSettingsParam>(config, WatchdogType.Gprs);
            Utils.WatchdogAssistant.SetWatchdogControls(_isGprsWatchdog, _gprsReactAfterInactivityTime, _resetDevice, gprsWatchdog);
        }

        /// <summary>
        /// Writes the items into the given device's config. The presence check and _channel,
        /// however, come from _context.ObservableDevice, which may be a different object from
        /// device. When validates is false, every field is written without checking.
        /// </summary>
        public void UpdateContext(IDevice device, bool validates = true)
        {
            if (IsShown)
            {
                // When the device has no cellular channel, a detached placeholder channel is used,
                // so the BackupServer writes below do not reach any device channel.
                _channel = (CellularNetworkChannel)_context.ObservableDevice.MonitoringChannels.SingleOrDefault(e => e.Type == ChannelType.CellularNetwork) ?? new CellularNetworkChannel();
                MemoryMap.Config config = device.Config;
                // If the device has a cellular channel, the primary address and port are saved
                // only when both pass validation, and are then mirrored into the channel. Without
                // a cellular channel, both are written as empty strings.
                if (_context.ObservableDevice.MonitoringChannels.Count(e => e.Type == ChannelType.CellularNetwork) > 0)
                {
                    if (!validates || ValidatorAssistant.AllFieldsValidates(_primaryAddress, _primaryPortNumber))
                    {
                        _memoryMapService.SetParam<MemoryMap.TransmitterCellularNetworkPrimaryServerAddress>(config, _primaryAddress.Value);
                        // Ports are saved in normalised form: an empty field stays empty, and
                        // "0080" is saved as "80".
                        _memoryMapService.SetParam<MemoryMap.TransmitterCellularNetworkPrimaryServerPortNumber>(config, string.IsNullOrEmpty(_primaryPortNumber.Value) ? "" : long.Parse(_primaryPortNumber.Value).ToString());
                        _channel.PrimaryServer.Address = _primaryAddress.Value;
                        _channel.PrimaryServer.Port = _primaryPortNumber.Value;
                    }
                }
                else
                {
                    _memoryMapService.SetParam<MemoryMap.TransmitterCellularNetworkPrimaryServerAddress>(config, string.Empty);
                    _memoryMapService.SetParam<MemoryMap.TransmitterCellularNetworkPrimaryServerPortNumber>(config, string.Empty);
                }
                // The APN name, user and password are always written, even when the primary
                // address and port were skipped because validation failed.
                _memoryMapService.SetParam<MemoryMap.TransmitterPrimaryNameApn>(config, _primaryApnName.Value);
                _memoryMapService.SetParam<MemoryMap.TransmitterPrimaryUseIdApn>(config, _primaryApnUserId.Value);
                _memoryMapService.SetParam<MemoryMap.TransmitterPrimaryUserPasswordApn>(config, _primaryApnUserPassword.Value);
                if (_context.CurrentContext.Properties.Support.DNS)
                {
                    _memoryMapService.SetParam<MemoryMap.TransmitterCellularNetworkNetworkParametersDns1>(config, _networkParameterDns1.Value);
                    _memoryMapService.SetParam<MemoryMap.TransmitterCellularNetworkNetworkParametersDns2>(config, _networkParameterDns2.Value);
                }
                // The backup address and port are validated and saved independently, so one valid
                // field is stored even when the other is rejected.
                _channel.BackupServer.IsActive = _backupServerGroup.Checked;
                if (!validates || ValidatorAssistant.FieldValidates(_backupAddress))
                {
                    _memoryMapService.SetParam<MemoryMap.TransmitterGprsServerBackupAddress>(config, _backupAddress.Value);
                    _channel.BackupServer.Address = _backupAddress.Value;
                }
                if (!validates || ValidatorAssistant.FieldValidates(_backupPortNumber))
                {
                    _memoryMapService.SetParam<MemoryMap.TransmitterGprsServerBackupPortNumber>(config, string.IsNullOrEmpty(_backupPortNumber.Value) ? "" : long.Parse(_backupPortNumber.Value).ToString());
                    _channel.BackupServer.Port = _backupPortNumber.Value;
                }
                if (_context.CurrentContext.Properties.Support.DualSim)
                {
                    _memoryMapService.SetParam<MemoryMap.TransmitterBackupNameApn>(config, _backupApnName.Value);
                    _memoryMapService.SetParam<MemoryMap.TransmitterBackupUseIdApn>(config, _backupApnUserId.Value);
                    _memoryMapService.SetParam<MemoryMap.TransmitterBackupUserPasswordApn>(config, _backupApnUserPassword.Value);
                }
                // Each time combobox reports its value in seconds, which is converted back to
                // ten-millisecond units and cast to uint before storing.
                double testPeriod = _testEventsPeriod.SelectedValueInCustomValueType.Value;
                _memoryMapService.SetParam<MemoryMap.TransmitterGprsTestPeriod>(config, (uint)Converters.SecondsToTenMiliseconds(testPeriod));
                double primaryServerInterval = _primaryIntervalBetweenSubsequentConnectionAttempts.SelectedValueInCustomValueType.Value;
                _memoryMapService.SetParam<MemoryMap.TransmitterServerIntervalBetweenConnectionAttempts>(config, (uint)Converters.SecondsToTenMiliseconds(primaryServerInterval));
                _memoryMapService.SetParam<MemoryMap.TransmitterConectionAttemptsBeforeSwichingToServerBackup>(config, (uint)_primaryNumberOfConnectionAttempts.Value);
                // Read-modify-write: the current global options are loaded, only the primary-first
                // bit is changed, and the whole object is stored again, so the other options are
                // kept.
                MemoryMap.TransmitterGlobalOptions transmitterGlobalOptions = _memoryMapService.GetParam<MemoryMap.TransmitterGlobalOptions>(config);
                transmitterGlobalOptions.IsconnectPrimaryServerFirstGprs = _primaryAlwaysTryToConnectToPrimaryServer.Checked;
                _memoryMapService.SetParam(config, transmitterGlobalOptions);
                double backupServerInterval = _backupIntervalBetweenSubsequentConnectionAttempts.SelectedValueInCustomValueType.Value;
                _memoryMapService.SetParam<MemoryMap.TransmitterServerBackupIntervalBetweenConnectionAttempts>(config, (uint)Converters.SecondsToTenMiliseconds(backupServerInterval));
                _memoryMapService.SetParam<MemoryMap.TransmitterConectionAttemptsBeforeSwichingToServerPrimary>(config, (uint)_backupNumberOfConnectionAttempts.Value);
                double backupDisconnect = _backupDisconnectAfter.SelectedValueInCustomValueType.Value;
                _memoryMapService.SetParam<MemoryMap.TransmitterDisconnectBackupServerAfterTime>(config, (uint)Converters.SecondsToTenMiliseconds(backupDisconnect));
                // The assistant rebuilds the GPRS watchdog setting from the checkbox, the reaction
                // time and the reset option, and the result is written as one parameter.
                MemoryMap.Params.ParamTypes.CustomParams.WatchdogSettingsParam<MemoryMap.TransmitterWatchdogTimeoutParam, MemoryMap.TransmitterWatchdogOptionsParam> gprsWatchdog = Utils.WatchdogAssistant.GetWatchdogParams<MemoryMap.Parameters.Transmitter.CustomParams.TransmitterWatchdogSettingsParam, MemoryMap.TransmitterWatchdogTimeoutParam, MemoryMap.TransmitterWatchdogOptionsParam>(WatchdogType.Gprs, _isGprsWatchdog, _gprsReactAfterInactivityTime, _resetDevice);
                _memoryMapService.SetParam(config, gprsWatchdog);
                _logger.Info($"{ToString()} updated context");
            }
        }

        /// <summary>
        /// A null list of channels is treated as no match, so the config is touched only when the
        /// message names the cellular network channel.
        /// </summary>
        private void ClearChannelFromMap(ConfigurationMessages.ClearChannelFromMapMessage message)
        {
            if (message.ChannelsToClear?.Contains(ChannelType) ?? false)
            {
                ClearChannelFromMap(message.Device);
            }
        }

        /// <summary>
        /// Sets the channel priority to 0 and empties the primary and backup addresses and ports in
        /// the given device's config. APN, timing and watchdog parameters are left as they are.
        /// </summary>
        private void ClearChannelFromMap(IDevice device)
        {
            _memoryMapService.SetParam<MemoryMap.TransmitterCellularNetworkPriority>(device.Config, 0);
            _memoryMapService.SetParam<MemoryMap.TransmitterCellularNetworkPrimaryServerAddress>(device.Config, string.Empty);
            _memoryMapService.SetParam<MemoryMap.TransmitterCellularNetworkPrimaryServerPortNumber>(device.Config, string.Empty);
            _memoryMapService.SetParam<MemoryMap.TransmitterGprsServerBackupAddress>(device.Config, string.Empty);
            _memoryMapService.SetParam<MemoryMap.TransmitterGprsServerBackupPortNumber>(device.Config, string.Empty);
        }
    }
}
