/*
 * Presents a device's phone line settings and two DTMF reporting numbers as trees of list item
 * models, and moves values between those items and the parameters of a memory map configuration.
 * The constructor builds every item, arranges them into two groups, sets when the CRC options are
 * visible based on the chosen protocol, and subscribes to messenger messages. A
 * NewConfigurationMessage makes Initialize read parameters from the context's current Config
 * through GetParam and load them into the items. UpdateContext does the reverse, writing item
 * states into a device's Config with SetParam. Several parameters store "off" as zero or an empty
 * string, so checkbox states are derived from those values and saved back as them. Items tied to
 * an external phone line are shown, loaded and saved only when the current context reports support
 * for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Parameters.Transmitter;
using Application.Core.Domain.MemoryMap.Parameters.Transmitter.CustomParams;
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
using MvvmCross.Plugin.Messenger;
using Resource = Application.Core.Resources.Resource;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    using Config = global::Application.Core.Domain.MemoryMap.Config;

    /// <summary>
    /// Only the two groups, PhoneLineSettingsGroup and DtmfPhoneNumbers, are exposed for binding.
    /// The individual items stay in private fields so loading and saving can reach them directly.
    /// As an IContextUpdater, this view model receives UpdateContext calls that push the edited
    /// values into a device configuration.
    /// </summary>
    public class PhoneLineViewModel : BaseViewModel, IContextUpdater
    {
        /// <summary>
        /// Root of the first group; InitializeGroups fills its Items, putting the external line
        /// items at the front when they are supported.
        /// </summary>
        private GroupListItemModel _phoneLineSettingsGroup;
        /// <summary>
        /// Saved inside TransmistterPhoneLineSettings together with the disconnect flag, and only
        /// when external line support is reported.
        /// </summary>
        private CheckableListItemModel _isUseExternalPhoneLine;
        private CheckableListItemModel _isDisconnectExternalPhoneLine;
        /// <summary>
        /// These three timer combos share one option list and use seconds as their custom unit; a
        /// stored zero is shown as TimeElement.INACTIVE.
        /// </summary>
        private ComboBoxTimeItemModel _minimalTimeOfExternalPhoneLineVoltageAbsence;
        private ComboBoxTimeItemModel _reportOffHookTimeLongerThan;
        private ComboBoxTimeItemModel _reportWhenIntervalsBetweenDialledDigits;
        /// <summary>
        /// Checkbox whose single child is _generateDialtone; the unchecked state is stored as a
        /// dialtone value of zero.
        /// </summary>
        private CheckableListItemModel _isGenerateDialtone;
        private NumericListItemModel _generateDialtone;
        /// <summary>
        /// Uses milliseconds as its custom unit, unlike the seconds-based report timers above.
        /// </summary>
        private ComboBoxTimeItemModel _detectOffHookAfter;
        private GroupListItemModel _dtmfPhoneNumbers;
        /// <summary>
        /// The checked state of each DTMF number is not stored on its own: it is derived from
        /// whether the stored number is empty, and an unchecked number is saved as an empty string.
        /// </summary>
        private CheckableListItemModel _isFirstDtmfPhoneNumber;
        private PhoneNumberListItemModel _firstDtmfPhoneNumber;
        private ComboBoxTimeItemModel _firstHandshakeDelay;
        private ComboBoxListItemModel _firstProtocol;
        /// <summary>
        /// Visible only while the first number is checked and its protocol is Modem; the rule is
        /// set in AddActions.
        /// </summary>
        private CheckableListItemModel _isFirstCrcChecking;
        private CheckableListItemModel _isFirstAllowSmsSending;
        private CheckableListItemModel _isFirstTransmitDataWhenExternalPhoneLineIsAvaliable;
        private CheckableListItemModel _isSecondDtmfPhoneNumber;
        private PhoneNumberListItemModel _secondDtmfPhoneNumber;
        private ComboBoxTimeItemModel _secondHandshakeDelay;
        private ComboBoxListItemModel _secondProtocol;
        private CheckableListItemModel _isSecondCrcChecking;
        private CheckableListItemModel _isSecondAllowSmsSending;
        private CheckableListItemModel _isSecondTransmitDataWhenExternalPhoneLineIsAvaliable;
        /// <summary>
        /// A flag inside TransmistterPhoneLineSettings, loaded and saved whether or not the
        /// external line is supported.
        /// </summary>
        private CheckableListItemModel _enableNonVolatileEvents;
        /// <summary>
        /// Supplies CurrentContext, whose Config is read when loading and whose
        /// Support.ExternalPhoneLine flag decides which items are built, loaded and saved.
        /// </summary>
        private readonly IDataContext _context;
        /// <summary>
        /// Every parameter read and write goes through GetParam and SetParam on this service, keyed
        /// by the parameter type.
        /// </summary>
        private readonly IMemoryMapService _memoryMapService;

        public GroupListItemModel PhoneLineSettingsGroup
        {
            get { return _phoneLineSettingsGroup; }
            set { SetProperty(ref _phoneLineSettingsGroup, value); }
        }

        public GroupListItemModel DtmfPhoneNumbers
        {
            get { return _dtmfPhoneNumbers; }
            set { SetProperty(ref _dtmfPhoneNumbers, value); }
        }

        public override string Title
        {
            get { return Resource.PhoneLine; }
        }

        /// <summary>
        /// Builds every item before touching the context, because InitializeGroups and AddActions
        /// expect all fields to be set. No values are loaded here; they arrive when a
        /// NewConfigurationMessage is handled.
        /// </summary>
        public PhoneLineViewModel(IDataContext context, IMemoryMapService memoryMapService)
        {
            _phoneLineSettingsGroup = new GroupListItemModel()
            {
                Text = Resource.PhoneLineSettings
            };

            _isUseExternalPhoneLine = new CheckableListItemModel()
            {
                Text = Resource.UseExternalPhoneLine
            };

            _isDisconnectExternalPhoneLine = new CheckableListItemModel()
            {
                Text = Resource.DisconnectExternalPhoneLineWhenServerConnected
            };

            // Custom values typed by the user are read as seconds (CustomValueType SEC). This
            // matches the seconds conversion used when this parameter is loaded and saved.
            _minimalTimeOfExternalPhoneLineVoltageAbsence = new ComboBoxTimeItemModel()
            {
                Text = Resource.MinimalTimeOfExternalPhoneLineVoltageAbsence,
                ComboBoxItems = new List<object>()
                {
                    TimeElement.INACTIVE,
                    TimeElement.SEC_2,
                    TimeElement.SEC_3,
                    TimeElement.SEC_4,
                    TimeElement.SEC_5,
                    TimeElement.SEC_6,
                    TimeElement.SEC_7,
                    TimeElement.HOUR_8,
                    TimeElement.HOUR_10,
                    TimeElement.HOUR_12,
                    TimeElement.DAY_3,
                    TimeElement.DAY_4,
                    TimeElement.DAY_5
                },
                CustomValueType = TimeValue.TimeType.SEC
            };

            _reportOffHookTimeLongerThan = new ComboBoxTimeItemModel()
            {
                Text = Resource.ReportOffHookTimeLongerThan,
                ComboBoxItems = new List<object>()
                {
                    TimeElement.INACTIVE,
                    TimeElement.SEC_2,
                    TimeElement.SEC_3,
                    TimeElement.SEC_4,
                    TimeElement.SEC_5,
                    TimeElement.SEC_6,
                    TimeElement.SEC_7,
                    TimeElement.HOUR_8,
                    TimeElement.HOUR_10,
                    TimeElement.HOUR_12,
                    TimeElement.DAY_3,
                    TimeElement.DAY_4,
                    TimeElement.DAY_5
                },
                CustomValueType = TimeValue.TimeType.SEC
            };

            _reportWhenIntervalsBetweenDialledDigits = new ComboBoxTimeItemModel()
            {
                Text = Resource.ReportWhenIntervalsBetweenDialledDigits,
                ComboBoxItems = new List<object>()
                {
                    TimeElement.INACTIVE,
                    TimeElement.SEC_2,
                    TimeElement.SEC_3,
                    TimeElement.SEC_4,
                    TimeElement.SEC_5,
                    TimeElement.SEC_6,
                    TimeElement.SEC_7,
                    TimeElement.HOUR_8,
                    TimeElement.HOUR_10,
                    TimeElement.HOUR_12,
                    TimeElement.DAY_3,
                    TimeElement.DAY_4,
                    TimeElement.DAY_5
                },
                CustomValueType = TimeValue.TimeType.SEC
            };

            _isGenerateDialtone = new CheckableListItemModel()
            {
                Text = Resource.GenerateDialtone
            };

            // Frequency entry is limited to 1 to 2000 Hz. Zero cannot be entered here, because a
            // stored zero means the dialtone is off.
            _generateDialtone = new NumericListItemModel()
            {
                Text = Resource.Frequency,
                Min = 1,
                Max = 2000,
                Sufix = Resource.Hz
            };

            // The options start at 10 ms rather than INACTIVE, because UpdatePhoneLineSettings
            // writes this timer every time; see the 100 ms case there.
            _detectOffHookAfter = new ComboBoxTimeItemModel()
            {
                Text = Resource.DetectOffHookAfter,
                ComboBoxItems = new List<object>()
                {
                    TimeElement.MS_10,
                    TimeElement.MS_20,
                    TimeElement.MS_50,
                    TimeElement.MS_100,
                    TimeElement.MS_500,
                    TimeElement.SEC_1,
                    TimeElement.SEC_2,
                    TimeElement.SEC_3,
                    TimeElement.SEC_4,
                    TimeElement.SEC_5,
                    TimeElement.SEC_6,
                    TimeElement.SEC_7
                },
                CustomValueType = TimeValue.TimeType.MS
            };

            _dtmfPhoneNumbers = new GroupListItemModel()
            {
                Text = Resource.DtmfPhoneNumbers
            };

            _isFirstDtmfPhoneNumber = new CheckableListItemModel()
            {
                Text = Resource.FirstNumber
            };

            // The value is checked with Functions.IsPhoneNumber, and Validate passes this item to
            // ValidatorAssistant.AddIfWrong.
            _firstDtmfPhoneNumber = new PhoneNumberListItemModel(15)
            {
                Text = Resource.PhoneNumber,
                ValueRegexAction = Functions.IsPhoneNumber
            };

            // Handshake delay in milliseconds. Compared with the off-hook list, this one drops the
            // entries below 50 ms and adds 10 s.
            _firstHandshakeDelay = new ComboBoxTimeItemModel()
            {
                Text = Resource.HandshakeDelay,
                ComboBoxItems = new List<object>()
                {
                    TimeElement.MS_50,
                    TimeElement.MS_100,
                    TimeElement.MS_500,
                    TimeElement.SEC_1,
                    TimeElement.SEC_2,
                    TimeElement.SEC_3,
                    TimeElement.SEC_4,
                    TimeElement.SEC_5,
                    TimeElement.SEC_6,
                    TimeElement.SEC_7,
                    TimeElement.SEC_10
                },
                CustomValueType = TimeValue.TimeType.MS
            };

            // The selected protocol decides, through the ChangeStateAction set in AddActions,
            // whether the CRC checkbox is visible.
            _firstProtocol = new ComboBoxListItemModel()
            {
                Text = Resource.Protocol,
                ComboBoxItems = new List<object>()
                {
                    ProtocolType.Modem,
                    ProtocolType.ContactID
                }
            };

            _isFirstCrcChecking = new CheckableListItemModel()
            {
                Text = Resource.CrcChecking
            };

            _isFirstAllowSmsSending = new CheckableListItemModel()
            {
                Text = Resource.AllowSmsSending
            };

            _isFirstTransmitDataWhenExternalPhoneLineIsAvaliable = new CheckableListItemModel()
            {
                Text = Resource.TransmitDataWhenExternalPhoneLineIsAvailable
            };

            // The second number's items mirror the first number's, but load and save through their
            // own parameter types.
            _isSecondDtmfPhoneNumber = new CheckableListItemModel()
            {
                Text = Resource.SecondNumber
            };

            _secondDtmfPhoneNumber = new PhoneNumberListItemModel(15)
            {
                Text = Resource.PhoneNumber,
                ValueRegexAction = Functions.IsPhoneNumber
            };

            // Same option list and millisecond unit as the first handshake delay.
            _secondHandshakeDelay = new ComboBoxTimeItemModel()
            {
                Text = Resource.HandshakeDelay,
                ComboBoxItems = new List<object>()
                {
                    TimeElement.MS_50,
                    TimeElement.MS_100,
                    TimeElement.MS_500,
                    TimeElement.SEC_1,
                    TimeElement.SEC_2,
                    TimeElement.SEC_3,
                    TimeElement.SEC_4,
                    TimeElement.SEC_5,
                    TimeElement.SEC_6,
                    TimeElement.SEC_7,
                    TimeElement.SEC_10
                },
                CustomValueType = TimeValue.TimeType.MS
            };

            _secondProtocol = new ComboBoxListItemModel()
            {
                Text = Resource.Protocol,
                ComboBoxItems = new List<object>()
                {
                    ProtocolType.Modem,
                    ProtocolType.ContactID
                }
            };

            _isSecondCrcChecking = new CheckableListItemModel()
            {
                Text = Resource.CrcChecking
            };

            _isSecondAllowSmsSending = new CheckableListItemModel()
            {
                Text = Resource.AllowSmsSending
            };

            _isSecondTransmitDataWhenExternalPhoneLineIsAvaliable = new CheckableListItemModel()
            {
                Text = Resource.TransmitDataWhenExternalPhoneLineIsAvailable
            };

            _enableNonVolatileEvents = new CheckableListItemModel()
            {
                Text = Resource.EnableNonVolatileEventsPhoneLine
            };

            // Both must be assigned before InitializeGroups, which reads the support flag from
            // _context.
            _context = context;
            _memoryMapService = memoryMapService;
            InitializeGroups();
            AddActions();
            // A strong subscription keeps the messenger holding these handlers even when nothing
            // else refers to them. The tokens go into the inherited _subscriptionTokens list. New
            // configurations trigger Initialize, searches trigger Search, and validation requests
            // trigger Validate.
            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<ValidateMessage>(Validate, MvxReference.Strong));
        }

        /// <summary>
        /// In this class, only the two protocol combos are given a ChangeStateAction. Visibility is
        /// therefore recomputed from the protocol combo's state changes, and each recompute reads
        /// the current checkbox state.
        /// </summary>
        private void AddActions()
        {
            _firstProtocol.ChangeStateAction = () =>
            {
                // Example: with the first number checked, Modem shows CRC checking and ContactID
                // hides it. With the number unchecked, it is hidden whatever protocol is selected.
                _isFirstCrcChecking.IsVisible = _isFirstDtmfPhoneNumber.Checked &&
                                                (ProtocolType)_firstProtocol.SelectedItem == ProtocolType.Modem;
            };

            _secondProtocol.ChangeStateAction = () =>
            {
                _isSecondCrcChecking.IsVisible = _isSecondDtmfPhoneNumber.Checked &&
                                                 (ProtocolType)_secondProtocol.SelectedItem == ProtocolType.Modem;
            };
        }

        /// <summary>
        /// Both phone number items are passed to validation whether or not their checkbox is
        /// ticked. Failures from either item carry the same "PhoneLine -&gt; DtmfPhoneNumbers" path
        /// text.
        /// </summary>
        private void Validate(ValidateMessage message)
        {
            ValidatorAssistant.AddIfWrong(message, _firstDtmfPhoneNumber,
                $"{Resource.PhoneLine} -> {Resource.DtmfPhoneNumbers}", this);
            ValidatorAssistant.AddIfWrong(message, _secondDtmfPhoneNumber,
                $"{Resource.PhoneLine} -> {Resource.DtmfPhoneNumbers}", this);
        }

        /// <summary>
        /// Called from the constructor, so the tree layout follows the support flag as it stood at
        /// construction time.
        /// </summary>
        private void InitializeGroups()
        {
            // Nesting the frequency field under the dialtone checkbox makes it part of that
            // checkbox's children.
            _isGenerateDialtone.Items = new List<ListItemModel>()
            {
                _generateDialtone
            };

            PhoneLineSettingsGroup.Items = new List<ListItemModel>()
            {
                _reportOffHookTimeLongerThan,
                _reportWhenIntervalsBetweenDialledDigits,
                _isGenerateDialtone,
                _detectOffHookAfter,
                _enableNonVolatileEvents
            };
            // When the external line is supported, its three items go in front. The resulting
            // order is: use external line, disconnect, minimal absence time, then the five common
            // items. Concat followed by ToList builds a new list instead of inserting into the old
            // one.
            if (_context.CurrentContext.Properties.Support.ExternalPhoneLine)
            {
                PhoneLineSettingsGroup.Items = new ListItemModel[]
                {
                        _isUseExternalPhoneLine,
                        _isDisconnectExternalPhoneLine,
                        _minimalTimeOfExternalPhoneLineVoltageAbsence
                }.Concat(PhoneLineSettingsGroup.Items).ToList();
            }

            _isFirstDtmfPhoneNumber.Items = new List<ListItemModel>()
            {
                    _firstDtmfPhoneNumber,
                    _firstHandshakeDelay,
                    _firstProtocol,
                    _isFirstCrcChecking,
                    _isFirstAllowSmsSending
            };
            if (_context.CurrentContext.Properties.Support.ExternalPhoneLine)
            {
                // Added last, after the CRC and SMS options, so it appears at the end of the first
                // number's children.
                _isFirstDtmfPhoneNumber.Items.Add(_isFirstTransmitDataWhenExternalPhoneLineIsAvaliable);
            }

            _isSecondDtmfPhoneNumber.Items = new List<ListItemModel>()
            {
                    _secondDtmfPhoneNumber,
                    _secondHandshakeDelay,
                    _secondProtocol,
                    _isSecondCrcChecking,
                    _isSecondAllowSmsSending
            };
            if (_context.CurrentContext.Properties.Support.ExternalPhoneLine)
            {
                _isSecondDtmfPhoneNumber.Items.Add(_isSecondTransmitDataWhenExternalPhoneLineIsAvaliable);
            }

            // Each number checkbox carries its detail items as children, which makes this group a
            // two-level tree.
            DtmfPhoneNumbers.Items = new List<ListItemModel>()
            {
                _isFirstDtmfPhoneNumber,
                _isSecondDtmfPhoneNumber
            };
        }

        /// <summary>
        /// Builds one result group headed with the page title. Only the phone line settings group
        /// is handed to SearchAssistant; the DTMF group is not passed in here. The filled result
        /// group is then added to the message's collection.
        /// </summary>
        private void Search(SearchMessage message)
        {
            SearchedElementsGroup searchedElementsGroup = new SearchedElementsGroup()
            {
                Header = Title
            };

            SearchAssistant.AddGroup(this, _phoneLineSettingsGroup, searchedElementsGroup, message.SearchText);

            message.SearchElementsGroups.Add(searchedElementsGroup);
        }

        /// <summary>
        /// Reads from the context's current Config, not from the message, whose content is not
        /// used. The two loaders read separate parameters and fill separate items.
        /// </summary>
        private void Initialize(NewConfigurationMessage obj)
        {
            Config config = _context.CurrentContext.Config;

            InitializePhoneLineSettings(config);
            InitializeDtmfPhoneNumbers(config);
        }

        private void InitializePhoneLineSettings(Config config)
        {
            // The settings object bundles several flags. EnableNonVolatileEvents is loaded every
            // time, while the external line flags are loaded only when supported, so otherwise
            // those checkboxes keep their earlier state.
            TransmistterPhoneLineSettings settings = _memoryMapService.GetParam<TransmistterPhoneLineSettings>(config);
            _enableNonVolatileEvents.Checked = settings.EnableNonVolatileEvents;
            if (_context.CurrentContext.Properties.Support.ExternalPhoneLine)
            {
                _isUseExternalPhoneLine.Checked = settings.IsUseExternalPhoneLine;
                _isDisconnectExternalPhoneLine.Checked = settings.IsDisconnectExternalPhoneLine;

                double timerExternalPhoneLineVoltageAbsence = _memoryMapService
                    .GetParam<TransmitterMinimalTimeOfExternalPhoneLineVoltageAbsence>(config).Value
                    .TenMilisecondsToSeconds();
                // A stored zero means the timer is off and is shown as INACTIVE. Any other value
                // goes to LoadValueFrom in seconds, matching the combo's SEC custom unit.
                if (timerExternalPhoneLineVoltageAbsence == 0)
                {
                    _minimalTimeOfExternalPhoneLineVoltageAbsence.SelectedItem = TimeElement.INACTIVE;
                }
                else
                {
                    _minimalTimeOfExternalPhoneLineVoltageAbsence.LoadValueFrom(timerExternalPhoneLineVoltageAbsence
                        , false);
                }
            }

            double timeReportOffHookTimeLongerThan =
                _memoryMapService.GetParam<TransmitterReportOffHookTimeLongerThan>(config).Value.TenMilisecondsToSeconds();
            // Same zero-means-INACTIVE rule as the external line absence timer.
            if (timeReportOffHookTimeLongerThan == 0)
            {
                _reportOffHookTimeLongerThan.SelectedItem = TimeElement.INACTIVE;
            }
            else
            {
                _reportOffHookTimeLongerThan.LoadValueFrom(timeReportOffHookTimeLongerThan, false);
            }

            double timerReportWhenIntervalsBetweenDialledDigits = _memoryMapService
                .GetParam<TransmitterReportWhenIntervalsBetweenDialledDigits>(config).Value.TenMilisecondsToSeconds();
            // Same rule again for the dialled-digit interval timer.
            if (timerReportWhenIntervalsBetweenDialledDigits == 0)
            {
                _reportWhenIntervalsBetweenDialledDigits.SelectedItem = TimeElement.INACTIVE;
            }
            else
            {
                _reportWhenIntervalsBetweenDialledDigits.LoadValueFrom(timerReportWhenIntervalsBetweenDialledDigits
                    , false);
            }

            // Zero stands for "off". A stored 0 unchecks the box and shows
            // TransmitterGenerateDialtone.DefaultValue in the frequency field, so turning it back
            // on starts from the default rather than from 0, which is below the field's minimum of
            // 1. A stored 440 checks the box and shows 440.
            ushort transmitterGenerateDialtone = _memoryMapService.GetParam<TransmitterGenerateDialtone>(config).Value;
            _isGenerateDialtone.Checked = transmitterGenerateDialtone != 0;
            _generateDialtone.Value = transmitterGenerateDialtone == 0
                ? TransmitterGenerateDialtone.DefaultValue
                : transmitterGenerateDialtone;

            // Zero is replaced with DetectOffHookAfter.DefaultValue before conversion, so this
            // combo is never loaded with a zero timer. UpdatePhoneLineSettings writes a selected
            // 100 ms as 0, which then becomes the default value on the next load.
            uint timerDetectOffHookAfter = _memoryMapService.GetParam<DetectOffHookAfter>(config).Value;
            if (timerDetectOffHookAfter == 0)
            {
                timerDetectOffHookAfter = DetectOffHookAfter.DefaultValue;
            }

            // Converted to milliseconds to match the combo's MS custom unit.
            _detectOffHookAfter.LoadValueFrom(timerDetectOffHookAfter.TenMilisecondsToMiliseconds(), false);
        }

        private void InitializeDtmfPhoneNumbers(Config config)
        {
            // A null or empty number unchecks the box, and the raw value is still copied into the
            // field.
            string firstDtmfPhoneNumber = _memoryMapService.GetParam<FirstDtmfPhoneNumber>(config).Value;
            _isFirstDtmfPhoneNumber.Checked = !string.IsNullOrEmpty(firstDtmfPhoneNumber);
            _firstDtmfPhoneNumber.Value = firstDtmfPhoneNumber;

            string secondDtmfPhoneNumber = _memoryMapService.GetParam<SecondDtmfPhoneNumber>(config).Value;
            _isSecondDtmfPhoneNumber.Checked = !string.IsNullOrEmpty(secondDtmfPhoneNumber);
            _secondDtmfPhoneNumber.Value = secondDtmfPhoneNumber;

            // A stored zero delay is replaced by the parameter's default, converted the same way.
            // Because an unchecked number is saved with a delay of 0, reloading it shows the
            // default delay rather than zero.
            uint firstHandshakeDelay = _memoryMapService.GetParam<TransmitterFirstHandshakeDelay>(config).Value
                .TenMilisecondsToMiliseconds();
            firstHandshakeDelay = firstHandshakeDelay == 0 ? TransmitterFirstHandshakeDelay.DefaultValue.TenMilisecondsToMiliseconds() : firstHandshakeDelay;
            _firstHandshakeDelay.LoadValueFrom((double)firstHandshakeDelay, false);

            uint secondHandshakeDelay = _memoryMapService.GetParam<TransmitterSecondHandshakeDelay>(config).Value
                .TenMilisecondsToMiliseconds();
            secondHandshakeDelay = secondHandshakeDelay == 0 ? TransmitterSecondHandshakeDelay.DefaultValue.TenMilisecondsToMiliseconds() : secondHandshakeDelay;
            _secondHandshakeDelay.LoadValueFrom((double)secondHandshakeDelay, false);

            // Each protocol is read from the Protocol property of its own parameter object.
            _firstProtocol.SelectedItem = _memoryMapService.GetParam<TransmitterFirstDtmfProtocol>(config).Protocol;
            _secondProtocol.SelectedItem = _memoryMapService.GetParam<TransmitterSecondDtmfProtocol>(config).Protocol;

            // The CRC and SMS flags are always loaded; the external line flag is loaded only when
            // supported.
            TransmitterFirstDtmfPhoneNumberOptions transmitterFirstDtmfPhoneNumberOptions = _memoryMapService
                .GetParam<TransmitterFirstDtmfPhoneNumberOptions>(config);
            _isFirstCrcChecking.Checked = transmitterFirstDtmfPhoneNumberOptions.IsCrcChecking;
            _isFirstAllowSmsSending.Checked = transmitterFirstDtmfPhoneNumberOptions.IsAllowSmsSending;
            if (_context.CurrentContext.Properties.Support.ExternalPhoneLine)
            {
                _isFirstTransmitDataWhenExternalPhoneLineIsAvaliable.Checked = transmitterFirstDtmfPhoneNumberOptions
                    .IsTransmitDataWhenExternalPhoneLineIsAvaliable;
            }

            TransmitterSecondDtmfPhoneNumberOptions transmitterSecondDtmfPhoneNumberOptions = _memoryMapService
                .GetParam<TransmitterSecondDtmfPhoneNumberOptions>(config);
            _isSecondCrcChecking.Checked = transmitterSecondDtmfPhoneNumberOptions.IsCrcChecking;
            _isSecondAllowSmsSending.Checked = transmitterSecondDtmfPhoneNumberOptions.IsAllowSmsSending;
            if (_context.CurrentContext.Properties.Support.ExternalPhoneLine)
            {
                _isSecondTransmitDataWhenExternalPhoneLineIsAvaliable.Checked = transmitterSecondDtmfPhoneNumberOptions
                    .IsTransmitDataWhenExternalPhoneLineIsAvaliable;
            }
        }

        /// <summary>
        /// Writes into the given device's Config, which need not be the Config that Initialize read
        /// through _context. Phone line settings are saved first, then the DTMF numbers.
        /// </summary>
        public void UpdateContext(IDevice device, bool validates = true)
        {
            Config config = device.Config;
            UpdatePhoneLineSettings(config);
            UpdateDtmfPhoneNumbers(config);
        }

        /// <summary>
        /// Reads, changes and writes back the settings bundle. It fetches the current object,
        /// changes only the flags this page owns, then stores it with SetParam. Fields this page
        /// does not touch are written back as GetParam returned them.
        /// </summary>
        private void UpdatePhoneLineSettings(Config config)
        {
            TransmistterPhoneLineSettings settings = _memoryMapService.GetParam<TransmistterPhoneLineSettings>(config);
            settings.EnableNonVolatileEvents = _enableNonVolatileEvents.Checked;
            if (_context.CurrentContext.Properties.Support.ExternalPhoneLine)
            {
                settings.IsUseExternalPhoneLine = _isUseExternalPhoneLine.Checked;
                settings.IsDisconnectExternalPhoneLine = _isDisconnectExternalPhoneLine.Checked;
                // Written only when supported. The combo's value is in seconds and is converted
                // with SecondsToTenMiliseconds, the inverse of the helper used when loading.
                _memoryMapService.SetParam<TransmitterMinimalTimeOfExternalPhoneLineVoltageAbsence>(config,
                    (uint)_minimalTimeOfExternalPhoneLineVoltageAbsence.SelectedValueInCustomValueType.Value
                        .SecondsToTenMiliseconds());
            }

            // Stored after the external line flags are set, so this one write carries the
            // non-volatile flag and both external line flags.
            _memoryMapService.SetParam(config, settings);
            // Report timers are converted from the combo's seconds unit back to the stored unit.
            _memoryMapService.SetParam<TransmitterReportOffHookTimeLongerThan>(config,
                (uint)_reportOffHookTimeLongerThan.SelectedValueInCustomValueType.Value.SecondsToTenMiliseconds());
            _memoryMapService.SetParam<TransmitterReportWhenIntervalsBetweenDialledDigits>(config,
                (uint)_reportWhenIntervalsBetweenDialledDigits.SelectedValueInCustomValueType.Value.SecondsToTenMiliseconds());
            // An unchecked dialtone writes 0 whatever the frequency field shows. When checked, the
            // frequency is cast to ushort and stored; for example, 440 Hz is stored as 440.
            _memoryMapService.SetParam<TransmitterGenerateDialtone>(config, _isGenerateDialtone.Checked ? (ushort)_generateDialtone.Value : 0);
            double detectOffHookAfter = _detectOffHookAfter.SelectedValueInCustomValueType.Value;
            // A selected 100 ms is written as 0, and on the next load a stored 0 is replaced by
            // DetectOffHookAfter.DefaultValue. Every other option is converted from milliseconds
            // and written as it is.
            if (detectOffHookAfter == 100)
            {
                detectOffHookAfter = 0;
            }
            _memoryMapService.SetParam<DetectOffHookAfter>(config, (uint)detectOffHookAfter.MilisecondsToTenMiliseconds());
        }

        /// <summary>
        /// Each number's checkbox is saved only through the other values. An unchecked number is
        /// stored as an empty string with a zero handshake delay, which InitializeDtmfPhoneNumbers
        /// reads back as unchecked with the default delay.
        /// </summary>
        private void UpdateDtmfPhoneNumbers(Config config)
        {
            _memoryMapService.SetParam<FirstDtmfPhoneNumber>(config,
                _isFirstDtmfPhoneNumber.Checked ? _firstDtmfPhoneNumber.Value : string.Empty);
            _memoryMapService.SetParam<SecondDtmfPhoneNumber>(config,
                _isSecondDtmfPhoneNumber.Checked ? _secondDtmfPhoneNumber.Value : string.Empty);

            // Example: if the first number is unchecked, the delay is 0 whatever the combo shows.
            // If it is checked with 500 ms selected, 500 is converted to the stored unit.
            double firstHandshakeDelay = _isFirstDtmfPhoneNumber.Checked
                ? _firstHandshakeDelay.SelectedValueInCustomValueType.Value
                : 0;
            _memoryMapService.SetParam<TransmitterFirstHandshakeDelay>(config,
                (uint)firstHandshakeDelay.MilisecondsToTenMiliseconds());

            double secondHandshakeDelay = _isSecondDtmfPhoneNumber.Checked
                ? _secondHandshakeDelay.SelectedValueInCustomValueType.Value
                : 0;
            _memoryMapService.SetParam<TransmitterSecondHandshakeDelay>(config,
                (uint)secondHandshakeDelay.MilisecondsToTenMiliseconds());

            // Protocol parameters are fetched, changed and stored back, so any other data in those
            // objects comes from the Config being updated.
            TransmitterFirstDtmfProtocol transmitterFirstDtmfProtocol = _memoryMapService.GetParam<TransmitterFirstDtmfProtocol>(config);
            transmitterFirstDtmfProtocol.Protocol = (ProtocolType)_firstProtocol.SelectedItem;
            _memoryMapService.SetParam(config, transmitterFirstDtmfProtocol);
            TransmitterSecondDtmfProtocol transmitterSecondDtmfProtocol = _memoryMapService.GetParam<TransmitterSecondDtmfProtocol>(config);
            transmitterSecondDtmfProtocol.Protocol = (ProtocolType)_secondProtocol.SelectedItem;
            _memoryMapService.SetParam(config, transmitterSecondDtmfProtocol);

            // The CRC and SMS flags are saved even when the number is unchecked or the CRC box is
            // hidden, so a hidden CRC box keeps the state it last had.
            TransmitterFirstDtmfPhoneNumberOptions transmitterFirstDtmfPhoneNumberOptions =
                _memoryMapService.GetParam<TransmitterFirstDtmfPhoneNumberOptions>(config);
            transmitterFirstDtmfPhoneNumberOptions.IsCrcChecking = _isFirstCrcChecking.Checked;
            transmitterFirstDtmfPhoneNumberOptions.IsAllowSmsSending = _isFirstAllowSmsSending.Checked;
            if (_context.CurrentContext.Properties.Support.ExternalPhoneLine)
            {
                transmitterFirstDtmfPhoneNumberOptions.IsTransmitDataWhenExternalPhoneLineIsAvaliable =
                    _isFirstTransmitDataWhenExternalPhoneLineIsAvaliable.Checked;
            }
            _memoryMapService.SetParam(config, transmitterFirstDtmfPhoneNumberOptions);

            TransmitterSecondDtmfPhoneNumberOptions transmitterSecondDtmfPhoneNumberOptions =
                _memoryMapService.GetParam<TransmitterSecondDtmfPhoneNumberOptions>(config);
            transmitterSecondDtmfPhoneNumberOptions.IsCrcChecking = _isSecondCrcChecking.Checked;
            transmitterSecondDtmfPhoneNumberOptions.IsAllowSmsSending = _isSecondAllowSmsSending.Checked;
            // As with the first number, the external line flag is written only when supported, and
            // otherwise keeps the value GetParam returned.
            if (_context.CurrentContext.Properties.Support.ExternalPhoneLine)
            {
                transmitterSecondDtmfPhoneNumberOptions.IsTransmitDataWhenExternalPhoneLineIsAvaliable =
                    _isSecondTransmitDataWhenExternalPhoneLineIsAvaliable.Checked;
            }
            _memoryMapService.SetParam(config, transmitterSecondDtmfPhoneNumberOptions);
        }
    }
}
