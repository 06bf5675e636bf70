/*
 * View model for the SMS-mode transmitter settings. It builds list-item models nested into a
 * server group and a connection group. It loads their values from the current configuration
 * through the memory-map service when a NewConfigurationMessage arrives, and writes them back into
 * a device configuration in UpdateContext. Messenger subscriptions also drive validation, search
 * and clearing of the channel's parameters. The SmsModeChannel reference is refreshed from the
 * observable device's monitoring channels, and phone-number edits are pushed into it through
 * ChangeStateAction callbacks.
 */
using System.Collections.Generic;
using System.Linq;
using Application.Core.Domain.ConnectionChannel.ConnectionChannelTypes;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap;
using Application.Core.DataContext;
using Application.Core.Domain.Monitoring;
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
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    /// <summary>
    /// Plays two roles: it is the connection channel of type Sms, and it is a context updater that
    /// copies its edited values into a device configuration.
    /// </summary>
    public class SmsModeTransmitterViewModel : BaseViewModel, IConnectionChannel, IContextUpdater
    {
        /// <summary>
        /// Holds the primary and backup server header groups, each wrapping one phone-number field.
        /// </summary>
        private GroupListItemModel _serverGroup;
        private readonly HeaderListItemModel _primaryServerGroup;

        /// <summary>
        /// Holds the test-events period and fast-event-mode items, plus the failed-attempts slider
        /// when the current context supports it.
        /// </summary>
        private GroupListItemModel _connectionGroup;
        private readonly PhoneNumberListItemModel _primaryServerPhoneNumber;
        private readonly SliderListItemModel _smsModeAfterFailedConnectionAttempts;
        private readonly ComboBoxTimeItemModel _testEventsPeriod;
        private readonly CheckableListItemModel _isFastEventMode;
        private readonly HeaderListItemModel _backupServerGroup;
        private readonly PhoneNumberListItemModel _backupServerPhoneNumber;
        private readonly IMemoryMapService _memoryMapService;
        private readonly IDataContext _context;
        /// <summary>
        /// Starts as a fresh channel so the ChangeStateAction callbacks have a target before any
        /// device is seen. ViewAppearing and UpdateContext replace it with the device's SMS
        /// channel, which is null when the device has none.
        /// </summary>
        private SmsModeChannel _channel;

        public GroupListItemModel ServerGroup
        {
            get
            {
                return _serverGroup;
            }

            set
            {
                SetProperty(ref _serverGroup, value);
            }
        }

        public GroupListItemModel ConnectionGroup
        {
            get
            {
                return _connectionGroup;
            }

            set
            {
                SetProperty(ref _connectionGroup, value);
            }
        }

        /// <summary>
        /// Set from outside; Search, Validate and UpdateContext do nothing while it is false.
        /// </summary>
        public bool IsShown { get; set; }

        /// <summary>
        /// ClearChannelFromMap compares this value against the channels listed in its message.
        /// </summary>
        public ChannelType ChannelType
        {
            get
            {
                return ChannelType.Sms;
            }
        }

        public SmsModeTransmitterViewModel(IMemoryMapService memoryMapService, IDataContext context)
        {
            _serverGroup = new GroupListItemModel()
            {
                Text = Resource.Server,
            };

            _primaryServerGroup = new HeaderListItemModel()
            {
                Text = Resource.PrimaryServer,
            };

            _connectionGroup = new GroupListItemModel()
            {
                Text = Resource.Connection,
            };

            _primaryServerPhoneNumber = new PhoneNumberListItemModel(15)
            {
                Text = Resource.PhoneNumber,
                ErrorMessage = Resource.InvalidDataFormat,
            };
            // Number of failed connection attempts, limited to the range 1 to 100.
            _smsModeAfterFailedConnectionAttempts = new SliderListItemModel()
            {
                Text = Resource.SmsModeAfterFailedConnectionAttempts,
                Min = 1,
                Max = 100
            };

            // Preset periods, plus CUSTOM, which is paired with a numeric selector that takes
            // minutes from 1 to 65535.
            _testEventsPeriod = new ComboBoxTimeItemModel()
            {
                Text = Resource.TestEventsPeriod,
                ComboBoxItems = new List<object>()
                {
                    TimeElement.INACTIVE,
                    TimeElement.MIN_1,
                    TimeElement.MIN_2,
                    TimeElement.MIN_3,
                    TimeElement.MIN_5,
                    TimeElement.MIN_10,
                    TimeElement.MIN_15,
                    TimeElement.MIN_20,
                    TimeElement.MIN_25,
                    TimeElement.MIN_30,
                    TimeElement.HOUR_1,
                    TimeElement.HOUR_1_MIN_30,
                    TimeElement.HOUR_2,
                    TimeElement.HOUR_4,
                    TimeElement.CUSTOM
                },
                CustomValueSelector = new NumericListItemModel()
                {
                    Text = Resource.Period,
                    Min = 1,
                    Max = 65535,
                    Sufix = Resource.UnitMinuteSufix
                },
                CustomValueType = TimeValue.TimeType.MIN,
            };

            _isFastEventMode = new CheckableListItemModel()
            {
                Text = Resource.FastEventMode
            };

            _backupServerGroup = new HeaderListItemModel()
            {
                Text = Resource.BackupServer
            };

            // The field starts hidden; ViewAppearing separately controls whether its header group
            // is visible.
            _backupServerPhoneNumber = new PhoneNumberListItemModel(15)
            {
                Text = Resource.PhoneNumber,
                ErrorMessage = Resource.InvalidDataFormat,
                IsVisible = false
            };

            _memoryMapService = memoryMapService;
            // _context must be assigned before InitializeGroups, which reads the current context's
            // support flags.
            _context = context;
            Title = Resource.SmsMode;
            _channel = new SmsModeChannel();
            InitializeGroups();
            AddActions();
            // Strong references keep these handlers alive for as long as the messenger holds them.
            // The tokens are collected in _subscriptionTokens.
            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<ValidateMessage>(Validate, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<ClearChannelFromMapMessage>(ClearChannelFromMap, MvxReference.Strong));
        }

        /// <summary>
        /// Adds one result group, headed by this view model's Title, holding the matches from both
        /// the server and connection groups.
        /// </summary>
        private void Search(SearchMessage message)
        {
            if (IsShown)
            {
                var searchedElementsGroup = new SearchedElementsGroup()
                {
                    Header = Title
                };

                SearchAssistant.AddGroup(this, _serverGroup, searchedElementsGroup, message.SearchText);
                SearchAssistant.AddGroup(this, _connectionGroup, searchedElementsGroup, message.SearchText);
                message.SearchElementsGroups.Add(searchedElementsGroup);
            }
        }

        private void Validate(ValidateMessage message)
        {
            if (IsShown)
            {
                // Switches both fields to the IsPhoneNumber check only for this validation. The
                // IsPhoneNumberEmptyable check is restored afterwards, so the stricter rule never
                // stays in effect.
                _primaryServerPhoneNumber.ValueRegexAction = Functions.IsPhoneNumber;
                _backupServerPhoneNumber.ValueRegexAction = Functions.IsPhoneNumber;
                // The error label is Resource.SmsMode followed by SimCardPinTemplate, with {0}
                // replaced by 1 for the primary number and 2 for the backup number.
                ValidatorAssistant.AddIfWrong(message, _primaryServerPhoneNumber, Resource.SmsMode + " -> " + Resource.SimCardPinTemplate.Replace("{0}", "1"), this);
                ValidatorAssistant.AddIfWrong(message, _backupServerPhoneNumber, Resource.SmsMode + " -> " + Resource.SimCardPinTemplate.Replace("{0}", "2"), this);
                _primaryServerPhoneNumber.ValueRegexAction = Functions.IsPhoneNumberEmptyable;
                _backupServerPhoneNumber.ValueRegexAction = Functions.IsPhoneNumberEmptyable;
            }
        }

        public override void ViewAppearing()
        {
            // Re-reads the SMS channel each time the view appears. SingleOrDefault yields null
            // when there is no SMS channel and throws if there is more than one.
            _channel = (SmsModeChannel)_context.ObservableDevice.MonitoringChannels.SingleOrDefault(e => e.Type == ChannelType.Sms);
            // Fast event mode is offered only when the device has at least one monitoring channel
            // other than SMS.
            var increasedSecurityLevel = _context.ObservableDevice.MonitoringChannels.Any(ch => ch.Type != ChannelType.Sms);
            _isFastEventMode.IsVisible = increasedSecurityLevel;

            var isDualSim = _context.ObservableDevice.IsDualSim;
            var containsGsm = _context.ObservableDevice.MonitoringChannels.Any(e => e.Type == ChannelType.CellularNetwork);
            // The backup server group is shown only on a dual-SIM device that also has a cellular
            // network channel. For example, a dual-SIM device whose only channel is Sms hides the
            // backup group.
            _backupServerGroup.IsVisible = isDualSim && containsGsm;

            if (isDualSim)
            {
                // Inside this branch isDualSim is true, so the placeholder becomes SIM1 or SIM2.
                _primaryServerGroup.Text = Resource.SIMServerTemplate.Replace("{0}", isDualSim ? Resource.SIM1 : string.Empty);
                _backupServerGroup.Text = Resource.SIMServerTemplate.Replace("{0}", isDualSim ? Resource.SIM2 : string.Empty);
            }
            else
            {
                // Here isDualSim is false, so {0} is replaced with an empty string in both
                // templates.
                _primaryServerGroup.Text = Resource.PrimaryServerTemplate.Replace("{0}", isDualSim ? $"({Resource.SIM1})" : string.Empty);
                _backupServerGroup.Text = Resource.BackupServerTemplate.Replace("{0}", isDualSim ? $"({Resource.SIM1})" : string.Empty);
            }
        }

        private void Initialize(NewConfigurationMessage message)
        {
            // Reads from the current context's configuration; the message itself carries nothing
            // that is used here.
            var config = _context.CurrentContext.Config;
            _primaryServerPhoneNumber.Value = _memoryMapService.GetParam<TransmitterPrimaryServerPhoneNumber>(config).Value;
            _backupServerPhoneNumber.Value = _memoryMapService.GetParam<TransmitterBackupServerPhoneNumber>(config).Value;
            var transmitterGlobalOptions = _memoryMapService.GetParam<TransmitterGlobalOptions>(config);
            _isFastEventMode.Checked = transmitterGlobalOptions.IsSendSMSImmediately;
            // The stored period is converted from ten-millisecond units to minutes. A result of 0
            // selects INACTIVE, and any other value is handed to LoadValueFrom.
            var testEventsPeriod = Converters.TenMilisecondsToMinutes(_memoryMapService.GetParam<TransmitterSmsTestPeriod>(config).Value);
            if (testEventsPeriod == 0)
            {
                _testEventsPeriod.SelectedItem = TimeElement.INACTIVE;
            }
            else
            {
                _testEventsPeriod.LoadValueFrom(testEventsPeriod);
            }

            // The slider is read only when the device supports it. This matches InitializeGroups,
            // which adds the slider to the UI under the same condition.
            if (_context.CurrentContext.Properties.Support.SmsModeAfterFailedConnectionAttempts)
            {
                var smsModeAfterFailedConnectionAttempts = _memoryMapService.GetParam<TransmitterSmsModeAfterFailedConnectionAttempts>(config);
                _smsModeAfterFailedConnectionAttempts.Value = smsModeAfterFailedConnectionAttempts.Value;
            }
        }

        /// <summary>
        /// Each edit of a phone field is written at once to the server entry of whichever channel
        /// _channel refers to at that moment.
        /// </summary>
        private void AddActions()
        {
            _primaryServerPhoneNumber.ChangeStateAction = () => _channel.PrimaryServer.PhoneNumber = _primaryServerPhoneNumber.Value;
            _backupServerPhoneNumber.ChangeStateAction = () => _channel.BackupServer.PhoneNumber = _backupServerPhoneNumber.Value;
        }

        /// <summary>
        /// Nests the phone fields under their header groups and the headers under ServerGroup. The
        /// slider is appended according to the support flag that applies when this runs.
        /// </summary>
        private void InitializeGroups()
        {
            _primaryServerGroup.Items = new List<ListItemModel>()
            {
                _primaryServerPhoneNumber,
            };

            _backupServerGroup.Items = new List<ListItemModel>()
            {
                _backupServerPhoneNumber,
            };

            ServerGroup.Items = new List<ListItemModel>()
            {
                _primaryServerGroup,
                _backupServerGroup,
            };

            ConnectionGroup.Items = new List<ListItemModel>()
            {
                _testEventsPeriod,
                _isFastEventMode,
            };

            if (_context.CurrentContext.Properties.Support.SmsModeAfterFailedConnectionAttempts)
            {
                ConnectionGroup.Items.Add(_smsModeAfterFailedConnectionAttempts);
            }
        }

        /// <summary>
        /// Writes into the configuration of the given device, while channel presence and the
        /// dual-SIM flag are taken from _context.ObservableDevice. When validates is false, the
        /// phone numbers are written without being checked.
        /// </summary>
        public void UpdateContext(IDevice device, bool validates = true)
        {
            if (!IsShown)
            {
                return;
            }

            _channel = (SmsModeChannel)_context.ObservableDevice.MonitoringChannels.SingleOrDefault(e => e.Type == ChannelType.Sms);
            var config = device.Config;
            _primaryServerPhoneNumber.ValueRegexAction = Functions.IsPhoneNumber;
            _backupServerPhoneNumber.ValueRegexAction = Functions.IsPhoneNumber;
            // If the device has no SMS channel, empty strings are written for both numbers,
            // whatever the fields contain.
            var containsSms = _context.ObservableDevice.MonitoringChannels.Any(e => e.Type == ChannelType.Sms);
            var transmitterSmsPrimaryPhoneNumber = containsSms ? _primaryServerPhoneNumber.Value : string.Empty;
            // A primary number that fails validation is neither written to the configuration nor
            // copied to the channel.
            if (!validates || ValidatorAssistant.FieldValidates(_primaryServerPhoneNumber))
            {
                _memoryMapService.SetParam<TransmitterPrimaryServerPhoneNumber>(config, transmitterSmsPrimaryPhoneNumber);
                if (_channel != null)
                {
                    _channel.PrimaryServer.PhoneNumber = transmitterSmsPrimaryPhoneNumber;
                }
            }

            var transmitterSmsBackupPhoneNumber = containsSms ? _backupServerPhoneNumber.Value : string.Empty;
            if (!validates || ValidatorAssistant.FieldValidates(_backupServerPhoneNumber))
            {
                // On a dual-SIM device with no cellular network channel, the backup slot receives
                // the primary value instead. For example, with channels {Sms} and primary "X", the
                // backup is also written as "X", even when the primary value failed validation.
                if (_context.ObservableDevice.IsDualSim)
                {
                    if (_context.ObservableDevice.MonitoringChannels.All(e => e.Type != ChannelType.CellularNetwork))
                    {
                        transmitterSmsBackupPhoneNumber = transmitterSmsPrimaryPhoneNumber;
                    }
                }

                _memoryMapService.SetParam<TransmitterBackupServerPhoneNumber>(config, transmitterSmsBackupPhoneNumber);
                if (_channel != null)
                {
                    _channel.BackupServer.PhoneNumber = transmitterSmsBackupPhoneNumber;
                }
            }

            // Restores the emptyable check that the fields use outside of writing and validation.
            _primaryServerPhoneNumber.ValueRegexAction = Functions.IsPhoneNumberEmptyable;
            _backupServerPhoneNumber.ValueRegexAction = Functions.IsPhoneNumberEmptyable;
            // Read-modify-write: only IsSendSMSImmediately is changed in the options just read
            // before they are stored again.
            var transmitterGlobalOptions = _memoryMapService.GetParam<TransmitterGlobalOptions>(config);
            transmitterGlobalOptions.IsSendSMSImmediately = _isFastEventMode.Checked;
            _memoryMapService.SetParam(config, transmitterGlobalOptions);
            // The selected period, in minutes, is converted back to ten-millisecond units, which
            // is the reverse of the conversion in Initialize.
            var testEventsPeriod = Converters.MinutesToTenMiliseconds(_testEventsPeriod.SelectedValueInCustomValueType.Value);
            _memoryMapService.SetParam<TransmitterSmsTestPeriod>(config, testEventsPeriod);
            // Written under the same support flag that governs reading and display of the slider.
            if (_context.CurrentContext.Properties.Support.SmsModeAfterFailedConnectionAttempts)
            {
                _memoryMapService.SetParam<TransmitterSmsModeAfterFailedConnectionAttempts>(config, _smsModeAfterFailedConnectionAttempts.Value);
            }

            _logger.Info($"{this} updated context");
        }

        private void ClearChannelFromMap(ClearChannelFromMapMessage message)
        {
            // A null ChannelsToClear list compares as not true, so nothing is cleared.
            if (message.ChannelsToClear?.Contains(this.ChannelType) == true)
            {
                this.ClearChannelFromMap(message.Device);
            }
        }

        /// <summary>
        /// Sets the SMS priority to 0 and empties both server numbers in the given device's
        /// configuration. The UI fields and _channel are left unchanged.
        /// </summary>
        private void ClearChannelFromMap(IDevice device)
        {
            _memoryMapService.SetParam<TransmitterSmsPriority>(device.Config, 0);
            _memoryMapService.SetParam<TransmitterPrimaryServerPhoneNumber>(device.Config, string.Empty);
            _memoryMapService.SetParam<TransmitterBackupServerPhoneNumber>(device.Config, string.Empty);
        }
    }
}
