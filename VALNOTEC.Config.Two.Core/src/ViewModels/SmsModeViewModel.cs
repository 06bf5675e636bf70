/*
 * Backs the SMS monitoring-channel settings page. It builds two item groups: server phone numbers,
 * and test-event period plus fast-event toggle. NewConfigurationMessage fills them from the device
 * memory map, and UpdateContext writes them back to the configuration and to the observable
 * device's SMS channel. Search, validation and UpdateContext do nothing unless IsShown is true.
 * Both ViewAppearing and UpdateContext fetch the SMS channel from the observable device again, so
 * the channel reference can be null. The phone fields use a strict regex only while validating or
 * writing, then go back to one that accepts empty input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Domain.Monitoring;
using Application.Core.Domain.ConnectionChannel.ConnectionChannelTypes;
using Application.Core.Models;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Messages.ConfigurationMessages;
using Application.Core.Utils;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    /// <summary>
    /// Acts as both a page view model and an IContextUpdater, so it is reached through messenger
    /// handlers and through the UpdateContext call that flushes the edited values into a device
    /// configuration.
    /// </summary>
    public class SmsModeViewModel : BaseViewModel, IConnectionChannel, IContextUpdater
    {
        private GroupListItemModel _serverGroup;
        private GroupListItemModel _connectionGroup;

        private readonly HeaderListItemModel _primaryServerGroup;
        private readonly PhoneNumberListItemModel _primaryServerPhoneNumber;
        private readonly HeaderListItemModel _backupServerGroup;
        private readonly PhoneNumberListItemModel _backupServerPhoneNumber;
        private readonly ComboBoxTimeItemModel _testEventsPeriod;
        private readonly CheckableListItemModel _isFastEventMode;
        /// <summary>
        /// Starts as a placeholder instance and is replaced from the observable device in
        /// ViewAppearing and UpdateContext; the AddActions lambdas read this field when they run,
        /// so they always write to the current channel.
        /// </summary>
        private SmsModeChannel _channel;
        private readonly IMemoryMapService _memoryMapService;
        private readonly IDataContext _context;

        public GroupListItemModel ServerGroup
        {
            get => _serverGroup;
            set => SetProperty(ref _serverGroup, value);
        }

        public GroupListItemModel ConnectionGroup
        {
            get => _connectionGroup;
            set => SetProperty(ref _connectionGroup, value);
        }

        public bool IsShown { get; set; }
        public ChannelType ChannelType => ChannelType.Sms;

        public SmsModeViewModel(IMemoryMapService memoryMapService, IDataContext context)
        {
            _serverGroup = new GroupListItemModel {Text = Resource.Server};
            _connectionGroup = new GroupListItemModel {Text = Resource.Connection};

            _primaryServerGroup = new HeaderListItemModel {Text = Resource.PrimaryServer};
            _primaryServerPhoneNumber = new PhoneNumberListItemModel(15)
            {
                Text = Resource.PhoneNumber,
                ErrorMessage = Resource.InvalidDataFormat
            };
            _backupServerGroup = new HeaderListItemModel {Text = Resource.BackupServer};
            _backupServerPhoneNumber = new PhoneNumberListItemModel(15)
            {
                Text = Resource.PhoneNumber,
                ErrorMessage = Resource.InvalidDataFormat,
                IsVisible = false
            };
            // Offers preset periods plus CUSTOM; choosing CUSTOM uses the numeric selector, which
            // takes minutes from 1 to 65535 (ushort.MaxValue).
            _testEventsPeriod = new ComboBoxTimeItemModel
            {
                Text = Resource.TestEventsPeriod,
                ComboBoxItems = new List<object>
                {
                    TimeElement.INACTIVE,
                    TimeElement.SEC_20,
                    TimeElement.SEC_40,
                    TimeElement.SEC_50,
                    TimeElement.MIN_1,
                    TimeElement.MIN_1_SEC_20,
                    TimeElement.MIN_1_SEC_30,
                    TimeElement.MIN_1_SEC_40,
                    TimeElement.MIN_2,
                    TimeElement.MIN_3,
                    TimeElement.MIN_5,
                    TimeElement.MIN_7,
                    TimeElement.MIN_10,
                    TimeElement.MIN_13,
                    TimeElement.CUSTOM
                },
                CustomValueSelector = new NumericListItemModel
                {
                    Text = Resource.Period,
                    Min = 1,
                    Max = ushort.MaxValue,
                    Sufix = Resource.UnitMinuteSufix
                },
                CustomValueType = TimeValue.TimeType.MIN
            };
            _isFastEventMode = new CheckableListItemModel {Text = Resource.FastEventMode};

            _memoryMapService = memoryMapService;
            _context = context;

            Title = Resource.SmsMode;

            // Gives _channel a value before ViewAppearing runs, so it is not null at construction
            // time.
            _channel = new SmsModeChannel();
            InitializeGroups();
            AddActions();

            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize));
            _subscriptionTokens.Add(_messenger.Subscribe<ValidateMessage>(Validate));
            _subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search));
            _subscriptionTokens.Add(_messenger.Subscribe<ClearChannelFromMapMessage>(ClearChannelFromMap));
        }

        /// <summary>
        /// Adds one result group, headed by the page title, to the shared search message,
        /// collecting matches from both the server and connection groups; pages that are not shown
        /// add nothing.
        /// </summary>
        private void Search(SearchMessage message)
        {
            if (IsShown)
            {
                var searchGroup = new SearchedElementsGroup { Header = Title };
                SearchAssistant.AddGroup(this, _serverGroup, searchGroup, message.SearchText);
                SearchAssistant.AddGroup(this, _connectionGroup, searchGroup, message.SearchText);

                message.SearchElementsGroups.Add(searchGroup);
            }
        }

        /// <summary>
        /// Swaps in the strict phone regex so that empty numbers are reported as errors, then
        /// restores the emptyable regex so normal editing still accepts a blank field; the error
        /// labels substitute 1 or 2 into the template.
        /// </summary>
        private void Validate(ValidateMessage message)
        {
            if (!IsShown) return;

            _primaryServerPhoneNumber.ValueRegexAction = Functions.IsPhoneNumber;
            _backupServerPhoneNumber.ValueRegexAction = Functions.IsPhoneNumber;
            ValidatorAssistant.AddIfWrong(message, _primaryServerPhoneNumber, $"{Resource.SmsMode} -> {Resource.SimCardPinTemplate.Replace("{0}", "1")}", this);
            ValidatorAssistant.AddIfWrong(message, _backupServerPhoneNumber, $"{Resource.SmsMode} -> {Resource.SimCardPinTemplate.Replace("{0}", "2")}", this);
            _primaryServerPhoneNumber.ValueRegexAction = Functions.IsPhoneNumberEmptyable;
            _backupServerPhoneNumber.ValueRegexAction = Functions.IsPhoneNumberEmptyable;
        }

        public override void ViewAppearing()
        {
            // SingleOrDefault yields null when the device has no SMS channel and throws if it has
            // more than one.
            _channel = (SmsModeChannel) _context.ObservableDevice.MonitoringChannels.SingleOrDefault(e => e.Type == ChannelType.Sms);

            // The fast-event option is shown only when at least one non-SMS monitoring channel
            // exists.
            var isThereAnyOperatorMode = _context.ObservableDevice.MonitoringChannels.Any(ch => ch.Type != ChannelType.Sms);
            _isFastEventMode.IsVisible = isThereAnyOperatorMode;

            var isSimCard = _context.ObservableDevice.IsDualSim;
            bool hasBackupSmsChannel = _context.ObservableDevice.MonitoringChannels.Any(e => e.Type == ChannelType.BackupSms);
            // The backup server group appears only on dual-SIM devices that also have a BackupSms
            // channel.
            _backupServerGroup.IsVisible = (isSimCard && hasBackupSmsChannel);

            // Inside this branch isSimCard is true, so the SIM1/SIM2 labels are always used; in
            // the else branch the templates always receive an empty string.
            if (isSimCard)
            {
                _primaryServerGroup.Text = Resource.SIMServerTemplate.Replace("{0}"
                    , isSimCard ? Resource.SIM1 : string.Empty);
                _backupServerGroup.Text = Resource.SIMServerTemplate.Replace("{0}"
                    , isSimCard ? Resource.SIM2 : string.Empty);
            }
            else
            {
                _primaryServerGroup.Text = Resource.PrimaryServerTemplate.Replace("{0}"
                    , isSimCard ? $"({Resource.SIM1})" : string.Empty);
                _backupServerGroup.Text = Resource.BackupServerTemplate.Replace("{0}"
                    , isSimCard ? $"({Resource.SIM1})" : string.Empty);
            }
        }

        /// <summary>
        /// Reads from the context's current configuration rather than from the message, overwriting
        /// whatever the fields held before.
        /// </summary>
        private void Initialize(NewConfigurationMessage message)
        {
            var config = _context.CurrentContext.Config;

            _primaryServerPhoneNumber.Value =
                _memoryMapService.GetParam<TalrolorPrimaryServerPhoneNumber>(config).Value;
            _backupServerPhoneNumber.Value =
                _memoryMapService.GetParam<TalrolorBackupServerPhoneNumber>(config).Value;
            var globalOptions = _memoryMapService.GetParam<TalrolorGlobalOptions>(config);
            _isFastEventMode.Checked = globalOptions.IsSendSMSImmediately;
            var seconds = Converters.TenMilisecondsToMinutes(_memoryMapService.GetParam<TalrolorSmsTestPeriod>(config).Value);

            // A converted value of zero selects INACTIVE; any other value goes through
            // LoadValueFrom.
            if (seconds == 0)
            {
                _testEventsPeriod.SelectedItem = TimeElement.INACTIVE;
            }
            else
            {
                _testEventsPeriod.LoadValueFrom(seconds);
            }
        }

        /// <summary>
        /// Each edit of a phone field is pushed straight into the matching server of the current
        /// channel, ahead of any UpdateContext.
        /// </summary>
        private void AddActions()
        {
            _primaryServerPhoneNumber.ChangeStateAction = () =>
                _channel.PrimaryServer.PhoneNumber = _primaryServerPhoneNumber.Value;

            _backupServerPhoneNumber.ChangeStateAction = () =>
                _channel.BackupServer.PhoneNumber = _backupServerPhoneNumber.Value;
        }

        /// <summary>
        /// Nests the phone items under their headers, then places both headers in ServerGroup and
        /// the period and fast-event items in ConnectionGroup; these nested lists are what Search
        /// walks.
        /// </summary>
        private void InitializeGroups()
        {
            _primaryServerGroup.Items = new List<ListItemModel>
            {
                _primaryServerPhoneNumber,
            };

            _backupServerGroup.Items = new List<ListItemModel>
            {
                _backupServerPhoneNumber
            };


            ServerGroup.Items = new List<ListItemModel> { _primaryServerGroup, _backupServerGroup};
            ConnectionGroup.Items = new List<ListItemModel> { _testEventsPeriod, _isFastEventMode };
        }

        public void UpdateContext(IDevice device, bool validates = true)
        {
            if (!IsShown) return;

            // Re-read on every update because the SMS channel may have been added or replaced
            // since the page last appeared; when no SMS channel exists the channel writes below
            // are skipped.
            _channel = (SmsModeChannel) _context.ObservableDevice.MonitoringChannels.SingleOrDefault(e => e.Type == ChannelType.Sms);

            // Values go into the passed device's configuration, while channel presence and
            // dual-SIM state come from the observable device in the context.
            var config = device.Config;

            // The strict regex makes FieldValidates reject an empty number while writing; the
            // emptyable regex is restored after both numbers are handled.
            _primaryServerPhoneNumber.ValueRegexAction = Functions.IsPhoneNumber;
            _backupServerPhoneNumber.ValueRegexAction = Functions.IsPhoneNumber;
            var isSmsChannel = _context.ObservableDevice.MonitoringChannels.Any(e => e.Type == ChannelType.Sms);

            // Without an SMS channel, an empty string is written instead of the field's content.
            var number = isSmsChannel
                ? _primaryServerPhoneNumber.Value
                : string.Empty;
            // With validates false, the number is written even if it fails the regex; with true,
            // an invalid number leaves both the configuration and the channel unchanged.
            if (!validates || ValidatorAssistant.FieldValidates(_primaryServerPhoneNumber))
            {
                _memoryMapService.SetParam<TalrolorPrimaryServerPhoneNumber>(config, number);
                if (_channel != null) _channel.PrimaryServer.PhoneNumber = number;
            }

            var backupNumber = isSmsChannel ? _backupServerPhoneNumber.Value : string.Empty;
            if (!validates || ValidatorAssistant.FieldValidates(_backupServerPhoneNumber))
            {
                // On a dual-SIM device with no BackupSms channel, the backup slot gets the primary
                // number. For example, primary "123" and backup "456" both end up as "123".
                if (_context.ObservableDevice.IsDualSim && !_context.ObservableDevice.MonitoringChannels.Any(e => e.Type == ChannelType.BackupSms))
                {
                    backupNumber = number;
                }

                _memoryMapService.SetParam<TalrolorBackupServerPhoneNumber>(config, backupNumber);
                if (_channel != null) _channel.BackupServer.PhoneNumber = backupNumber;
            }

            _primaryServerPhoneNumber.ValueRegexAction = Functions.IsPhoneNumberEmptyable;
            _backupServerPhoneNumber.ValueRegexAction = Functions.IsPhoneNumberEmptyable;

            // Reads the current options, changes only the immediate-send flag and writes the
            // object back, so the other global options keep their values.
            var newGlobalOptions = _memoryMapService.GetParam<TalrolorGlobalOptions>(config);
            newGlobalOptions.IsSendSMSImmediately = _isFastEventMode.Checked;
            _memoryMapService.SetParam(config, newGlobalOptions);

            // The selected period, expressed in the custom type (minutes), is converted to the
            // memory map's ten-millisecond representation before storing; this step runs whether
            // or not the phone numbers validated.
            var value =
                Converters.MinutesToTenMiliseconds(_testEventsPeriod.SelectedValueInCustomValueType.Value);
            _memoryMapService.SetParam<TalrolorSmsTestPeriod>(config, value);
            _logger.Info($"{this} updated context");
        }

        private void ClearChannelFromMap(ClearChannelFromMapMessage message)
        {
            // The == true comparison treats a null channel list as not containing SMS.
            if (message.ChannelsToClear?.Contains(ChannelType) == true)
            {
                ClearChannelFromMap(message.Device);
            }
        }

        /// <summary>
        /// Clears only the priority and the two phone numbers; the test period and global options
        /// stay as they are.
        /// </summary>
        private void ClearChannelFromMap(IDevice device)
        {
            _memoryMapService.SetParam<TalrolorSmsPriority>(device.Config, 0);
            _memoryMapService.SetParam<TalrolorPrimaryServerPhoneNumber>(device.Config, string.Empty);
            _memoryMapService.SetParam<TalrolorBackupServerPhoneNumber>(device.Config, string.Empty);
        }
    }
}
