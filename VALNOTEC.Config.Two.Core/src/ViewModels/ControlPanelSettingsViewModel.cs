/*
 * Presents a device's control panel settings as a tree of list item models and moves values
 * between the configuration memory map and those controls. A NewConfigurationMessage runs
 * Initialize, which reads typed parameters from the current config, fills the controls, removes
 * items the device's supported-property flags rule out, and then rewires the change handlers.
 * ViewAppearing reloads the network, APN and access-code-length fields each time the page shows.
 * UpdateContext writes the controls back into a device's config and skips fields that fail
 * validation unless told not to validate. Messenger subscriptions also answer validation, search
 * and access-code-length messages, and the Support and installer-mode state set during Initialize
 * decides which groups show, validate and save.
 */
namespace VALNOTEC.Config.Two.Core.ViewModels
{
    using Application.Core.Domain.Connection;
    using Application.Core.Domain.Device;
    using Application.Core.Domain.MemoryMap;
    using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
    using Application.Core.Domain.MemoryMap.Parameters.TALROLOR.CustomParams;
    using Application.Core.Domain.Monitoring;
    using Application.Core.Domain.Users;
    using Application.Core.Factories;
    using Application.Core.MvvmApp.Messages;
    using Application.Core.MvvmApp.Models;
    using Application.Core.MvvmApp.Models.ListModels;
    using Application.Core.MvvmApp.Utils;
    using Application.Core.MvvmApp.ViewModels;
    using Application.Core.Services;
    using Application.Core.Utils;
    using VALNOTEC.Config.Two.Core.Messages;
    using VALNOTEC.Config.Two.Core.Utils;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Application.Core.Domain.MemoryMap.Params.ParamTypes.CustomParams;

    /// <summary>
    /// Implements IContextUpdater through UpdateContext. The private fields are the individual
    /// controls, and the public group properties expose the roots of the control tree for binding.
    /// </summary>
    public class ControlPanelSettingsViewModel : BaseViewModel, IContextUpdater
    {
        /// <summary>
        /// Each group's Items list is filled once by InitializeGroups from the constructor.
        /// Initialize later only removes entries the device does not support, so a removed item
        /// stays out of its group for the life of this instance, even across later configurations.
        /// </summary>
        private GroupListItemModel _accessAndAuthorizationGroup = new GroupListItemModel { Text = Application.Core.Resources.Resource.AccessAndAuthorization };

        private GroupListItemModel _locksGroup = new GroupListItemModel { Text = Application.Core.Resources.Resource.Locks };

        /// <summary>
        /// Created without a caption; Initialize sets it to the keypad-and-remote text or the
        /// keypad-only text depending on Support.ControlPanelSettingsKeypadAndRemotesBothSupported.
        /// </summary>
        private GroupListItemModel _keypadGroup = new GroupListItemModel();

        private GroupListItemModel _lossOfWirelessDevicesGroup = new GroupListItemModel { Text = Application.Core.Resources.Resource.LossOfWirelessDevices };

        private GroupListItemModel _communicationStabilityGroup = new GroupListItemModel { Text = Application.Core.Resources.Resource.PowerSupplyAndCommunicationStability };

        private GroupListItemModel _outputChirpOptions = new GroupListItemModel { Text = Application.Core.Resources.Resource.WiredOutputsChirp };

        /// <summary>
        /// Set in Initialize when the current authorization type is Installer. It feeds the two
        /// computed visibility properties and also decides whether the communication parameters
        /// lock and the loss-of-wireless group are shown.
        /// </summary>
        private bool _isIntallerMode;

        /// <summary>
        /// The SIM PIN fields, like the other password and port fields, are assigned in the
        /// constructor because they need the inherited _messenger, which a field initializer cannot
        /// reference.
        /// </summary>
        private readonly PasswordTextListItemModel _simCard1Pin;

        private readonly PasswordTextListItemModel _simCard2Pin;

        /// <summary>
        /// Parent of the SIM 2 PIN and the inactive-card test checkbox. Its change handler copies
        /// the state into the observable device model, and Initialize removes it from the access
        /// group on devices without dual SIM, so its children leave the group along with it.
        /// </summary>
        private readonly CheckableListItemModel _isDualSim = new CheckableListItemModel { Text = Application.Core.Resources.Resource.UseBackupSimCard };

        private readonly CheckableListItemModel _isTestInactiveSimCard = new CheckableListItemModel { Text = Application.Core.Resources.Resource.TestInactiveSimCard };

        /// <summary>
        /// Hours between tests of the inactive card, 1 to 24. A stored zero means the test is off:
        /// Initialize then shows the parameter's default period and leaves the checkbox clear, and
        /// UpdateContext writes zero whenever that checkbox is clear.
        /// </summary>
        private readonly SliderListItemModel _testInactiveSimCardEveryPeriod = new SliderListItemModel()
        {
            Text = Application.Core.Resources.Resource.EveryPeriod,
            Min = 1,
            Max = 24,
            Sufix = Application.Core.Resources.Resource.UnitHourSufix,
            LargeChange = 3
        };

        /// <summary>
        /// Changing this checkbox runs CheckEnableEdit, which may ask for administrator access and
        /// flip the box back if access is refused.
        /// </summary>
        private readonly CheckableListItemModel _isUsersRemoteManagementEnable = new CheckableListItemModel { Text = Application.Core.Resources.Resource.UsersRemoteManagementEnable };

        /// <summary>
        /// Uses the HOUR custom type: Initialize passes the stored value through
        /// TenMilisecondsToHours before LoadValueFrom, and UpdateContext turns the selected hours
        /// back with HoursToTenMiliseconds.
        /// </summary>
        private readonly ComboBoxTimeItemModel _lossOfWirelessDevicesTimeToDetect = new ComboBoxTimeItemModel
        {
            Text = Application.Core.Resources.Resource.TimeToDetect,
            ComboBoxItems = new List<object>
            {
                    Application.Core.Models.TimeElement.INACTIVE,
                    Application.Core.Models.TimeElement.HOUR_1,
                    Application.Core.Models.TimeElement.HOUR_2,
                    Application.Core.Models.TimeElement.HOUR_3,
                    Application.Core.Models.TimeElement.HOUR_4,
                    Application.Core.Models.TimeElement.HOUR_5,
                    Application.Core.Models.TimeElement.HOUR_7,
                    Application.Core.Models.TimeElement.HOUR_8,
                    Application.Core.Models.TimeElement.HOUR_9,
                    Application.Core.Models.TimeElement.HOUR_11,
                    Application.Core.Models.TimeElement.HOUR_12,
                    Application.Core.Models.TimeElement.HOUR_13
            },
            CustomValueType = Application.Core.Models.TimeValue.TimeType.HOUR,
        };

        /// <summary>
        /// Holds the repeat slider as its child. It is checked on load only when the stored repeat
        /// period is above zero, and a clear box is saved as zero.
        /// </summary>
        private readonly CheckableListItemModel _isCyclicallySendingNotifications = new CheckableListItemModel { Text = Application.Core.Resources.Resource.RepeatNotification };

        /// <summary>
        /// Repeat period in hours, 2 to 24; a stored zero is displayed as the parameter's default
        /// period instead of an out-of-range value.
        /// </summary>
        private readonly SliderListItemModel _lossOfWirelessDevicesRepeatEvery = new SliderListItemModel()
        {
            Text = Application.Core.Resources.Resource.RepeatEvery,
            Min = 2,
            Max = 24,
            Sufix = Application.Core.Resources.Resource.UnitHourSufix,
            LargeChange = 3
        };

        /// <summary>
        /// Custom values are entered in milliseconds, 40 to 100000, through the nested numeric
        /// selector. Both chirp fields are loaded through TenMilisecondsToMiliseconds and saved
        /// through MilisecondsToTenMiliseconds.
        /// </summary>
        private readonly ComboBoxTimeItemModel _signalDuration = new ComboBoxTimeItemModel
        {
            Text = Application.Core.Resources.Resource.SignalDuration,
            ComboBoxItems = TimeElementFactory.SignalTimeElements.Cast<object>().ToList(),
            CustomValueSelector = new NumericListItemModel()
            {
                Text = Application.Core.Resources.Resource.SignalDuration,
                Min = 40,
                Max = 100000,
                Sufix = Application.Core.Resources.Resource.UnitMilisecondSufix
            },
            CustomValueType = Application.Core.Models.TimeValue.TimeType.MS,
        };

        /// <summary>
        /// Same preset list and custom range as the signal duration; the two values are loaded and
        /// saved independently of each other.
        /// </summary>
        private readonly ComboBoxTimeItemModel _delayBetweenSignals = new ComboBoxTimeItemModel
        {
            Text = Application.Core.Resources.Resource.DelayBetweenSignals,
            ComboBoxItems = TimeElementFactory.SignalTimeElements.Cast<object>().ToList(),
            CustomValueSelector = new NumericListItemModel()
            {
                Text = Application.Core.Resources.Resource.DelayBetweenSignals,
                Min = 40,
                Max = 100000,
                Sufix = Application.Core.Resources.Resource.UnitMilisecondSufix
            },
            CustomValueType = Application.Core.Models.TimeValue.TimeType.MS,
        };

        /// <summary>
        /// Its children are the inactivity time and the reset option. WatchdogAssistant sets all
        /// three from the GSM watchdog parameter on load and builds the parameter from them again
        /// on save.
        /// </summary>
        private readonly CheckableListItemModel _isGsmWatchdog = new CheckableListItemModel { Text = Application.Core.Resources.Resource.MonitorEventState__StateGeneral__GSM_WATCHDOG };

        private readonly ComboBoxTimeItemModel _gsmReactAfterInactivityTime = new ComboBoxTimeItemModel
        {
            Text = Application.Core.Resources.Resource.AfterTime,
            ComboBoxItems = TimeElementFactory.WatchdogElements.Cast<object>().ToList(),
            CustomValueType = Application.Core.Models.TimeValue.TimeType.MIN,
        };

        private readonly CheckableListItemModel _gsmResetDevice = new CheckableListItemModel { Text = Application.Core.Resources.Resource.DeviceReset };

        /// <summary>
        /// Uses the SEC custom type: loaded through TenMilisecondsToSeconds and saved through
        /// SecondsToTenMiliseconds as the power-failure detection time.
        /// </summary>
        private readonly ComboBoxTimeItemModel _reportPowerFailureLongerThan = new ComboBoxTimeItemModel
        {
            Text = Application.Core.Resources.Resource.ReportPowerFailureLongerThan,
            ComboBoxItems = new List<object>
            {
                Application.Core.Models.TimeElement.SEC_1,
                Application.Core.Models.TimeElement.SEC_10,
                Application.Core.Models.TimeElement.SEC_20,
                Application.Core.Models.TimeElement.SEC_30,
                Application.Core.Models.TimeElement.MIN_1,
                Application.Core.Models.TimeElement.MIN_5,
                Application.Core.Models.TimeElement.MIN_10,
                Application.Core.Models.TimeElement.MIN_15,
                Application.Core.Models.TimeElement.MIN_30,
                Application.Core.Models.TimeElement.HOUR_1,
                Application.Core.Models.TimeElement.HOUR_12,
                Application.Core.Models.TimeElement.HOUR_36,
                Application.Core.Models.TimeElement.HOUR_24,
                Application.Core.Models.TimeElement.DAY_2,
                Application.Core.Models.TimeElement.DAY_3,
                Application.Core.Models.TimeElement.DAY_5,
                Application.Core.Models.TimeElement.DAY_7,
                Application.Core.Models.TimeElement.DAY_14,
                Application.Core.Models.TimeElement.DAY_28
            },
            CustomValueType = Application.Core.Models.TimeValue.TimeType.SEC,
        };

        /// <summary>
        /// The three lock checkboxes and the WWW server checkbox each push their state into a
        /// SummaryHelper flag when changed. Initialize clears all four flags after loading, so from
        /// then on only these handlers set them.
        /// </summary>
        private readonly CheckableListItemModel _isPremisesLock = new CheckableListItemModel { Text = Application.Core.Resources.Resource.PremisesArming };

        private readonly CheckableListItemModel _isDefaultsRestoralLock = new CheckableListItemModel { Text = Application.Core.Resources.Resource.DefaultsRestoral };

        /// <summary>
        /// Hidden in installer mode. Unlike the other two locks it is loaded and saved through its
        /// own TalrolorCommunicationParametersLock parameter rather than the system options.
        /// </summary>
        private readonly CheckableListItemModel _isCommunicationParametersLock = new CheckableListItemModel { Text = Application.Core.Resources.Resource.CommunicationParameters };

        /// <summary>
        /// INACTIVE stands for the disabled state. On save the system option's enable bit is true
        /// exactly when another entry is selected, and on load a cleared bit selects INACTIVE. The
        /// Info set here is replaced in Initialize when the device supports the delay.
        /// </summary>
        private readonly ComboBoxTimeItemModel _alarmHistoryNotificationDisablingDelay = new ComboBoxTimeItemModel
        {
            Text = Application.Core.Resources.Resource.AlarmHistoryNotificationDisablingDelay,
            ComboBoxItems = new List<object>
            {
                Application.Core.Models.TimeElement.INACTIVE,
                Application.Core.Models.TimeElement.SEC_1,
                Application.Core.Models.TimeElement.SEC_10,
                Application.Core.Models.TimeElement.SEC_20,
                Application.Core.Models.TimeElement.SEC_40,
                Application.Core.Models.TimeElement.MIN_1,
                Application.Core.Models.TimeElement.MIN_5,
                Application.Core.Models.TimeElement.MIN_10,
                Application.Core.Models.TimeElement.MIN_15,
                Application.Core.Models.TimeElement.MIN_30,
                Application.Core.Models.TimeElement.MIN_40,
                Application.Core.Models.TimeElement.MIN_3,
                Application.Core.Models.TimeElement.HOUR_1,
                Application.Core.Models.TimeElement.HOUR_12
            },
            CustomValueType = Application.Core.Models.TimeValue.TimeType.SEC,
            Info = new Application.Core.Domain.WirelessDevices.Keypads.Models.Kp3wKeypad().NameShortcut ?? ""
        };

        /// <summary>
        /// Shares the system option IsRequestArmingConfirmationInCaseOfFailure with
        /// _requestArmingConfirmationInCaseOfFailure. Only one of the two stays in the keypad
        /// group, and this one is kept on devices without a wired keypad.
        /// </summary>
        private readonly CheckableListItemModel _isRequestArmingConfirmationInCaseOfFailure = new CheckableListItemModel
        {
            Text = Application.Core.Resources.Resource.RequireDoubleArmingInTheEventOfZoneOrSystemFailure,
            Info = $"{new Application.Core.Domain.WirelessDevices.Keypads.Models.Kp3wKeypad().NameShortcut}, {new Application.Core.Domain.WirelessDevices.RemoteControllers.Models.Rc30RemoteController().NameShortcut}"
        };

        private readonly CheckableListItemModel _isAllowQuickArmingWithoutUserAuthorization = new CheckableListItemModel { Text = Application.Core.Resources.Resource.AllowQuickArmingWithoutUserAuthorization };

        /// <summary>
        /// Code length from 4 to 7. Changes go to the device model and are announced with
        /// AccessCodeLengthChangedMessage, and the value is saved to config as a byte.
        /// </summary>
        private readonly NumericListItemModel _accessCodeLength = new NumericListItemModel
        {
            Text = Application.Core.Resources.Resource.AccessCodeLength,
            Min = 4,
            Max = 7
        };

        private readonly CheckableListItemModel _showFailuresHistoryWithSystemDiode = new CheckableListItemModel { Text = Application.Core.Resources.Resource.ShowFailuresHistoryWithSYSTEMDiode };

        private readonly CheckableListItemModel _ignoreAtsFailure = new CheckableListItemModel { Text = Application.Core.Resources.Resource.IgnoreAtsFailure };

        /// <summary>
        /// Wired-keypad form of the arming confirmation option. When Support.WiredKeypad is set
        /// this is the checkbox kept in the group, and its value overrides the generic one on save.
        /// </summary>
        private readonly CheckableListItemModel _requestArmingConfirmationInCaseOfFailure = new CheckableListItemModel { Text = Application.Core.Resources.Resource.RequestArmingConfirmationInCaseOfFailure };

        private readonly CheckableListItemModel _accessToAlarmAndFaultMemoryRequiresAuthorization = new CheckableListItemModel { Text = Application.Core.Resources.Resource.AccessToAlarmAndFaultMemoryRequiresAuthorization };

        private readonly CheckableListItemModel _alarmsAndInputsInterlockingStatesAreNotDisplayed = new CheckableListItemModel { Text = Application.Core.Resources.Resource.AlarmsAndInputsInterlockingStatesAreNotDisplayed };

        private readonly CheckableListItemModel _temporaryKeyboardLockAfterThreeAccessFailures = new CheckableListItemModel { Text = Application.Core.Resources.Resource.TemporaryKeyboardLockAfterThreeAccessFailures };

        private readonly CheckableListItemModel _useDuressCode = new CheckableListItemModel { Text = Application.Core.Resources.Resource.UseDuressCode };

        /// <summary>
        /// Hidden while _alarmsAndInputsInterlockingStatesAreNotDisplayed is checked, through that
        /// checkbox's change handler.
        /// </summary>
        private readonly CheckableListItemModel _showPartitionArmingModeInsteadOfInputsInterlockingStates = new CheckableListItemModel { Text = Application.Core.Resources.Resource.ShowPartitionArmingModeInsteadOfInputsInterlockingStates };

        /// <summary>
        /// Checked means the embedded HTTP server is off. Load sets it to the inverse of
        /// IsEmbeddedHttpServer and save writes the inverse back; without Support.ServerWWW it is
        /// removed from the locks group.
        /// </summary>
        private readonly CheckableListItemModel _embeddedWWWServer = new CheckableListItemModel { Text = Application.Core.Resources.Resource.WWWServer };

        private readonly CheckableListItemModel _preventArmingUsingWiredKeypadWhenInputsAreAlarmingOrSabotaged = new CheckableListItemModel { Text = Application.Core.Resources.Resource.PreventArmingUsingWiredKeypadWhenInputsAreAlarmingOrSabotaged };

        /// <summary>
        /// Bound visibility of the loss-of-wireless group. Initialize sets it true only outside
        /// installer mode on devices with wireless support.
        /// </summary>
        private bool _lossOfWirelessGroupVisible;

        /// <summary>
        /// Capability flags copied from the current context in Initialize. Validate and
        /// UpdateContext dereference it directly, so a NewConfigurationMessage must have been
        /// handled before either runs.
        /// </summary>
        private DeviceSupportedProperties _support;

        private GroupListItemModel _photoServerGroup = new GroupListItemModel { Text = Application.Core.Resources.Resource.PhotoServer };

        /// <summary>
        /// Parent of both SIM headers. On load it is checked when the SIM 1 photo server address is
        /// non-empty, and while it is clear, save writes an empty SIM 1 address.
        /// </summary>
        private readonly CheckableListItemModel _isCellularNetworkPhotoServer = new CheckableListItemModel { Text = Application.Core.Resources.Resource.CellularNetwork };

        /// <summary>
        /// Parent of the Ethernet address, port and IP mode. On load it is checked when the
        /// Ethernet address is non-empty, and while it is clear, save writes an empty address.
        /// </summary>
        private readonly CheckableListItemModel _isEthernetPhotoServer = new CheckableListItemModel { Text = Application.Core.Resources.Resource.EthernetAndWifi };

        private readonly TextListItemModel _ethernetPhotoServerAddress = new TextListItemModel(31)
        {
            Text = Application.Core.Resources.Resource.Address,
            ValueRegexAction = Functions.IsValidBasicText,
            Hint = Application.Core.Resources.Resource.ServerAddressHint,
            IsVisible = false
        };

        /// <summary>
        /// The three port fields are validated with Functions.IsValidPort and kept as strings; load
        /// and save both pass non-empty values through long parsing so leading zeros are dropped.
        /// </summary>
        private readonly TextNumericPortListItemModel _ethernetPhotoServerPortNumber;

        /// <summary>
        /// DHCP or Static. The five static-address fields are visible only when IpUtils.IsDhcp
        /// returns false for the selection, and with DHCP selected save writes empty strings for
        /// all five.
        /// </summary>
        private readonly ComboBoxListItemModel _networkParameterIP = new ComboBoxListItemModel
        {
            Text = Application.Core.Resources.Resource.Ip,
            ComboBoxItems = new List<object> { IpType.DHCP, IpType.Static },
            IsVisible = false
        };

        private readonly TextListItemModel _networkParameterAddress = new TextListItemModel(15)
        {
            Text = Application.Core.Resources.Resource.AddressIP,
            IsVisible = false,
            ValueRegexAction = Functions.IsValidBasicText,
            Hint = Application.Core.Resources.Resource.AddressIPHint
        };

        private readonly TextListItemModel _networkParameterMask = new TextListItemModel(15)
        {
            Text = Application.Core.Resources.Resource.Mask,
            IsVisible = false,
            Hint = Application.Core.Resources.Resource.MaskHint
        };

        private readonly TextListItemModel _networkParameterGate = new TextListItemModel(15)
        {
            Text = Application.Core.Resources.Resource.Gate,
            IsVisible = false,
            Hint = Application.Core.Resources.Resource.GateHint
        };

        private readonly TextListItemModel _networkParameterDns1 = new TextListItemModel(15)
        {
            Text = Application.Core.Resources.Resource.DNS1,
            IsVisible = false,
            Hint = Application.Core.Resources.Resource.DNS1Hint
        };

        private readonly TextListItemModel _networkParameterDns2 = new TextListItemModel(15)
        {
            Text = Application.Core.Resources.Resource.DNS2,
            IsVisible = false,
            Hint = Application.Core.Resources.Resource.DNS2Hint
        };

        /// <summary>
        /// SIM 1 header holding its server address, port and the primary APN header.
        /// </summary>
        private HeaderListItemModel _sim1PhotoServerGroup = new HeaderListItemModel { Text = Application.Core.Resources.Resource.SIM1, IsVisible = false };

        private readonly TextListItemModel _sim1PhotoServerAddress = new TextListItemModel(31)
        {
            Text = Application.Core.Resources.Resource.Address,
            ValueRegexAction = Functions.IsValidBasicText,
            Hint = Application.Core.Resources.Resource.ServerAddressHint
        };

        /// <summary>
        /// SIM 2 header holding its address, port and the backup APN header. It is visible only
        /// while both the dual SIM and the cellular photo server boxes are checked, as set by their
        /// change handlers.
        /// </summary>
        private HeaderListItemModel _sim2PhotoServerGroup = new HeaderListItemModel { Text = Application.Core.Resources.Resource.SIM2, IsVisible = false };

        private readonly TextListItemModel _sim2PhotoServerAddress = new TextListItemModel(31)
        {
            Text = Application.Core.Resources.Resource.Address,
            ValueRegexAction = Functions.IsValidBasicText,
            Hint = Application.Core.Resources.Resource.ServerAddressHint
        };

        private readonly TextNumericPortListItemModel _sim1PhotoServerPortNumber;

        private readonly TextNumericPortListItemModel _sim2PhotoServerPortNumber;

        /// <summary>
        /// Primary APN header, nested under the SIM 1 header. Its fields are loaded in
        /// ViewAppearing and saved only on photo-server devices.
        /// </summary>
        private readonly HeaderListItemModel _primaryApnGroup = new HeaderListItemModel { Text = Application.Core.Resources.Resource.APNParameters, IsVisible = false };

        private readonly TextListItemModel _primaryApnName = new TextListItemModel(31)
        {
            Text = Application.Core.Resources.Resource.APN,
            Hint = Application.Core.Resources.Resource.APNNameHint
        };

        private readonly TextListItemModel _primaryApnUserId = new TextListItemModel(31)
        {
            Text = Application.Core.Resources.Resource.UserId,
            Hint = Application.Core.Resources.Resource.APNUserIdHint
        };

        private readonly PasswordTextListItemModel _primaryApnUserPassword;

        /// <summary>
        /// Backup APN header, nested under the SIM 2 header. Its fields are loaded and saved only
        /// on dual SIM devices.
        /// </summary>
        private readonly HeaderListItemModel _backupApnGroup = new HeaderListItemModel { Text = Application.Core.Resources.Resource.APNParameters };

        private readonly TextListItemModel _backupApnName = new TextListItemModel(31)
        {
            Text = Application.Core.Resources.Resource.APN,
        };

        private readonly TextListItemModel _backupApnUserId = new TextListItemModel(31)
        {
            Text = Application.Core.Resources.Resource.UserId,
        };

        private readonly PasswordTextListItemModel _backupApnUserPassword;

        /// <summary>
        /// Service and installer codes are validated with Functions.IsCodeText, reported by
        /// Validate, and masked again each time the page appears.
        /// </summary>
        private readonly PasswordTextListItemModel _serviceCode;

        private readonly PasswordTextListItemModel _intallerCode;

        /// <summary>
        /// _context supplies the current config, support flags, authorization type and observable
        /// device model; _memoryMapService reads and writes typed parameters within a config.
        /// </summary>
        private readonly Application.Core.DataContext.IDataContext _context;

        private readonly IMemoryMapService _memoryMapService;

        private readonly IAppConfigurationService _appConfigurationService;

        /// <summary>
        /// Held true by Initialize while it loads the remote management checkbox, so
        /// CheckEnableEdit returns before asking for access.
        /// </summary>
        private bool _noActions;

        /// <summary>
        /// False while an access check is pending or while Initialize loads the checkbox, so a
        /// change arriving in that window does not open a second dialog. It starts false, so no
        /// dialog can appear before the first Initialize.
        /// </summary>
        private bool _canShowAccessToModifyUsersDialog;

        /// <summary>
        /// Last access code length known to match the device model. The length handler compares
        /// against it to detect a real change, and ViewAppearing, Initialize and
        /// AccessCodeLengthChanged refresh it from the device.
        /// </summary>
        private int _lastAccessCodeLength;

        public GroupListItemModel AccessAndAuthorizationGroup
        {
            get { return _accessAndAuthorizationGroup; }
            set { SetProperty(ref _accessAndAuthorizationGroup, value); }
        }

        public GroupListItemModel LocksGroup
        {
            get { return _locksGroup; }
            set { SetProperty(ref _locksGroup, value); }
        }

        public GroupListItemModel KeypadGroup
        {
            get { return _keypadGroup; }
            set { SetProperty(ref _keypadGroup, value); }
        }

        public GroupListItemModel LossOfWirelessDevicesGroup
        {
            get { return _lossOfWirelessDevicesGroup; }
            set { SetProperty(ref _lossOfWirelessDevicesGroup, value); }
        }

        public GroupListItemModel CommunicationStabilityGroup
        {
            get { return _communicationStabilityGroup; }
            set { SetProperty(ref _communicationStabilityGroup, value); }
        }

        public GroupListItemModel OutputChirpOptions
        {
            get { return _outputChirpOptions; }
            set { SetProperty(ref _outputChirpOptions, value); }
        }

        public bool IsIntallerMode
        {
            get { return _isIntallerMode; }
            set
            {
                SetProperty(ref _isIntallerMode, value);
                // The two computed visibility properties have no backing field, so their change
                // must be raised by hand whenever one of their inputs changes; the Support setter
                // does the same.
                RaisePropertyChanged(() => PhotoServerGroupVisibility);
                RaisePropertyChanged(() => ShouldDisplayLocks);
            }
        }

        public bool LossOfWirelessGroupVisible
        {
            get { return _lossOfWirelessGroupVisible; }
            set { SetProperty(ref _lossOfWirelessGroupVisible, value); }
        }

        public DeviceSupportedProperties Support
        {
            get { return _support; }
            set
            {
                SetProperty(ref _support, value);
                RaisePropertyChanged(() => PhotoServerGroupVisibility);
                RaisePropertyChanged(() => ShouldDisplayLocks);
            }
        }

        public GroupListItemModel PhotoServerGroup
        {
            get { return _photoServerGroup; }
            set { SetProperty(ref _photoServerGroup, value); }
        }

        /// <summary>
        /// True only when support is known, the device has a photo server and the user is not an
        /// installer. A null Support yields false through the null-conditional and the fallback.
        /// </summary>
        public bool PhotoServerGroupVisibility => (Support?.PhotoServer ?? false) && !IsIntallerMode;

        /// <summary>
        /// Same rule for the locks group, using Support.Locks in place of the photo server flag.
        /// </summary>
        public bool ShouldDisplayLocks => (Support?.Locks ?? false) && !IsIntallerMode;

        /// <summary>
        /// Builds the messenger-dependent fields, stores the services, assembles the group tree and
        /// wires change handlers. The controls hold no device values until a
        /// NewConfigurationMessage arrives and runs Initialize.
        /// </summary>
        public ControlPanelSettingsViewModel(Application.Core.DataContext.IDataContext context, IMemoryMapService memoryMapService, IAppConfigurationService appConfigurationService)
        {
            // The SIM number is put into the localized template by replacing its {0} placeholder.
            _simCard1Pin = new PasswordTextListItemModel(15, _messenger) { Text = Application.Core.Resources.Resource.SimCardPinTemplate.Replace("{0}", "1"), Hint = Application.Core.Resources.Resource.EnterSimCardPin, CanPeek = true, MaxLength = 8 };
            _simCard2Pin = new PasswordTextListItemModel(15, _messenger) { Text = Application.Core.Resources.Resource.SimCardPinTemplate.Replace("{0}", "2"), Hint = Application.Core.Resources.Resource.EnterSimCardPin, CanPeek = true, MaxLength = 8 };
            _serviceCode = new PasswordTextListItemModel(7, _messenger) { Text = Application.Core.Resources.Resource.ServiceCode, Hint = Application.Core.Resources.Resource.EnterServiceCode, CanPeek = true, ValueRegexAction = Functions.IsCodeText };
            _intallerCode = new PasswordTextListItemModel(7, _messenger) { Text = Application.Core.Resources.Resource.InstallerCode, Hint = Application.Core.Resources.Resource.EnterInstallerCode, CanPeek = true, ValueRegexAction = Functions.IsCodeText };
            _primaryApnUserPassword = new PasswordTextListItemModel(31, _messenger) { Text = Application.Core.Resources.Resource.UserPassword, CanPeek = true, IsNumericOnly = false, Hint = Application.Core.Resources.Resource.EnterPassword };
            _backupApnUserPassword = new PasswordTextListItemModel(31, _messenger) { Text = Application.Core.Resources.Resource.UserPassword, CanPeek = true, IsNumericOnly = false, Hint = Application.Core.Resources.Resource.EnterPassword };
            _ethernetPhotoServerPortNumber = new TextNumericPortListItemModel(5, _messenger) { Text = Application.Core.Resources.Resource.Port, ValueRegexAction = Functions.IsValidPort, Hint = Application.Core.Resources.Resource.PortNumberHint, IsVisible = false };
            _sim1PhotoServerPortNumber = new TextNumericPortListItemModel(5, _messenger) { Text = Application.Core.Resources.Resource.Port, ValueRegexAction = Functions.IsValidPort, Hint = Application.Core.Resources.Resource.PortNumberHint };
            _sim2PhotoServerPortNumber = new TextNumericPortListItemModel(5, _messenger) { Text = Application.Core.Resources.Resource.Port, ValueRegexAction = Functions.IsValidPort, Hint = Application.Core.Resources.Resource.PortNumberHint };
            _context = context;
            _memoryMapService = memoryMapService;
            _appConfigurationService = appConfigurationService;
            Title = Application.Core.Resources.Resource.ControlPanelSettings;
            InitializeGroups();
            AddActions();
            // The messenger keeps a strong reference to each handler; the returned tokens are kept
            // in _subscriptionTokens.
            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize, MvvmCross.Plugin.Messenger.MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<ValidateMessage>(Validate, MvvmCross.Plugin.Messenger.MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search, MvvmCross.Plugin.Messenger.MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<AccessCodeLengthChangedMessage>(AccessCodeLengthChanged, MvvmCross.Plugin.Messenger.MvxReference.Strong));
        }

        /// <summary>
        /// Collects matches from six groups into one result group headed by the page title. The
        /// result group is added to the message whether or not anything matched.
        /// </summary>
        private void Search(SearchMessage message)
        {
            var searchGroup = new SearchedElementsGroup { Header = Title };
            SearchAssistant.AddGroup(this, _accessAndAuthorizationGroup, searchGroup, message.SearchText);
            SearchAssistant.AddGroup(this, _locksGroup, searchGroup, message.SearchText);
            SearchAssistant.AddGroup(this, _keypadGroup, searchGroup, message.SearchText);
            SearchAssistant.AddGroup(this, _lossOfWirelessDevicesGroup, searchGroup, message.SearchText);
            SearchAssistant.AddGroup(this, _outputChirpOptions, searchGroup, message.SearchText);
            SearchAssistant.AddGroup(this, _photoServerGroup, searchGroup, message.SearchText);
            message.SearchElementsGroups.Add(searchGroup);
        }

        /// <summary>
        /// Adds each invalid field to the message with a path built from the page and group names.
        /// The SIM 2 PIN is checked only with dual SIM support, and the photo server and network
        /// address fields only with photo server support, matching the conditions under which
        /// UpdateContext saves them.
        /// </summary>
        private void Validate(ValidateMessage message)
        {
            ValidatorAssistant.AddIfWrong(message, _serviceCode, Application.Core.Resources.Resource.ControlPanelSettings + " -> " + Application.Core.Resources.Resource.AccessAndAuthorization, this);
            ValidatorAssistant.AddIfWrong(message, _intallerCode, Application.Core.Resources.Resource.ControlPanelSettings + " -> " + Application.Core.Resources.Resource.AccessAndAuthorization, this);
            ValidatorAssistant.AddIfWrong(message, _simCard1Pin, Application.Core.Resources.Resource.ControlPanelSettings + " -> " + Application.Core.Resources.Resource.AccessAndAuthorization, this);
            if (Support.DualSim)
            {
                ValidatorAssistant.AddIfWrong(message, _simCard2Pin, Application.Core.Resources.Resource.ControlPanelSettings + " -> " + Application.Core.Resources.Resource.AccessAndAuthorization, this);
            }

            if (Support.PhotoServer)
            {
                ValidatorAssistant.AddIfWrong(message, _ethernetPhotoServerAddress, Application.Core.Resources.Resource.ControlPanelSettings + " -> " + Application.Core.Resources.Resource.PhotoServer, this);
                ValidatorAssistant.AddIfWrong(message, _ethernetPhotoServerPortNumber, Application.Core.Resources.Resource.ControlPanelSettings + " -> " + Application.Core.Resources.Resource.PhotoServer, this);
                ValidatorAssistant.AddIfWrong(message, _sim1PhotoServerAddress, Application.Core.Resources.Resource.ControlPanelSettings + " -> " + Application.Core.Resources.Resource.PhotoServer, this);
                ValidatorAssistant.AddIfWrong(message, _sim1PhotoServerPortNumber, Application.Core.Resources.Resource.ControlPanelSettings + " -> " + Application.Core.Resources.Resource.PhotoServer, this);
                ValidatorAssistant.AddIfWrong(message, _sim2PhotoServerAddress, Application.Core.Resources.Resource.ControlPanelSettings + " -> " + Application.Core.Resources.Resource.PhotoServer, this);
                ValidatorAssistant.AddIfWrong(message, _sim2PhotoServerPortNumber, Application.Core.Resources.Resource.ControlPanelSettings + " -> " + Application.Core.Resources.Resource.PhotoServer, this);
                // The network address is reported under the Ethernet network parameters path
                // although it sits in the photo server tree.
                ValidatorAssistant.AddIfWrong(message, _networkParameterAddress, Application.Core.Resources.Resource.Ethernet + " -> " + Application.Core.Resources.Resource.NetworkParameters, this);
            }
        }

        /// <summary>
        /// Builds the parent and child structure once. In the photo server part, the Ethernet box
        /// holds the address, port and IP mode, and the IP mode holds the five static fields; the
        /// cellular box holds the SIM 1 header with the primary APN and the SIM 2 header with the
        /// backup APN.
        /// </summary>
        private void InitializeGroups()
        {
            _isTestInactiveSimCard.Items = new List<ListItemModel> { _testInactiveSimCardEveryPeriod };
            _isDualSim.Items = new List<ListItemModel> { _simCard2Pin, _isTestInactiveSimCard };
            _primaryApnGroup.Items = new List<ListItemModel> { _primaryApnName, _primaryApnUserId, _primaryApnUserPassword };
            _sim1PhotoServerGroup.Items = new List<ListItemModel>
            {
                _sim1PhotoServerAddress,
                _sim1PhotoServerPortNumber,
                _primaryApnGroup
            };
            _backupApnGroup.Items = new List<ListItemModel>
            {
                _backupApnName, _backupApnUserId, _backupApnUserPassword
            };
            _sim2PhotoServerGroup.Items = new List<ListItemModel>
            {
                _sim2PhotoServerAddress,
                _sim2PhotoServerPortNumber,
                _backupApnGroup
            };
            _isCellularNetworkPhotoServer.Items = new List<ListItemModel> { _sim1PhotoServerGroup, _sim2PhotoServerGroup };
            _networkParameterIP.Items = new List<ListItemModel> { _networkParameterAddress, _networkParameterMask, _networkParameterGate, _networkParameterDns1, _networkParameterDns2 };
            _isEthernetPhotoServer.Items = new List<ListItemModel> { _ethernetPhotoServerAddress, _ethernetPhotoServerPortNumber, _networkParameterIP };
            PhotoServerGroup.Items = new List<ListItemModel>
            {
                _isEthernetPhotoServer,
                _isCellularNetworkPhotoServer
            };
            // Access group order: both codes, SIM 1 PIN, dual SIM with its children, code length
            // and remote management. Initialize may later remove the dual SIM and code length
            // items.
            AccessAndAuthorizationGroup.Items = new List<ListItemModel>
            {
                _serviceCode,
                _intallerCode,
                _simCard1Pin,
                _isDualSim,
                _accessCodeLength,
                _isUsersRemoteManagementEnable
            };
            LocksGroup.Items = new List<ListItemModel>
            {
                _isPremisesLock,
                _isDefaultsRestoralLock,
                _isCommunicationParametersLock,
                _embeddedWWWServer
            };
            // Lists every keypad and remote option. Initialize removes the ones Support rules out
            // and keeps only one of the two arming confirmation checkboxes.
            KeypadGroup.Items = new List<ListItemModel>
            {
                _showFailuresHistoryWithSystemDiode,
                _ignoreAtsFailure,
                _requestArmingConfirmationInCaseOfFailure,
                _accessToAlarmAndFaultMemoryRequiresAuthorization,
                _alarmsAndInputsInterlockingStatesAreNotDisplayed,
                _temporaryKeyboardLockAfterThreeAccessFailures,
                _useDuressCode,
                _showPartitionArmingModeInsteadOfInputsInterlockingStates,
                _preventArmingUsingWiredKeypadWhenInputsAreAlarmingOrSabotaged,
                _isRequestArmingConfirmationInCaseOfFailure,
                _isAllowQuickArmingWithoutUserAuthorization,
                _alarmHistoryNotificationDisablingDelay
            };
            _isCyclicallySendingNotifications.Items = new List<ListItemModel>
            {
                _lossOfWirelessDevicesRepeatEvery,
            };
            LossOfWirelessDevicesGroup.Items = new List<ListItemModel>
            {
                _lossOfWirelessDevicesTimeToDetect,
                _isCyclicallySendingNotifications
            };
            _isGsmWatchdog.Items = new List<ListItemModel>
            {
                _gsmReactAfterInactivityTime,
                _gsmResetDevice,
            };
            CommunicationStabilityGroup.Items = new List<ListItemModel>
            {
                _reportPowerFailureLongerThan,
                _isGsmWatchdog,
            };
            OutputChirpOptions.Items = new List<ListItemModel>
            {
                _signalDuration,
                _delayBetweenSignals,
            };
        }

        /// <summary>
        /// Assigns each ChangeStateAction rather than adding to it, so the second call at the end
        /// of Initialize replaces the handlers instead of stacking them.
        /// </summary>
        private void AddActions()
        {
            // Shows the five static fields when IpUtils.IsDhcp returns false for the selected type
            // and hides them when it returns true.
            _networkParameterIP.ChangeStateAction = () =>
            {
                bool dhcp = IpUtils.IsDhcp((IpType)_networkParameterIP.SelectedItem);
                _networkParameterAddress.IsVisible = !dhcp;
                _networkParameterMask.IsVisible = !dhcp;
                _networkParameterGate.IsVisible = !dhcp;
                _networkParameterDns1.IsVisible = !dhcp;
                _networkParameterDns2.IsVisible = !dhcp;
            };
            _isUsersRemoteManagementEnable.ChangeStateAction = CheckEnableEdit;
            // Applies the same IP-mode rule when the Ethernet box changes, so the static fields
            // follow the current IP mode again.
            _isEthernetPhotoServer.ChangeStateAction = () =>
            {
                bool dhcp = IpUtils.IsDhcp((IpType)_networkParameterIP.SelectedItem);
                _networkParameterAddress.IsVisible = !dhcp;
                _networkParameterMask.IsVisible = !dhcp;
                _networkParameterGate.IsVisible = !dhcp;
                _networkParameterDns1.IsVisible = !dhcp;
                _networkParameterDns2.IsVisible = !dhcp;
            };
            // Mirrors the choice into the observable device model and recomputes SIM 2 header
            // visibility. Example: dual SIM checked with cellular unchecked leaves the header
            // hidden; checking cellular then shows it.
            _isDualSim.ChangeStateAction = () =>
            {
                _context.ObservableDevice.IsDualSim = _isDualSim.Checked;
                _sim2PhotoServerGroup.IsVisible = _isDualSim.Checked && _isCellularNetworkPhotoServer.Checked;
            };
            _isCellularNetworkPhotoServer.ChangeStateAction = () =>
            {
                _sim2PhotoServerGroup.IsVisible = _isDualSim.Checked && _isCellularNetworkPhotoServer.Checked;
            };
            _isPremisesLock.ChangeStateAction = () => SummaryHelper.IsPremisesLocked = _isPremisesLock.Checked;
            _isDefaultsRestoralLock.ChangeStateAction = () => SummaryHelper.IsDefaultsRestoralLocked = _isDefaultsRestoralLock.Checked;
            _isCommunicationParametersLock.ChangeStateAction = () => SummaryHelper.IsCommunicationParametersLocked = _isCommunicationParametersLock.Checked;
            _embeddedWWWServer.ChangeStateAction = () => SummaryHelper.IsEmbeddedWWWServerLocked = _embeddedWWWServer.Checked;
            _alarmsAndInputsInterlockingStatesAreNotDisplayed.ChangeStateAction = () =>
            {
                _showPartitionArmingModeInsteadOfInputsInterlockingStates.IsVisible = !_alarmsAndInputsInterlockingStatesAreNotDisplayed.Checked;
            };
            // Publishes only on a real change. Example: with the cache at 4 and the user picking
            // 6, the device model gets 6 and a message with OldLength 4 and NewLength 6 goes out;
            // picking 4 again with the cache at 4 does nothing. This instance is also subscribed
            // to that message, and its handler refreshes the cache from the device model.
            _accessCodeLength.ChangeStateAction = () =>
            {
                int newLength = (int)_accessCodeLength.ObservableValue;
                if (newLength != _lastAccessCodeLength)
                {
                    _context.ObservableDevice.AccessCodeLength = (int)_accessCodeLength.Value;
                    _messenger.Publish(new AccessCodeLengthChangedMessage(this) { NewLength = newLength, OldLength = _lastAccessCodeLength });
                }
            };
        }

        /// <summary>
        /// Uses nothing from the message itself and reads the length from the device model, so the
        /// published old and new values matter only to other subscribers.
        /// </summary>
        private void AccessCodeLengthChanged(AccessCodeLengthChangedMessage message)
        {
            // Every message resynchronises this field and the cached last length from the device
            // model: a change made here, and a refused shortening that is rolled back (its old and
            // new lengths are equal).
            _lastAccessCodeLength = _context.ObservableDevice.AccessCodeLength;
            _accessCodeLength.Value = _context.ObservableDevice.AccessCodeLength;
        }

        /// <summary>
        /// Change handler for the remote management checkbox. It returns at once during Initialize
        /// or while a check is pending; otherwise it runs CheckCode with the first administrator
        /// user, which is null when there is none, and flips the checkbox back on refusal.
        /// </summary>
        private async void CheckEnableEdit()
        {
            if (_noActions)
            {
                return;
            }

            if (!_canShowAccessToModifyUsersDialog)
            {
                return;
            }

            // Cleared before awaiting, so the flip-back below, or any other change made while the
            // dialog is open, returns at the second guard instead of prompting again.
            _canShowAccessToModifyUsersDialog = false;

            var adminUser = _context.ObservableDevice.Users.FirstOrDefault(user => user.Category == UserCategoryType.Administrator);
            if (!await CheckCode(adminUser))
            {
                // Example: the user ticks the box, the dialog returns false, and Checked goes back
                // to false.
                _isUsersRemoteManagementEnable.Checked = !_isUsersRemoteManagementEnable.Checked;
            }

            // Re-enabled only after the flip-back, so that assignment cannot start a new check.
            _canShowAccessToModifyUsersDialog = true;
        }

        /// <summary>
        /// Skips the dialog when a stored admin code exists and equals the administrator's code. A
        /// null stored code or a missing administrator always leads to the dialog, which receives
        /// the user, possibly null, and returns its bool result.
        /// </summary>
        private async Task<bool> CheckCode(IUser adminUser)
        {
            string adminCode = _appConfigurationService.GetAdminCode();
            if (adminCode != null && adminCode == adminUser?.Code)
            {
                return true;
            }

            // The dialog view model is built through the MvvmCross IoC container, and the
            // navigation's bool result becomes this method's result.
            var dialog = MvvmCross.Mvx.IoCProvider.IoCConstruct<AccessToModifyUsersDialogViewModel>();
            dialog.Title = Application.Core.Resources.Resource.AccessToModifyUsers;
            return await _navigationService.Navigate<IUser, bool>(dialog, adminUser);
        }

        /// <summary>
        /// Runs on each appearance and at the start of Initialize. It masks the four code fields,
        /// resynchronises the code length and its cache from the device model, and reloads the
        /// Ethernet network and APN fields from the current config, replacing any unsaved entries
        /// in them.
        /// </summary>
        public override void ViewAppearing()
        {
            _simCard1Pin.DisplayValue = false;
            _simCard2Pin.DisplayValue = false;
            _intallerCode.DisplayValue = false;
            _serviceCode.DisplayValue = false;
            // Cache and field are set from the same device value, so the length handler finds no
            // change if it runs on this assignment.
            _lastAccessCodeLength = _context.ObservableDevice.AccessCodeLength;

            _accessCodeLength.Value = _context.ObservableDevice.AccessCodeLength;

            var config = _context.CurrentContext.Config;

            string networkParameterAddressValue = _memoryMapService.GetParam<TalrolorEthernetNetworkParametersAddress>(config).Value;
            _networkParameterAddress.Value = networkParameterAddressValue;
            _networkParameterMask.Value = _memoryMapService.GetParam<TalrolorEthernetNetworkParametersMask>(config).Value;
            _networkParameterGate.Value = _memoryMapService.GetParam<TalrolorEthernetNetworkParametersGate>(config).Value;
            _networkParameterDns1.Value = _memoryMapService.GetParam<TalrolorEthernetNetworkParametersDns1>(config).Value;
            _networkParameterDns2.Value = _memoryMapService.GetParam<TalrolorEthernetNetworkParametersDns2>(config).Value;
            // IP mode is derived from the stored address string by IpUtils.GetIpType, not from a
            // separate parameter.
            _networkParameterIP.SelectedItem = IpUtils.GetIpType(networkParameterAddressValue);

            _networkParameterIP.SelectedItem = IpUtils.GetIpType(networkParameterAddressValue);

            _primaryApnName.Value = _memoryMapService.GetParam<TalrolorPrimaryNameApn>(config).Value;
            _primaryApnUserId.Value = _memoryMapService.GetParam<TalrolorPrimaryUseIdApn>(config).Value;
            _primaryApnUserPassword.Value = _memoryMapService.GetParam<TalrolorPrimaryUserPasswordApn>(config).Value;

            // Backup APN fields are filled only on dual SIM devices; otherwise they keep their
            // previous contents.
            if (_context.CurrentContext.Properties.Support.DualSim)
            {
                _backupApnName.Value = _memoryMapService.GetParam<TalrolorBackupNameApn>(config).Value;
                _backupApnUserId.Value = _memoryMapService.GetParam<TalrolorBackupUseIdApn>(config).Value;
                _backupApnUserPassword.Value = _memoryMapService.GetParam<TalrolorBackupUserPasswordApn>(config).Value;
            }
        }

        /// <summary>
        /// Loads every control from the new configuration. Support and installer mode are set first
        /// because the rest of the method branches on them; unsupported items are removed from
        /// their groups, and AddActions runs last to reinstate the handlers.
        /// </summary>
        private void Initialize(NewConfigurationMessage obj)
        {
            // The network and APN fields are loaded as on appearing, so an UpdateContext before
            // the page is shown writes back what was loaded.
            ViewAppearing();
            var config = _context.CurrentContext.Config;
            // Must be assigned before any branch below reads Support.
            Support = _context.CurrentContext.Properties.Support;
            IsIntallerMode = _context.CurrentContext.AuthorizationType == AuthorizationType.Installer;
            _isCommunicationParametersLock.IsVisible = !IsIntallerMode;
            var _options = _memoryMapService.GetParam<TalrolorGlobalOptions>(config);
            _isDualSim.Checked = _options.IsDualSimEnable;
            _simCard1Pin.Value = _memoryMapService.GetParam<TalrolorSim1CardPin>(config).Value;

            if (Support.DualSim)
            {
                _simCard2Pin.Value = _memoryMapService.GetParam<TalrolorSim2CardPin>(config).Value;
                // Example: a stored value that converts to 0 hours sets the slider to the default
                // period and clears the test checkbox; one converting to 6 sets the slider to 6
                // and checks it. The cast to long drops any fraction of an hour.
                long param = (long)Application.Core.Utils.Converters.TenMilisecondsToHours(_memoryMapService.GetParam<TalrolorTestInactiveSimCard>(config).Value);
                _testInactiveSimCardEveryPeriod.Value = param == 0 ? (long)Application.Core.Utils.Converters.TenMilisecondsToHours(TalrolorTestInactiveSimCard.Default) : param;
                _isTestInactiveSimCard.Checked = param > 0;
            }
            else
            {
                // Remove returns false without error when an earlier configuration already removed
                // the item.
                _ = AccessAndAuthorizationGroup.Items.Remove(_isDualSim);
            }

            // Both guards are held while the remote management checkbox is loaded, so its handler
            // returns instead of opening the access dialog. The second guard is left true
            // afterwards, which enables the dialog for user changes.
            _noActions = true;
            _canShowAccessToModifyUsersDialog = false;
            var restrictions = _memoryMapService.GetParam<TalrolorRestrictions>(config);
            _isUsersRemoteManagementEnable.Checked = restrictions.IsAllowUsersRemoteManagement;
            _canShowAccessToModifyUsersDialog = true;
            _noActions = false;

            if (Support.WirelessDevice)
            {
                // Time to detect is loaded in hours, matching the field's HOUR custom type.
                double ttd = Application.Core.Utils.Converters.TenMilisecondsToHours(_memoryMapService.GetParam<TalrolorTimeToDetectLossOfWirelessDevice>(config).Value);
                _lossOfWirelessDevicesTimeToDetect.LoadValueFrom(ttd);

                // Same zero-means-off rule as the SIM test: zero shows the default period and
                // clears the repeat checkbox.
                long repeat = (long)Application.Core.Utils.Converters.TenMilisecondsToHours(_memoryMapService.GetParam<TalrolorLossOfWirelessDeviceRepeatEvery>(config).Value);
                _lossOfWirelessDevicesRepeatEvery.Value = repeat == 0 ? (long)Application.Core.Utils.Converters.TenMilisecondsToHours(TalrolorLossOfWirelessDeviceRepeatEvery.Default) : repeat;
                _isCyclicallySendingNotifications.Checked = repeat > 0;
            }

            // SIGNAL DURATION
            uint signalDuration = Application.Core.Utils.Converters.TenMilisecondsToMiliseconds(_memoryMapService.GetParam<TalrolorChirpOptionsSignalDuration>(config).Value);
            // Chirp values are converted to milliseconds to match the fields' MS custom type
            // before loading.
            _signalDuration.LoadValueFrom(signalDuration, false);

            // DELAY BETWEEN SIGNALS
            uint delayBetweenSignals = Application.Core.Utils.Converters.TenMilisecondsToMiliseconds(_memoryMapService.GetParam<TalrolorChirpOptionsDelayBetweenSignals>(config).Value);
            _delayBetweenSignals.LoadValueFrom(delayBetweenSignals, false);

            // The GSM watchdog parameter is selected by WatchdogType.Gsm, and WatchdogAssistant
            // sets the checkbox, time and reset controls from it.
            var watchdogGSM = _memoryMapService.GetParam<TalrolorWatchdogSettingsParam>(config, WatchdogType.Gsm);
            VALNOTEC.Config.Two.Core.Utils.WatchdogAssistant.SetWatchdogControls(_isGsmWatchdog, _gsmReactAfterInactivityTime, _gsmResetDevice, watchdogGSM);
            double powerLong = Application.Core.Utils.Converters.TenMilisecondsToSeconds(_memoryMapService.GetParam<TalrolorDetectionPowerFailureAfterTime>(config).Value);
            _reportPowerFailureLongerThan.LoadValueFrom(powerLong);

            if (Support.PhotoServer)
            {
                _ethernetPhotoServerAddress.Value = _memoryMapService.GetParam<TalrolorEthernetPhotoServerAddress>(config).Value;
                // Ports are normalised through long.TryParse: "08080" becomes "8080", and an empty
                // or non-numeric value becomes an empty string.
                _ethernetPhotoServerPortNumber.Value = long.TryParse(_memoryMapService.GetParam<TalrolorEthernetPhotoServerPort>(config).Value, out long ethPort) ? ethPort.ToString() : string.Empty;
                _sim1PhotoServerAddress.Value = _memoryMapService.GetParam<TalrolorSim1PhotoServerAddress>(config).Value;
                _sim1PhotoServerPortNumber.Value = long.TryParse(_memoryMapService.GetParam<TalrolorSim1PhotoServerPort>(config).Value, out long sim1Port) ? sim1Port.ToString() : string.Empty;
                _sim2PhotoServerAddress.Value = _memoryMapService.GetParam<TalrolorSim2PhotoServerAddress>(config).Value;
                _sim2PhotoServerPortNumber.Value = long.TryParse(_memoryMapService.GetParam<TalrolorSim2PhotoServerPort>(config).Value, out long sim2Port) ? sim2Port.ToString() : string.Empty;
                // Each photo server checkbox comes from whether its address is present, not from a
                // stored flag: a non-empty Ethernet address checks the Ethernet box, a non-empty
                // SIM 1 address the cellular box.
                _isEthernetPhotoServer.Checked = !string.IsNullOrEmpty(_ethernetPhotoServerAddress.ObservableValue);
                _isCellularNetworkPhotoServer.Checked = !string.IsNullOrEmpty(_sim1PhotoServerAddress.ObservableValue);
            }

            _serviceCode.Value = _memoryMapService.GetParam<TalrolorServiceCode>(config).Value;
            _intallerCode.Value = _memoryMapService.GetParam<TalrolorInstallerCode>(config).Value;

            if (Support.ServerWWW)
            {
                // Inverted: the box is checked when the embedded HTTP server is disabled.
                _embeddedWWWServer.Checked = !_options.IsEmbeddedHttpServer;
            }
            else
            {
                _ = LocksGroup.Items.Remove(_embeddedWWWServer);
            }

            TalrolorSystemOptions talrolorSystemOptions = _memoryMapService.GetParam<TalrolorSystemOptions>(config);
            if (Support.QuickArming)
            {
                _isAllowQuickArmingWithoutUserAuthorization.Checked = talrolorSystemOptions.IsAllowQuickArmingWithoutUserAuthorization;
            }
            else
            {
                _ = KeypadGroup.Items.Remove(_isAllowQuickArmingWithoutUserAuthorization);
            }

            KeypadGroup.Text = Support.ControlPanelSettingsKeypadAndRemotesBothSupported ? Application.Core.Resources.Resource.KeypadAndRemoteController : Application.Core.Resources.Resource.Keypad;

            // With a wired keypad the seven keypad options are loaded and the generic arming
            // confirmation checkbox is removed. Without one, those seven are removed and the
            // generic checkbox is loaded from the same option bit.
            if (Support.WiredKeypad)
            {
                _showFailuresHistoryWithSystemDiode.Checked = talrolorSystemOptions.IsShowFailuresHistoryWithSystemDiode;
                _ignoreAtsFailure.Checked = talrolorSystemOptions.IsIgnoreAtsFailure;
                _requestArmingConfirmationInCaseOfFailure.Checked = talrolorSystemOptions.IsRequestArmingConfirmationInCaseOfFailure;
                _accessToAlarmAndFaultMemoryRequiresAuthorization.Checked = talrolorSystemOptions.IsAccessToAlarmAndFaultMemoryRequiresAuthorization;
                _alarmsAndInputsInterlockingStatesAreNotDisplayed.Checked = talrolorSystemOptions.IsAlarmsAndInputsInterlockingStatesAreNotDisplayed;
                _temporaryKeyboardLockAfterThreeAccessFailures.Checked = talrolorSystemOptions.IsTemporaryKeyboardLockAfterThreeAccessFailures;
                _useDuressCode.Checked = talrolorSystemOptions.IsUseDuressCode;
                _ = KeypadGroup.Items.Remove(_isRequestArmingConfirmationInCaseOfFailure);
            }
            else
            {
                _ = KeypadGroup.Items.Remove(_showFailuresHistoryWithSystemDiode);
                _ = KeypadGroup.Items.Remove(_ignoreAtsFailure);
                _ = KeypadGroup.Items.Remove(_requestArmingConfirmationInCaseOfFailure);
                _ = KeypadGroup.Items.Remove(_accessToAlarmAndFaultMemoryRequiresAuthorization);
                _ = KeypadGroup.Items.Remove(_alarmsAndInputsInterlockingStatesAreNotDisplayed);
                _ = KeypadGroup.Items.Remove(_temporaryKeyboardLockAfterThreeAccessFailures);
                _ = KeypadGroup.Items.Remove(_useDuressCode);
                _isRequestArmingConfirmationInCaseOfFailure.Checked = talrolorSystemOptions.IsRequestArmingConfirmationInCaseOfFailure;
            }

            if (Support.PartitionArmingModeInsteadInputsInterlockingStates)
            {
                _showPartitionArmingModeInsteadOfInputsInterlockingStates.Checked = talrolorSystemOptions.IsShowPartitionArmingModeInsteadOfInputsInterlockingStates;
            }
            else
            {
                _ = KeypadGroup.Items.Remove(_showPartitionArmingModeInsteadOfInputsInterlockingStates);
            }

            if (Support.PreventArming)
            {
                _preventArmingUsingWiredKeypadWhenInputsAreAlarmingOrSabotaged.Checked = talrolorSystemOptions.IsPreventArmingUsingWiredKeypadWhenInputsAreAlarmingOrSabotaged;
            }
            else
            {
                _ = KeypadGroup.Items.Remove(_preventArmingUsingWiredKeypadWhenInputsAreAlarmingOrSabotaged);
            }

            // Lock options are loaded only when supported; otherwise they keep their current
            // values, and ShouldDisplayLocks hides the group.
            if (Support.Locks)
            {
                _isPremisesLock.Checked = talrolorSystemOptions.IsPremisesLock;
                _isDefaultsRestoralLock.Checked = talrolorSystemOptions.IsDefaultsRestoralLock;
                var isCommunicationParmsLock = _memoryMapService.GetParam<TalrolorCommunicationParametersLock>(config);
                _isCommunicationParametersLock.Checked = isCommunicationParmsLock.IsLock;
            }

            // Example: an installer on a wireless-capable device gets false; any other user on the
            // same device gets true.
            LossOfWirelessGroupVisible = !IsIntallerMode && Support.WirelessDevice;

            // A cleared enable bit selects INACTIVE whether or not
            // Support.AlarmHistoryNotificationDisabling is set; the supported branch below handles
            // the enabled case.
            if (!talrolorSystemOptions.IsAfterDisarmingDisableAlarmHistoryNotification)
            {
                _alarmHistoryNotificationDisablingDelay.SelectedItem = Application.Core.Models.TimeElement.INACTIVE;
            }

            // The field takes the length from the config parameter while the cache takes the
            // device model's length; if the two differ, the next run of the length handler treats
            // it as a change.
            if (Support.AccessCodeLength)
            {
                var codeLength = _memoryMapService.GetParam<TalrolorUserCodeLength>(config);
                _lastAccessCodeLength = _context.ObservableDevice.AccessCodeLength;
                _accessCodeLength.Value = codeLength.Value;
            }
            else
            {
                _ = AccessAndAuthorizationGroup.Items.Remove(_accessCodeLength);
            }

            if (Support.AlarmHistoryNotificationDisabling)
            {
                double alarmHistoryNotificationDelay = Application.Core.Utils.Converters.TenMilisecondsToSeconds(_memoryMapService.GetParam<TalrolorAlarmHistoryNotificationDisablingDelay>(config).Value);
                if (talrolorSystemOptions.IsAfterDisarmingDisableAlarmHistoryNotification)
                {
                    // A stored delay under 0.1 seconds with the feature enabled is treated as
                    // unset and shown as SEC_20; otherwise the delay is loaded in seconds.
                    // Example: enabled with 0 selects SEC_20, enabled with 30 loads 30, and
                    // disabled stays INACTIVE.
                    if (Math.Abs(alarmHistoryNotificationDelay) < 0.1)
                    {
                        _alarmHistoryNotificationDisablingDelay.SelectedItem = Application.Core.Models.TimeElement.SEC_20;
                    }
                    else
                    {
                        _alarmHistoryNotificationDisablingDelay.LoadValueFrom(alarmHistoryNotificationDelay);
                    }
                }

                // The keypad shortcut note is shown only when keypads and remotes are both
                // supported, and cleared otherwise.
                _alarmHistoryNotificationDisablingDelay.Info = Support.ControlPanelSettingsKeypadAndRemotesBothSupported ? (new Application.Core.Domain.WirelessDevices.Keypads.Models.Kp3wKeypad().NameShortcut ?? "") : string.Empty;
            }
            else
            {
                _ = KeypadGroup.Items.Remove(_alarmHistoryNotificationDisablingDelay);
            }

            // The four summary lock flags are reset after the checkboxes are loaded; afterwards
            // only the lock checkbox handlers change them.
            SummaryHelper.IsPremisesLocked = SummaryHelper.IsDefaultsRestoralLocked = SummaryHelper.IsCommunicationParametersLocked = SummaryHelper.IsEmbeddedWWWServerLocked = false;
            // Reassigns every change handler now that the controls hold the new values.
            AddActions();
        }

        /// <summary>
        /// Writes the controls into the given device's config. With validates true, a field that
        /// fails ValidatorAssistant.FieldValidates keeps its old config value; with false every
        /// field is written as it stands. Composite parameters are read, changed and written back,
        /// so bits this page does not manage are kept.
        /// </summary>
        public void UpdateContext(Application.Core.Domain.Device.IDevice device, bool validates = true)
        {
            var config = device.Config;

            // ACCESS AND AUTHORIZATION
            if (!validates || ValidatorAssistant.FieldValidates(_simCard1Pin))
            {
                _memoryMapService.SetParam<TalrolorSim1CardPin>(config, _simCard1Pin.Value);
            }

            if (Support.DualSim)
            {
                // Global options are read, changed and written back; the WWW block further down
                // reads them afresh from config, so it starts from this write.
                var global = _memoryMapService.GetParam<TalrolorGlobalOptions>(config);
                global.IsDualSimEnable = _isDualSim.Checked;
                _memoryMapService.SetParam(config, global);

                if (!validates || ValidatorAssistant.FieldValidates(_simCard2Pin))
                {
                    _memoryMapService.SetParam<TalrolorSim2CardPin>(config, _simCard2Pin.Value);
                }

                // Zero is written when the test checkbox is off, matching the zero-means-off rule
                // seen on load.
                _memoryMapService.SetParam<TalrolorTestInactiveSimCard>(config, _isTestInactiveSimCard.Checked ? (uint)Application.Core.Utils.Converters.HoursToTenMiliseconds(_testInactiveSimCardEveryPeriod.Value) : 0);
            }

            if (Support.WirelessDevice)
            {
                // The selected value is in hours here and goes back to the parameter's unit
                // through HoursToTenMiliseconds.
                double ttd = _lossOfWirelessDevicesTimeToDetect.SelectedValueInCustomValueType.Value;
                _memoryMapService.SetParam<TalrolorTimeToDetectLossOfWirelessDevice>(config, (uint)Application.Core.Utils.Converters.HoursToTenMiliseconds(ttd));

                // Zero is written when repeated notification is unchecked.
                _memoryMapService.SetParam<TalrolorLossOfWirelessDeviceRepeatEvery>(config, _isCyclicallySendingNotifications.Checked ? (uint)Application.Core.Utils.Converters.HoursToTenMiliseconds(_lossOfWirelessDevicesRepeatEvery.Value) : 0);
            }

            // ACCESS AND AUTHORIZATION
            var restrictions = _memoryMapService.GetParam<TalrolorRestrictions>(config);
            // Restrictions are updated in place and written on every save, whatever the device
            // supports.
            restrictions.IsAllowUsersRemoteManagement = _isUsersRemoteManagementEnable.CheckedObservable;
            _memoryMapService.SetParam(config, restrictions);

            // PHOTO SERVER
            if (Support.PhotoServer)
            {
                if (!validates || ValidatorAssistant.FieldValidates(_ethernetPhotoServerAddress))
                {
                    // Example: with the Ethernet box clear, an empty address is saved whatever the
                    // field holds, and on the next load that empty address leaves the box clear.
                    _memoryMapService.SetParam<TalrolorEthernetPhotoServerAddress>(config, _isEthernetPhotoServer.Checked ? _ethernetPhotoServerAddress.Value : string.Empty);
                }

                if (!validates || ValidatorAssistant.FieldValidates(_ethernetPhotoServerPortNumber))
                {
                    // Non-empty ports are re-rendered through long.Parse, so "0443" is stored as
                    // "443"; an empty field stores an empty string.
                    _memoryMapService.SetParam<TalrolorEthernetPhotoServerPort>(config, string.IsNullOrEmpty(_ethernetPhotoServerPortNumber.Value) ? "" : long.Parse(_ethernetPhotoServerPortNumber.Value).ToString());
                }

                if (!validates || ValidatorAssistant.FieldValidates(_sim1PhotoServerAddress))
                {
                    _memoryMapService.SetParam<TalrolorSim1PhotoServerAddress>(config, _isCellularNetworkPhotoServer.Checked ? _sim1PhotoServerAddress.Value : string.Empty);
                }

                if (!validates || ValidatorAssistant.FieldValidates(_sim1PhotoServerPortNumber))
                {
                    _memoryMapService.SetParam<TalrolorSim1PhotoServerPort>(config, string.IsNullOrEmpty(_sim1PhotoServerPortNumber.Value) ? "" : long.Parse(_sim1PhotoServerPortNumber.Value).ToString());
                }

                if (!validates || ValidatorAssistant.FieldValidates(_sim2PhotoServerAddress))
                {
                    // The SIM 2 address is written as entered, independent of the dual SIM and
                    // cellular checkboxes.
                    _memoryMapService.SetParam<TalrolorSim2PhotoServerAddress>(config, _sim2PhotoServerAddress.Value);
                }

                if (!validates || ValidatorAssistant.FieldValidates(_sim2PhotoServerPortNumber))
                {
                    _memoryMapService.SetParam<TalrolorSim2PhotoServerPort>(config, string.IsNullOrEmpty(_sim2PhotoServerPortNumber.Value) ? "" : long.Parse(_sim2PhotoServerPortNumber.Value).ToString());
                }

                // With DHCP the five network fields are stored as empty strings; of the five, only
                // the address goes through validation.
                bool isDhcp = IpUtils.IsDhcp((IpType)_networkParameterIP.SelectedItem);
                if (!validates || ValidatorAssistant.FieldValidates(_networkParameterAddress))
                {
                    _memoryMapService.SetParam<TalrolorEthernetNetworkParametersAddress>(config, isDhcp ? "" : _networkParameterAddress.Value);
                }

                _memoryMapService.SetParam<TalrolorEthernetNetworkParametersMask>(config, isDhcp ? "" : _networkParameterMask.Value);
                _memoryMapService.SetParam<TalrolorEthernetNetworkParametersGate>(config, isDhcp ? "" : _networkParameterGate.Value);
                _memoryMapService.SetParam<TalrolorEthernetNetworkParametersDns1>(config, isDhcp ? "" : _networkParameterDns1.Value);
                _memoryMapService.SetParam<TalrolorEthernetNetworkParametersDns2>(config, isDhcp ? "" : _networkParameterDns2.Value);

                // APN name and user ID are taken from ObservableValue and the password from Value;
                // the backup set is written only on dual SIM devices.
                _memoryMapService.SetParam<TalrolorPrimaryNameApn>(config, _primaryApnName.ObservableValue);
                _memoryMapService.SetParam<TalrolorPrimaryUseIdApn>(config, _primaryApnUserId.ObservableValue);
                _memoryMapService.SetParam<TalrolorPrimaryUserPasswordApn>(config, _primaryApnUserPassword.Value);

                if (_context.CurrentContext.Properties.Support.DualSim)
                {
                    _memoryMapService.SetParam<TalrolorBackupNameApn>(config, _backupApnName.ObservableValue);
                    _memoryMapService.SetParam<TalrolorBackupUseIdApn>(config, _backupApnUserId.ObservableValue);
                    _memoryMapService.SetParam<TalrolorBackupUserPasswordApn>(config, _backupApnUserPassword.Value);
                }
            }

            // SIGNALING PARAMETERS
            double chirpOptionsDelayBetweenSignals = _delayBetweenSignals.SelectedValueInCustomValueType.Value;
            // Chirp values are held in milliseconds by the MS custom type and converted to the
            // stored unit before writing.
            _memoryMapService.SetParam<TalrolorChirpOptionsDelayBetweenSignals>(config, (uint)Application.Core.Utils.Converters.MilisecondsToTenMiliseconds(chirpOptionsDelayBetweenSignals));
            double chirpOptionsSignalDuration = _signalDuration.SelectedValueInCustomValueType.Value;
            _memoryMapService.SetParam<TalrolorChirpOptionsSignalDuration>(config, (uint)Application.Core.Utils.Converters.MilisecondsToTenMiliseconds(chirpOptionsSignalDuration));

            // WATCHDOGS
            var watchdogGSM = WatchdogAssistant.GetWatchdogParams<TalrolorWatchdogSettingsParam, TalrolorWatchdogTimeoutParam, TalrolorWatchdogOptionsParam>(WatchdogType.Gsm, _isGsmWatchdog, _gsmReactAfterInactivityTime, _gsmResetDevice);
            _memoryMapService.SetParam(config, watchdogGSM);

            double detectionPowerFailureAfterTime = _reportPowerFailureLongerThan.SelectedValueInCustomValueType.Value;
            _memoryMapService.SetParam<TalrolorDetectionPowerFailureAfterTime>(config, (uint)Application.Core.Utils.Converters.SecondsToTenMiliseconds(detectionPowerFailureAfterTime));

            if (!validates || ValidatorAssistant.FieldValidates(_serviceCode))
            {
                _memoryMapService.SetParam<TalrolorServiceCode>(config, _serviceCode.Value);
            }

            if (!validates || ValidatorAssistant.FieldValidates(_intallerCode))
            {
                _memoryMapService.SetParam<TalrolorInstallerCode>(config, _intallerCode.Value);
            }

            if (Support.ServerWWW)
            {
                var global = _memoryMapService.GetParam<TalrolorGlobalOptions>(config);
                // Inverse mapping as on load: a checked box stores IsEmbeddedHttpServer as false.
                global.IsEmbeddedHttpServer = !_embeddedWWWServer.Checked;
                _memoryMapService.SetParam(config, global);
            }

            var talrolorSystemOptions = _memoryMapService.GetParam<TalrolorSystemOptions>(config);

            // Written first from the generic checkbox. With a wired keypad the assignment in the
            // block below overwrites it with the wired-keypad checkbox, so this order decides
            // which control wins.
            talrolorSystemOptions.IsRequestArmingConfirmationInCaseOfFailure = _isRequestArmingConfirmationInCaseOfFailure.Checked;

            // Options outside the device's support are not touched and keep the values just read
            // from config.
            if (Support.QuickArming)
            {
                talrolorSystemOptions.IsAllowQuickArmingWithoutUserAuthorization = _isAllowQuickArmingWithoutUserAuthorization.Checked;
            }

            if (Support.WiredKeypad)
            {
                talrolorSystemOptions.IsShowFailuresHistoryWithSystemDiode = _showFailuresHistoryWithSystemDiode.Checked;
                talrolorSystemOptions.IsIgnoreAtsFailure = _ignoreAtsFailure.Checked;
                talrolorSystemOptions.IsRequestArmingConfirmationInCaseOfFailure = _requestArmingConfirmationInCaseOfFailure.Checked;
                talrolorSystemOptions.IsAccessToAlarmAndFaultMemoryRequiresAuthorization = _accessToAlarmAndFaultMemoryRequiresAuthorization.Checked;
                talrolorSystemOptions.IsAlarmsAndInputsInterlockingStatesAreNotDisplayed = _alarmsAndInputsInterlockingStatesAreNotDisplayed.Checked;
                talrolorSystemOptions.IsTemporaryKeyboardLockAfterThreeAccessFailures = _temporaryKeyboardLockAfterThreeAccessFailures.Checked;
                talrolorSystemOptions.IsUseDuressCode = _useDuressCode.Checked;
            }

            if (Support.PartitionArmingModeInsteadInputsInterlockingStates)
            {
                talrolorSystemOptions.IsShowPartitionArmingModeInsteadOfInputsInterlockingStates = _showPartitionArmingModeInsteadOfInputsInterlockingStates.Checked;
            }

            if (Support.PreventArming)
            {
                talrolorSystemOptions.IsPreventArmingUsingWiredKeypadWhenInputsAreAlarmingOrSabotaged = _preventArmingUsingWiredKeypadWhenInputsAreAlarmingOrSabotaged.Checked;
            }
            // Premises and defaults locks live in the system options; the communication parameters
            // lock is written separately below.
            if (Support.Locks)
            {
                talrolorSystemOptions.IsPremisesLock = _isPremisesLock.Checked;
                talrolorSystemOptions.IsDefaultsRestoralLock = _isDefaultsRestoralLock.Checked;
            }

            // The enable bit follows the selection: any entry other than INACTIVE sets it, also on
            // devices without the delay feature.
            talrolorSystemOptions.IsAfterDisarmingDisableAlarmHistoryNotification = (Application.Core.Models.TimeElement)_alarmHistoryNotificationDisablingDelay.SelectedItem != Application.Core.Models.TimeElement.INACTIVE;
            // All system option changes made above go out in this single write.
            _memoryMapService.SetParam(config, talrolorSystemOptions);

            if (Support.Locks)
            {
                var communicationParametersLock = _memoryMapService.GetParam<TalrolorCommunicationParametersLock>(config);
                communicationParametersLock.IsLock = _isCommunicationParametersLock.Checked;
                _memoryMapService.SetParam(config, communicationParametersLock);
            }

            if (Support.AccessCodeLength)
            {
                // The 4 to 7 range of the field fits in the byte.
                _memoryMapService.SetParam<TalrolorUserCodeLength>(config, (byte)_accessCodeLength.Value);
            }

            if (Support.AlarmHistoryNotificationDisabling)
            {
                // The selected value is in seconds and is converted with SecondsToTenMiliseconds
                // before writing.
                double alarmHistoryNotificationDelay = _alarmHistoryNotificationDisablingDelay.SelectedValueInCustomValueType.Value;
                _memoryMapService.SetParam<TalrolorAlarmHistoryNotificationDisablingDelay>(config, (uint)Application.Core.Utils.Converters.SecondsToTenMiliseconds(alarmHistoryNotificationDelay));
            }

            _logger.Info($"{this} updated context");
        }
    }
}
