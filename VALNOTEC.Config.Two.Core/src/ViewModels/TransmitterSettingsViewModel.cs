/*
 * Backs the transmitter settings screen. It builds three groups of list items: access and
 * authorization, locks, and power supply and communication stability. Checkbox items own nested
 * child items. When a NewConfigurationMessage arrives, Initialize fills the items from the current
 * configuration's memory map, and UpdateContext writes them back into a device configuration.
 * ValidateMessage and SearchMessage are answered from the same fields. The constructor must run
 * InitializeGroups and AddActions, which read the context's current support flags. Initialize must
 * then set Support before SetValidateRules, UpdateContext or Validate use it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.MemoryMap.Params.ParamTypes.CustomParams;
using Application.Core.Domain.MemoryMap.Parameters.Transmitter;
using Application.Core.Domain.MemoryMap.Parameters.Transmitter.CustomParams;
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
using VALNOTEC.Config.Two.Core.Utils;
using IDataContext = Application.Core.DataContext.IDataContext;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    /// <summary>
    /// Implements IContextUpdater through UpdateContext, which copies the screen's values into a
    /// given device configuration.
    /// </summary>
    public class TransmitterSettingsViewModel : BaseViewModel, IContextUpdater
    {
        private GroupListItemModel _accessAndAuthorizationGroup = new GroupListItemModel
        {
            Text = Resource.AccessAndAuthorization
        };

        /// <summary>
        /// Set in Initialize from the context's authorization type. When true, the locks section is
        /// hidden and the GSM watchdog item is removed.
        /// </summary>
        private bool _isIntallerMode;

        #region [Code]

        /// <summary>
        /// The code and PIN fields are created in the constructor, because they need the inherited
        /// _messenger.
        /// </summary>
        private readonly PasswordTextListItemModel _simCard1Pin;
        private readonly PasswordTextListItemModel _serviceCode;
        private readonly PasswordTextListItemModel _intallerCode;
        private readonly PasswordTextListItemModel _userCode;
        private readonly PasswordTextListItemModel _monitorCode;
        private readonly PasswordTextListItemModel _firmwareCode;
        /// <summary>
        /// Parent checkbox whose only child is _monitorCode. Its state is saved as
        /// IsMonitoringDataEncrypted and is also one of the four conditions read by
        /// IsValidGrade3Code.
        /// </summary>
        private readonly CheckableListItemModel _useMonitorCode = new CheckableListItemModel
        {
            Text = Resource.DeviceStateCode
        };
        private readonly CheckableListItemModel _useFirmwareCode = new CheckableListItemModel
        {
            Text = Resource.FirmwareChangeCode,
        };

        #endregion

        private GroupListItemModel _locksGroup = new GroupListItemModel
        {
            Text = Resource.Locks
        };
        private readonly CheckableListItemModel _isDefaultsRestoralLock = new CheckableListItemModel
        {
            Text = Resource.DefaultsRestoral
        };
        private readonly CheckableListItemModel _isCommunicationParametersLock = new CheckableListItemModel
        {
            Text = Resource.CommunicationParameters
        };

        private readonly CheckableListItemModel _embeddedWWWServer = new CheckableListItemModel
        {
            Text = Resource.WWWServer,
        };

        private readonly CheckableListItemModel _temporarilyBlockAccess = new CheckableListItemModel
        {
            Text = Resource.TemporarilyBlockAccessAfterThreeFailedAuthorizationAttempts
        };

        private GroupListItemModel _communicationStabilityGroup = new GroupListItemModel
        {
            Text = Resource.PowerSupplyAndCommunicationStability
        };

        /// <summary>
        /// The loaded value is in seconds, matching CustomValueType SEC. Initialize converts it
        /// from the stored ten-millisecond units, and UpdateContext converts it back.
        /// </summary>
        private readonly ComboBoxTimeItemModel _reportPowerFailureLongerThan = new ComboBoxTimeItemModel
        {
            Text = Resource.ReportPowerFailureLongerThan,
            ComboBoxItems = new List<object>
            {
                TimeElement.SEC_30,
                TimeElement.MIN_1,
                TimeElement.MIN_5,
                TimeElement.MIN_15,
                TimeElement.MIN_20,
                TimeElement.MIN_30,
                TimeElement.HOUR_1,
                TimeElement.HOUR_2,
                TimeElement.HOUR_3,
                TimeElement.HOUR_4,
                TimeElement.HOUR_5,
                TimeElement.HOUR_6,
                TimeElement.HOUR_12,
                TimeElement.HOUR_24,
                TimeElement.DAY_2,
                TimeElement.DAY_3,
                TimeElement.DAY_4,
                TimeElement.DAY_5,
                TimeElement.DAY_6
            },
            CustomValueType = TimeValue.TimeType.SEC
        };

        /// <summary>
        /// Enables the battery threshold slider. Unchecked is saved as 0, and a stored 0 loads as
        /// unchecked.
        /// </summary>
        private readonly CheckableListItemModel _isSleepWhenBatteryVoltageLessThan = new CheckableListItemModel
        {
            Text = Resource.SleepWhenBatteryVoltage,
        };

        /// <summary>
        /// Slider in whole units from 8 to 12. It is stored multiplied by 1000, so 10 on the slider
        /// is saved as 10000.
        /// </summary>
        private readonly SliderListItemModel _sleepWhenBatteryVoltageLessThan = new SliderListItemModel
        {
            Text = Resource.LessThan,
            Min = 8,
            Max = 12
        };

        private readonly CheckableListItemModel _isGsmWatchdog = new CheckableListItemModel
        {
            Text = Resource.MonitorEventState__StateGeneral__GSM_WATCHDOG
        };

        /// <summary>
        /// Child of _isGsmWatchdog. The items come from TimeElementFactory.WatchdogElements, and
        /// custom values are in hours.
        /// </summary>
        private readonly ComboBoxTimeItemModel _gsmReactAfterInactivityTime = new ComboBoxTimeItemModel
        {
            Text = Resource.AfterTime,
            ComboBoxItems = TimeElementFactory.WatchdogElements.Cast<object>().ToList(),
            CustomValueType = TimeValue.TimeType.HOUR
        };

        private readonly CheckableListItemModel _gsmResetDevice = new CheckableListItemModel
        {
            Text = Resource.DeviceReset
        };

        /// <summary>
        /// Device capability flags. They gate which parameters Initialize, Validate and
        /// UpdateContext touch, and they feed ShouldDisplayLocks.
        /// </summary>
        private DeviceSupportedProperties _support;

        #region [SIM Card]

        private readonly PasswordTextListItemModel _simCard2Pin;
        private readonly CheckableListItemModel _isDualSim = new CheckableListItemModel
        {
            Text = Resource.UseBackupSimCard,
        };
        private readonly CheckableListItemModel _isTestInactiveSimCard = new CheckableListItemModel
        {
            Text = Resource.TestInactiveSimCard
        };
        /// <summary>
        /// Test period in hours, from 1 to 24. It is stored in ten-millisecond units, and 0 in
        /// storage means the test is off.
        /// </summary>
        private readonly SliderListItemModel _testInactiveSimCardEveryPeriod = new SliderListItemModel
        {
            Text = Resource.EveryPeriod,
            Min =  1,
            Max = 24,
            Sufix = Resource.UnitHourSufix,
            LargeChange = 3
        };
        /// <summary>
        /// Child of the stability group. InitializeGroups removes it when the device lacks
        /// non-volatile event support.
        /// </summary>
        private CheckableListItemModel _enableNonVolatileEvents = new CheckableListItemModel
        {
            Text = Resource.EnableNonVolatileEventsMonitoring
        };

        #endregion

        private readonly IMemoryMapService _memoryMapService;
        private readonly IDataContext _context;

        public override string Title => Resource.TransmitterSettings;

        public GroupListItemModel AccessAndAuthorizationGroup
        {
            get => _accessAndAuthorizationGroup;
            set => SetProperty(ref _accessAndAuthorizationGroup, value);
        }

        public bool IsIntallerMode
        {
            get => _isIntallerMode;
            set
            {
                SetProperty(ref _isIntallerMode, value);
                RaisePropertyChanged(() => ShouldDisplayLocks);
            }
        }

        public GroupListItemModel LocksGroup
        {
            get => _locksGroup;
            set => SetProperty(ref _locksGroup, value);
        }

        public GroupListItemModel CommunicationStabilityGroup
        {
            get => _communicationStabilityGroup;
            set => SetProperty(ref _communicationStabilityGroup, value);
        }

        /// <summary>
        /// True only when the device reports lock support and the user is not in installer mode. A
        /// null Support gives false, so the locks stay hidden before the first configuration loads.
        /// </summary>
        public bool ShouldDisplayLocks => (Support?.Locks ?? false) && !IsIntallerMode;

        public DeviceSupportedProperties Support
        {
            get => _support;
            // Changing Support also raises ShouldDisplayLocks, because that property is computed
            // from it. The IsIntallerMode setter does the same.
            set
            {
                SetProperty(ref _support, value);
                RaisePropertyChanged(() => ShouldDisplayLocks);
            }
        }

        /// <summary>
        /// Creates the fields, wires the groups and change actions, then subscribes to
        /// configuration, validation and search messages. The tokens are kept in
        /// _subscriptionTokens.
        /// </summary>
        [SuppressMessage("ReSharper", "ObjectCreationAsStatement")]
        public TransmitterSettingsViewModel(IMemoryMapService memoryMapService, IDataContext context)
        {
            _memoryMapService = memoryMapService;
            _context = context;

            // These ValueRegexAction values apply only until the first Initialize.
            // SetValidateRules then replaces them for the service, installer, monitor and firmware
            // codes.
            _serviceCode = new PasswordTextListItemModel(7, _messenger)
            {
                Text = Resource.ServiceCode,
                Hint = Resource.EnterServiceCode,
                CanPeek = true,
                ValueRegexAction = Functions.IsCodeText
            };
            _intallerCode = new PasswordTextListItemModel(7, _messenger)
            {
                Text = Resource.InstallerCode,
                Hint = Resource.EnterInstallerCode, 
                CanPeek = true,
                ValueRegexAction = Functions.IsCodeText
            };
            _userCode = new PasswordTextListItemModel(31, _messenger)
            {
                Text = Resource.UserCode,
                Hint = Resource.EnterUserCode, 
                CanPeek = true,
                ValueRegexAction = Functions.IsOnlyDigitsEmptyable
            };
            _monitorCode = new PasswordTextListItemModel(7, _messenger)
            {
                Text = Resource.DeviceStateCode,
                Hint = Resource.EnterDeviceStateCode,
                CanPeek = true,
                ValueRegexAction = Functions.IsCodeText
            };
            _firmwareCode = new PasswordTextListItemModel(7, _messenger)
            {
                Text = Resource.FirmwareChangeCode,
                Hint = Resource.EnterFirmwareChangeCode, 
                CanPeek = true,
                ValueRegexAction = Functions.IsCodeText
            };
            // The SIM PINs get no ValueRegexAction and are limited only by MaxLength 8. The label
            // is built by putting the SIM number into the template's {0} placeholder.
            _simCard1Pin = new PasswordTextListItemModel(15, _messenger)
            {
                Text = Resource.SimCardPinTemplate.Replace("{0}", "1"),
                Hint = Resource.EnterSimCardPin,
                CanPeek = true,
                MaxLength = 8
            };
            _simCard2Pin = new PasswordTextListItemModel(15, _messenger)
            {
                Text = Resource.SimCardPinTemplate.Replace("{0}", "2"),
                Hint = Resource.EnterSimCardPin,
                CanPeek = true,
                MaxLength = 8
            };
            // InitializeGroups reads _context.CurrentContext, so a current context must already
            // exist when this view model is built.
            InitializeGroups();

            AddActions();

            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize));
            _subscriptionTokens.Add(_messenger.Subscribe<ValidateMessage>(Validate));
            _subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search));
        }

        /// <summary>
        /// Adds a result group headed with this screen's title to the shared search message. No
        /// elements are added to it here.
        /// </summary>
        private void Search(SearchMessage message)
        {
            var searchedGroup = new SearchedElementsGroup
            {
                Header = Title
            };
            message.SearchElementsGroups.Add(searchedGroup);
        }

        /// <summary>
        /// True when the text differs from both the installer and service code values. For example,
        /// a monitor code equal to the service code fails. The comparison is the culture-sensitive,
        /// case-sensitive string.Compare.
        /// </summary>
        private bool IsUniqueCode(string text)
        {
            return string.Compare(text, _intallerCode.Value) != 0 && string.Compare(text, _serviceCode.Value) != 0;
        }

        /// <summary>
        /// Reports invalid fields under the path "Transmitter settings -&gt; Access and
        /// authorization". Firmware, monitor and user codes are checked only when Support says the
        /// device has them.
        /// </summary>
        private void Validate(ValidateMessage message)
        {
            var group = Resource.TransmitterSettings + " -> " + Resource.AccessAndAuthorization;
            ValidatorAssistant.AddIfWrong(message, _serviceCode, group, this);
            ValidatorAssistant.AddIfWrong(message, _intallerCode, group, this);
            if (Support.FirmwareCode)
            {
                ValidatorAssistant.AddIfWrong(message, _firmwareCode, group, this);
            }
            if (Support.MonitorCode)
            {
                ValidatorAssistant.AddIfWrong(message, _monitorCode, group, this);
            }
            ValidatorAssistant.AddIfWrong(message, _simCard1Pin, group, this);
            if (Support.UserCode)
            {
                ValidatorAssistant.AddIfWrong(message, _userCode, group, this);
            }
        }
        
        /// <summary>
        /// Builds the item tree: each checkbox's Items list holds the controls it reveals, and each
        /// group lists its top-level items. This method is called only from the constructor, so
        /// items removed later are never added back by this class.
        /// </summary>
        private void InitializeGroups()
        {
            _isTestInactiveSimCard.Items = new List<ListItemModel>
            {
                _testInactiveSimCardEveryPeriod
            };
            _isDualSim.Items = new List<ListItemModel>
            {
                _simCard2Pin,
                _isTestInactiveSimCard
            };
            _useMonitorCode.Items = new List<ListItemModel>
            {
                _monitorCode,
            };
            _useFirmwareCode.Items = new List<ListItemModel>
            {
                _firmwareCode
            };
            AccessAndAuthorizationGroup.Items = new List<ListItemModel>
            {
                _serviceCode,
                _intallerCode,
                _userCode,
                _useFirmwareCode,
                _useMonitorCode,
                _simCard1Pin,
                _isDualSim
            };
            LocksGroup.Items = new List<ListItemModel>
            {
                _isDefaultsRestoralLock,
                _isCommunicationParametersLock,
                _embeddedWWWServer,
                _temporarilyBlockAccess
            };
            _isGsmWatchdog.Items = new List<ListItemModel>
            {
                _gsmReactAfterInactivityTime,
                _gsmResetDevice
            };
            _isSleepWhenBatteryVoltageLessThan.Items = new List<ListItemModel>
            {
                _sleepWhenBatteryVoltageLessThan
            };
            CommunicationStabilityGroup.Items = new List<ListItemModel>
            {
                _reportPowerFailureLongerThan,
                _isSleepWhenBatteryVoltageLessThan,
                _isGsmWatchdog,
                _enableNonVolatileEvents
            };
            // These two removals use the context's support flags at construction time, not the
            // Support property, which is still null at this point.
            if (!_context.CurrentContext.Properties.Support.NonVolatileEvents)
            {
                CommunicationStabilityGroup.Items.Remove(_enableNonVolatileEvents);
            }
            if (!_context.CurrentContext.Properties.Support.SleepWhenBatteryVoltageLessThan)
            {
                CommunicationStabilityGroup.Items.Remove(_isSleepWhenBatteryVoltageLessThan);
            }
        }

        /// <summary>
        /// The lock checkboxes copy their state into the static SummaryHelper flags, but only for
        /// devices that support locks. The dual SIM checkbox pushes its state to the observable
        /// device.
        /// </summary>
        private void AddActions()
        {
            if (_context.CurrentContext.Properties.Support.Locks)
            {
                _isDefaultsRestoralLock.ChangeStateAction = () => { SummaryHelper.IsDefaultsRestoralLocked = _isDefaultsRestoralLock.Checked; };
                _isCommunicationParametersLock.ChangeStateAction = () => { SummaryHelper.IsCommunicationParametersLocked = _isCommunicationParametersLock.Checked; };
                _embeddedWWWServer.ChangeStateAction = () => { SummaryHelper.IsEmbeddedWWWServerLocked = _embeddedWWWServer.Checked; };
            }
            _isDualSim.ChangeStateAction = () =>
            {
                _context.ObservableDevice.IsDualSim = _isDualSim.Checked;
            };
        }

        /// <summary>
        /// Masks the SIM PINs and the installer, service and user codes again each time the screen
        /// is shown.
        /// </summary>
        public override void ViewAppearing()
        {
            _simCard1Pin.DisplayValue = false;
            _simCard2Pin.DisplayValue = false;
            _intallerCode.DisplayValue = false;
            _serviceCode.DisplayValue = false;
            _userCode.DisplayValue = false;
        }

        /// <summary>
        /// Fills every item from the current configuration's memory map. Unsupported items are
        /// removed from their groups, and their parameters are not read.
        /// </summary>
        private void Initialize(NewConfigurationMessage message)
        {
            var config = _context.CurrentContext.Config;
            // Must come first: SetValidateRules reads Support.Grade3, and the branches below read
            // the other flags.
            Support = _context.CurrentContext.Properties.Support;
            IsIntallerMode = _context.CurrentContext.AuthorizationType == AuthorizationType.Installer;
            SetValidateRules();

            _serviceCode.Value = _memoryMapService.GetParam<TransmitterServiceCode>(config).Value;
            _intallerCode.Value = _memoryMapService.GetParam<TransmitterInstallerCode>(config).Value;
            _simCard1Pin.Value = _memoryMapService.GetParam<TransmitterPin1Code>(config).Value;

            // Removed from the group only. The watchdog controls are still loaded below and saved
            // by UpdateContext.
            if (IsIntallerMode)
            {
                CommunicationStabilityGroup.Items.Remove(_isGsmWatchdog);
            }

            var options = _memoryMapService.GetParam<TransmitterGlobalOptions>(config);

            // Inverted: the checkbox is checked when the embedded HTTP server option is off.
            // UpdateContext writes it back with the same inversion.
            _embeddedWWWServer.Checked = !options.IsEmbeddedHttpServer;
            if (_context.CurrentContext.Properties.Support.NonVolatileEvents)
            {
                _enableNonVolatileEvents.Checked = options.EnableNonVolatileEvents;
            }
            // Clears all three summary lock flags, so flags left from a previous configuration do
            // not carry over, for example to a device without lock support.
            SummaryHelper.IsEmbeddedWWWServerLocked = SummaryHelper.IsDefaultsRestoralLocked = SummaryHelper.IsCommunicationParametersLocked = false;

            if (Support.Locks)
            {
                var defaultsLock = _memoryMapService.GetParam<TransmitterDefaultsRestoralLock>(config);
                // Any nonzero stored value counts as locked. UpdateContext writes 1 or 0.
                _isDefaultsRestoralLock.Checked = defaultsLock.Value != 0;
                var communicationParamsLock = _memoryMapService.GetParam<TransmitterCommunicationParametersLock>(config);
                _isCommunicationParametersLock.Checked = communicationParamsLock.Value != 0;
            }
            
            if (Support.DualSim)
            {
                _isDualSim.Checked = options.IsDualSim;
                _simCard2Pin.Value = _memoryMapService.GetParam<TransmitterSim2CardPin>(config).Value;
                // Converts the stored ten-millisecond value to hours, then casts to long. For
                // example, 360000 (3600 seconds) becomes 1 hour.
                var timeOfTestInactiveSimCard = (long)_memoryMapService.GetParam<TransmitterTimeOfTestInactiveSimCard>(config).Value.TenMilisecondsToHours();
                // A stored 0 means the test is disabled. The slider then shows the default period
                // instead of 0, which is below its minimum of 1, and the checkbox is cleared on
                // the next line.
                _testInactiveSimCardEveryPeriod.Value = timeOfTestInactiveSimCard == 0 ? ((long)TransmitterTimeOfTestInactiveSimCard.Default.TenMilisecondsToHours()) : timeOfTestInactiveSimCard;
                _isTestInactiveSimCard.Checked = timeOfTestInactiveSimCard > 0;
            }
            else
            {
                AccessAndAuthorizationGroup.Items.Remove(_isDualSim);
            }

            if (Support.MonitorCode)
            {
                var monitoringCodeSettings = _memoryMapService.GetParam<TransmitterMonitoringCodeSettings>(config);
                _useMonitorCode.Checked = monitoringCodeSettings.IsMonitoringDataEncrypted;
                _monitorCode.Value = _memoryMapService.GetParam<TransmitterMonitoringCode>(config).Value;
            }
            else
            {
                AccessAndAuthorizationGroup.Items.Remove(_useMonitorCode);
            }

            if (Support.FirmwareCode)
            {
                var firmwareSettings = _memoryMapService.GetParam<TransmitterFirmwareCodeSettings>(config);
                _useFirmwareCode.Checked = firmwareSettings.IsFirmwarePasswordRequired;
                _firmwareCode.Value = _memoryMapService.GetParam<TransmitterFirmwareCode>(config).Value;
            }
            else
            {
                AccessAndAuthorizationGroup.Items.Remove(_useFirmwareCode);
            }

            if (Support.UserCode)
            {
                _userCode.Value = _memoryMapService.GetParam<TransmitterUserCode>(config).Value;
            }
            else
            {
                AccessAndAuthorizationGroup.Items.Remove(_userCode);
            }
            // Stored in ten-millisecond units and converted to seconds for the combo box. For
            // example, 6000 becomes 60 seconds.
            var powerFailure = _memoryMapService.GetParam<TransmitterDetectionPowerFailureAfterTime>(config).Value.TenMilisecondsToSeconds();
            _reportPowerFailureLongerThan.LoadValueFrom(powerFailure, true);

            // Reads the GSM watchdog parameter. WatchdogAssistant then sets the enable checkbox,
            // the inactivity time and the reset option from it.
            var watchdogParam = _memoryMapService.GetParam<TransmitterWatchdogSettingsParam>(config, WatchdogType.Gsm);
            WatchdogAssistant.SetWatchdogControls<TransmitterWatchdogTimeoutParam, TransmitterWatchdogOptionsParam>(_isGsmWatchdog, _gsmReactAfterInactivityTime, _gsmResetDevice, watchdogParam);
            
            if (Support.SleepWhenBatteryVoltageLessThan)
            {
                var sleepWhenBatteryVoltageLessThan = _memoryMapService.GetParam<TransmitterSleepWhenBatteryVoltageLessThan>(config);
                var value = sleepWhenBatteryVoltageLessThan.Value;
                _isSleepWhenBatteryVoltageLessThan.Checked = value > 0;
                // A positive stored value is divided by 1000 for the slider, so 11000 shows 11. A
                // stored 0 leaves the feature unchecked and parks the slider at its Max of 12.
                _sleepWhenBatteryVoltageLessThan.Value = value > 0 ? value / 1000 : _sleepWhenBatteryVoltageLessThan.Max;
            }
            
            // Any positive attempt count checks the box. UpdateContext writes 3 when it is checked
            // and 0 otherwise.
            var isTemproraryBlocked = _memoryMapService.GetParam<TransmitterBadCodeAttempts>(config).Value > 0;
            _temporarilyBlockAccess.Checked = isTemproraryBlocked;
        }

        /// <summary>
        /// For Grade3 devices, the service and installer codes use IsValidGrade3Code, which is
        /// re-evaluated on each check. Other devices use IsCodeText. The monitor and firmware codes
        /// must also pass IsUniqueCode, so neither may equal the service or installer code. The
        /// service and installer codes are not compared with each other.
        /// </summary>
        private void SetValidateRules()
        {
            var func = Support.Grade3 ? new Func<string, bool>(IsValidGrade3Code) : Functions.IsCodeText;
            _serviceCode.ValueRegexAction = func;
            _intallerCode.ValueRegexAction = func;
            _monitorCode.ValueRegexAction = text => func.Invoke(text) && IsUniqueCode(text);
            _firmwareCode.ValueRegexAction = text => func.Invoke(text) && IsUniqueCode(text);
        }

        /// <summary>
        /// Applies the stricter IsLongCodeText rule only when all four options are checked:
        /// firmware code, monitor code, defaults restoral lock and temporary block. If any one is
        /// cleared, the normal IsCodeText rule applies. The options are read at validation time, so
        /// toggling them changes the outcome.
        /// </summary>
        private bool IsValidGrade3Code(string text)
        {
            var result = !_useFirmwareCode.Checked || !_useMonitorCode.Checked || !_isDefaultsRestoralLock.Checked ||
                         !_temporarilyBlockAccess.Checked;
            return result ? Functions.IsCodeText(text) : Functions.IsLongCodeText(text);
        }

        /// <summary>
        /// Writes into the given device's configuration. With validates true, a code that fails
        /// validation is skipped and the configuration keeps its earlier value. With validates
        /// false, every code is written. Settings that are not codes are always written. Support
        /// must already have been set by Initialize.
        /// </summary>
        public void UpdateContext(IDevice device, bool validates = true)
        {
            var config = device.Config;
            if (!validates || ValidatorAssistant.FieldValidates(_serviceCode))
            {
                _memoryMapService.SetParam<TransmitterServiceCode>(config, _serviceCode.Value);
            }
            if (!validates || ValidatorAssistant.FieldValidates(_intallerCode))
            {
                _memoryMapService.SetParam<TransmitterInstallerCode>(config, _intallerCode.Value);
            }
            if (!validates || ValidatorAssistant.FieldValidates(_simCard1Pin))
            {
                _memoryMapService.SetParam<TransmitterPin1Code>(config, _simCard1Pin.Value);
            }

            if (Support.DualSim)
            {
                // Read, modify and write of the shared global options. This block, the locks block
                // and the final block each re-read the options before changing them, so later
                // writes build on earlier ones.
                var options = _memoryMapService.GetParam<TransmitterGlobalOptions>(config);
                options.IsDualSim = _isDualSim.Checked;
                _memoryMapService.SetParam(config, options);

                if (!validates || ValidatorAssistant.FieldValidates(_simCard2Pin))
                {
                    _memoryMapService.SetParam<TransmitterSim2CardPin>(config, _simCard2Pin.Value);
                }
                // Hours are converted to ten-millisecond units, so 2 hours becomes 720000. An
                // unchecked test is written as 0, matching the rule in Initialize that 0 means
                // disabled.
                _memoryMapService.SetParam<TransmitterTimeOfTestInactiveSimCard>(config, _isTestInactiveSimCard.Checked ? ((uint)_testInactiveSimCardEveryPeriod.Value.HoursToTenMiliseconds()) : 0u);
            }
            if (Support.MonitorCode)
            {
                var monitorOptions = _memoryMapService.GetParam<TransmitterMonitoringCodeSettings>(config);
                monitorOptions.IsMonitoringDataEncrypted = _useMonitorCode.Checked;
                _memoryMapService.SetParam(config, monitorOptions);
                if (!validates || ValidatorAssistant.FieldValidates(_monitorCode))
                {
                    _memoryMapService.SetParam<TransmitterMonitoringCode>(config, _monitorCode.Value);
                }
            }

            if (Support.FirmwareCode)
            {
                var firmwareOptions = _memoryMapService.GetParam<TransmitterFirmwareCodeSettings>(config);
                firmwareOptions.IsFirmwarePasswordRequired = _useFirmwareCode.Checked;
                _memoryMapService.SetParam(config, firmwareOptions);
                if (!validates || ValidatorAssistant.FieldValidates(_firmwareCode))
                {
                    _memoryMapService.SetParam<TransmitterFirmwareCode>(config, _firmwareCode.Value);
                }
            }

            if (Support.UserCode)
            {
                if (!validates || ValidatorAssistant.FieldValidates(_userCode))
                {
                    _memoryMapService.SetParam<TransmitterUserCode>(config, _userCode.Value);
                }
            }

            if (Support.Locks)
            {
                // Lock states are written as 1 or 0. The web server option is stored inverted from
                // its checkbox, as it is when loaded.
                _memoryMapService.SetParam<TransmitterDefaultsRestoralLock>(config, _isDefaultsRestoralLock.Checked ? 1 : 0);
                _memoryMapService.SetParam<TransmitterCommunicationParametersLock>(config, _isCommunicationParametersLock.Checked ? 1 : 0);
                var p = _memoryMapService.GetParam<TransmitterGlobalOptions>(config);
                p.IsEmbeddedHttpServer = !_embeddedWWWServer.Checked;
                _memoryMapService.SetParam(config, p);
            }

            // Written even when non-volatile events are unsupported. In that case the re-read
            // options go back unchanged.
            var options5 = _memoryMapService.GetParam<TransmitterGlobalOptions>(config);
            if (_context.CurrentContext.Properties.Support.NonVolatileEvents)
            {
                options5.EnableNonVolatileEvents = _enableNonVolatileEvents.Checked;
            }
            _memoryMapService.SetParam(config, options5);

            // The selected value is in seconds because of CustomValueType SEC. It is converted to
            // ten-millisecond units, so 60 seconds is stored as 6000.
            var powerFailure = _reportPowerFailureLongerThan.SelectedValueInCustomValueType.Value;
            _memoryMapService.SetParam<TransmitterDetectionPowerFailureAfterTime>(config, (uint)powerFailure.SecondsToTenMiliseconds());

            // Builds the GSM watchdog settings from the checkbox, the timeout combo and the reset
            // option, then stores them.
            var param = WatchdogAssistant.GetWatchdogParams<TransmitterWatchdogSettingsParam, TransmitterWatchdogTimeoutParam, TransmitterWatchdogOptionsParam>(WatchdogType.Gsm, _isGsmWatchdog, _gsmReactAfterInactivityTime, _gsmResetDevice);
            _memoryMapService.SetParam(config, param);

            if (Support.SleepWhenBatteryVoltageLessThan)
            {
                // The slider value is multiplied by 1000, so 9 is written as 9000. Unchecked
                // writes 0, which Initialize reads back as disabled.
                var result = _isSleepWhenBatteryVoltageLessThan.Checked ? _sleepWhenBatteryVoltageLessThan.Value * 1000 : 0;
                _memoryMapService.SetParam<TransmitterSleepWhenBatteryVoltageLessThan>(config, result);
            }
            // Writes 3 when temporary blocking is checked and 0 otherwise. Initialize treats any
            // positive value as checked.
            var result4 = _temporarilyBlockAccess.Checked ? (byte)3 : (byte)0;
            _memoryMapService.SetParam<TransmitterBadCodeAttempts>(config, result4);
        }
    }
}
