/*
 * Binds a settings screen to three groups of device configuration options: status values sent with
 * every test, status values sent with every event, and Contact ID account numbers. When a
 * NewConfigurationMessage arrives, Initialize copies flags and account numbers from the memory-map
 * config into checkable and hex-text list items. UpdateContext later writes the edited state back
 * into a device config. Partition account rows are kept in step with the device's partitions by
 * RefreshPartitions, which runs on the GUI thread when the view appears and after Initialize.
 * Messenger handlers also take part in validation, search and temp-file save and restore.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.Partitions;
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
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    /// <summary>
    /// Screen model whose list items hold the editable state between Initialize and UpdateContext.
    /// </summary>
    public class EventsModifiersViewModel : BaseViewModel, IContextUpdater
    {
        private readonly IMemoryMapService _memoryMapService;
        private readonly IDataContext _context;

        #region options

        #region send-with-all-tests

        private readonly CheckableListItemModel _isPowerSupplyVoltage = new CheckableListItemModel { Text = Resource.PowerSupplyVoltage };
        private readonly CheckableListItemModel _isGsmStatus = new CheckableListItemModel { Text = Resource.GsmStatus };
        private readonly CheckableListItemModel _isGsmSignalLevelQuality = new CheckableListItemModel { Text = Resource.GsmSignalLevelQuality };
        private readonly CheckableListItemModel _isBatteryVoltage = new CheckableListItemModel { Text = Resource.BatteryVoltage };

        private GroupListItemModel _sendWithAllTestsGroup = new GroupListItemModel { Text = Resource.SendWithAllTests };

        public GroupListItemModel SendWithAllTestsGroup
        {
            get => _sendWithAllTestsGroup;
            set => SetProperty(ref _sendWithAllTestsGroup, value);
        }

        #endregion

        #region send-with-events

        private readonly CheckableListItemModel _isEventsPowerSupplyVoltage = new CheckableListItemModel { Text = Resource.PowerSupplyVoltage };
        private readonly CheckableListItemModel _isEventsGsmStatus = new CheckableListItemModel { Text = Resource.GsmStatus };
        private readonly CheckableListItemModel _isEventsGsmSignalLevelQuality = new CheckableListItemModel { Text = Resource.GsmSignalLevelQuality };
        private readonly CheckableListItemModel _isEventsBatteryVoltage = new CheckableListItemModel { Text = Resource.BatteryVoltage };

        private GroupListItemModel _sendWithEventsGroup = new GroupListItemModel { Text = Resource.SendWithEvents };

        public GroupListItemModel SendWithEventsGroup
        {
            get => _sendWithEventsGroup;
            set => SetProperty(ref _sendWithEventsGroup, value);
        }

        #endregion

        #region contact-id

        private readonly CheckableListItemModel _isSystemAccount = new CheckableListItemModel { Text = Resource.SystemAccount };
        /// <summary>
        /// The system account number is hidden until the system-account checkbox is checked, and
        /// its text is checked with Functions.IsHexCodeText.
        /// </summary>
        private readonly HexTextListItemModel _systemAccountNumber = new HexTextListItemModel(4)
        {
            Text = Resource.AcnNumberTemplate.Replace("{0}", 0.ToString()).Replace("{1}", Resource.AccountSystemNumber),
            Value = string.Empty,
            IsVisible = false,
            ValueRegexAction = Functions.IsHexCodeText,
            Hint = Resource.AcnSystemHint
        };

        private readonly CheckableListItemModel _isPartitionAccounts = new CheckableListItemModel
        {
            Text = Resource.PartitionAccounts,
            IsVisible = false
        };

        /// <summary>
        /// True when at least one partition row exists; it gates the visibility of the
        /// partition-accounts and send-to-all rows.
        /// </summary>
        private bool _isAnyPartitions => _isPartitionAccounts.Items.Count > 0;

        private readonly CheckableListItemModel _isSendSystemEventsToAllAccounts = new CheckableListItemModel
        {
            Text = Resource.SendSystemEventsToAllAccounts,
            IsVisible = false
        };

        private GroupListItemModel _contactIdGroup = new GroupListItemModel { Text = Resource.ContactId };

        public GroupListItemModel ContactIdGroup
        {
            get => _contactIdGroup;
            set => SetProperty(ref _contactIdGroup, value);
        }

        #endregion

        #endregion

        /// <summary>
        /// Has no default, so UpdateContext depends on Initialize, or a caller using this setter,
        /// having set it first.
        /// </summary>
        public DeviceSupportedProperties Support { get; set; }

        public EventsModifiersViewModel(IMemoryMapService memoryMapService, IDataContext context)
        {
            _memoryMapService = memoryMapService;
            _context = context;

            Title = Resource.EventsModifiers;

            // The groups must be filled before the actions are attached, because the actions refer
            // to the same item instances.
            InitializeGroups();
            AddActions();

            // Each subscription token is kept so the handlers stay registered; Strong means the
            // messenger holds these handler delegates strongly.
            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<ValidateMessage>(Validate, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<PrepareTempFileMessage>(PrepareTempFile, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<InitializeTempFileMessage>(InitializeTempFile, MvxReference.Strong));
        }

        private void PrepareTempFile(PrepareTempFileMessage message)
        {
            // Collects the accounts whose numbers are not set, so the temp file can record them;
            // -1 stands for the system account.
            List<int> notSetAcnNumbers = new List<int>();

            // The system account counts as unset only when its text is null or empty, while
            // partition rows below count when they fail validation.
            if (string.IsNullOrEmpty(_systemAccountNumber.Value))
            {
                notSetAcnNumbers.Add(-1);
            }

            foreach (var item in _isPartitionAccounts.Items)
            {
                if (item is HexTextListItemModel model)
                {
                    if (!model.Validates)
                    {
                        notSetAcnNumbers.Add(model.Id);
                    }
                }
            }

            message.TempFileModel.NotSetAcnNumbers = notSetAcnNumbers;
        }

        /// <summary>
        /// Reverses PrepareTempFile: the listed accounts get their text emptied after the temp file
        /// is loaded. A missing model or list leaves everything unchanged.
        /// </summary>
        private void InitializeTempFile(InitializeTempFileMessage message)
        {
            List<int> notSetAcnNumbers = message?.TempFileModel?.NotSetAcnNumbers;

            if (notSetAcnNumbers == null) return;

            // -1 is the marker PrepareTempFile uses for the system account number.
            if (notSetAcnNumbers.Contains(-1))
            {
                _systemAccountNumber.Value = string.Empty;
            }

            foreach (ListItemModel model in _isPartitionAccounts.Items)
            {
                if (model is HexTextListItemModel item)
                {
                    // Matching is by item Id, which is the partition index the row was created
                    // with.
                    if (notSetAcnNumbers.Contains(item.Id))
                    {
                        item.Value = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Builds one result group headed by the screen title. The group is appended to the message
        /// even when no item matched.
        /// </summary>
        private void Search(SearchMessage message)
        {
            SearchedElementsGroup group = new SearchedElementsGroup
            {
                Header = Title
            };

            SearchAssistant.AddGroup(this, _sendWithAllTestsGroup, group, message.SearchText);
            SearchAssistant.AddGroup(this, _sendWithEventsGroup, group, message.SearchText);
            SearchAssistant.AddGroup(this, _contactIdGroup, group, message.SearchText);

            message.SearchElementsGroups.Add(group);
        }

        private void Validate(ValidateMessage message)
        {
            // The system account number is always validated, even while its row is hidden.
            ValidatorAssistant.AddIfWrong(message, _systemAccountNumber, Resource.EventsModifiers + " -> " + Resource.SystemAccount, this);

            // Partition rows are validated only while their parent row is visible.
            if (_isPartitionAccounts.IsVisible)
            {
                foreach (var item in _isPartitionAccounts.Items)
                {
                    ValidatorAssistant.AddIfWrong(message, item as HexTextListItemModel, Resource.EventsModifiers + " -> " + Resource.PartitionAccounts, this);
                }
            }
        }

        public override void ViewAppearing()
        {
            // Runs on the GUI thread because it edits the item lists the view displays.
            WindowHelper.ExecuteOnGuiThread(RefreshPartitions);
        }

        /// <summary>
        /// Brings the partition rows in line with the device's current partitions in three passes:
        /// relabel rows whose partition still exists, remove rows whose partition is gone, and add
        /// rows for new partitions. It then recomputes visibility.
        /// </summary>
        private void RefreshPartitions()
        {
            var itemsForRemove = new List<HexTextListItemModel>();

            #region correct existing items

            foreach (var item in _isPartitionAccounts.Items.OfType<HexTextListItemModel>())
            {
                // Row Id holds the partition Id, so it is cast back for the comparison with
                // partition ids.
                short id = (short)item.Id;

                if (_context.ObservableDevice.Partitions.Count(p => p.Id == id) > 0)
                {
                    // The label shows the partition number counted from one; for example,
                    // partition Id 2 fills "{0}" with "3", "{2}" with its display name, and the
                    // template is the same one the system account uses with "0".
                    item.Text = Resource.AcnNumberTemplate
                        .Replace("{0}", (_context.ObservableDevice.Partitions.Single(x => x.Id == id).Id + 1).ToString())
                        .Replace("{1}", Resource.AccountPartitionNumber)
                        .Replace("{2}", _context.ObservableDevice.
                            Partitions.Single(x => x.Id == id).DisplayName);
                }
                else
                {
                    // Removal is deferred to a second loop because the collection cannot change
                    // while it is being enumerated.
                    itemsForRemove.Add(item);
                }
            }

            foreach (var item in itemsForRemove)
            {
                _isPartitionAccounts.Items.Remove(item);
            }

            #endregion

            #region add not existing items

            foreach (IPartition partition in _context.ObservableDevice.Partitions)
            {
                // A row is added only when no existing row carries this partition's Id, so
                // repeated refreshes do not duplicate rows.
                if (_isPartitionAccounts.Items.Count(x => x.Id == partition.Id) <= 0)
                {
                    // New rows start empty and take their visibility from the partition-accounts
                    // checkbox.
                    _isPartitionAccounts.Items.Add(new HexTextListItemModel(4)
                    {
                        Text = Resource.AcnNumberTemplate
                        .Replace("{0}", (partition.Id + 1).ToString())
                        .Replace("{1}", Resource.AccountPartitionNumber)
                        .Replace("{2}", partition.DisplayName),
                        Id = (int)partition.Id,
                        Value = string.Empty,
                        ValueRegexAction = Functions.IsHexCodeText,
                        IsVisible = _isPartitionAccounts.CheckedObservable,
                        Hint = Resource.AcnPartitionHint
                    });
                }
            }

            #endregion

            // Replaces the collection with a new list holding only the hex rows, which also drops
            // any other item type from the list.
            _isPartitionAccounts.Items = new List<ListItemModel>(_isPartitionAccounts.Items.OfType<HexTextListItemModel>());

            // Visibility is recomputed here because the partition count may have changed since the
            // checkbox actions last ran.
            _isPartitionAccounts.IsVisible = _isSystemAccount.Checked && _isAnyPartitions;
            _isSendSystemEventsToAllAccounts.IsVisible = _isPartitionAccounts.Checked && _isAnyPartitions;
        }

        private void InitializeGroups()
        {
            // Fixes the tree shown by the view; the Contact ID group has one top-level checkbox,
            // and the account rows nest under it.
            SendWithAllTestsGroup.Items = new List<ListItemModel>
            {
                _isPowerSupplyVoltage,
                _isGsmStatus,
                _isGsmSignalLevelQuality,
                _isBatteryVoltage
            };

            SendWithEventsGroup.Items = new List<ListItemModel>
            {
                _isEventsPowerSupplyVoltage,
                _isEventsGsmStatus,
                _isEventsGsmSignalLevelQuality,
                _isEventsBatteryVoltage
            };

            _isSystemAccount.Items = new List<ListItemModel>
            {
                _systemAccountNumber,
                _isPartitionAccounts,
                _isSendSystemEventsToAllAccounts
            };

            ContactIdGroup.Items = new List<ListItemModel>
            {
                _isSystemAccount
            };
        }

        private void AddActions()
        {
            // change system account visibility
            _isSystemAccount.ChangeStateAction = () =>
            {
                _systemAccountNumber.IsVisible = _isSystemAccount.Checked;
                _isPartitionAccounts.IsVisible = _isSystemAccount.Checked && _isAnyPartitions;
                _isSendSystemEventsToAllAccounts.IsVisible = _isPartitionAccounts.Checked && _isAnyPartitions;
            };

            // change partitions visibility
            _isPartitionAccounts.ChangeStateAction = () =>
            {
                _isSendSystemEventsToAllAccounts.IsVisible = _isPartitionAccounts.Checked && _isAnyPartitions;
            };
        }

        /// <summary>
        /// Loads this screen's state from the current context's config. The Contact ID part runs
        /// only when the device supports it, and Support is taken from the context here first.
        /// </summary>
        private void Initialize(NewConfigurationMessage message)
        {
            var config = _context.CurrentContext.Config;

            Support = _context.CurrentContext.Properties.Support;

            // send with all tests
            var tests = _memoryMapService.GetParam<TalrolorSendWithEveryTestModifiers>(config);
            _isPowerSupplyVoltage.Checked = tests.IsPowerSupplyVoltage;
            _isGsmStatus.Checked = tests.IsGsmStatus;
            _isGsmSignalLevelQuality.Checked = tests.IsGsmSignalLevelQuality;
            _isBatteryVoltage.Checked = tests.IsBatteryVoltage;

            // send with events
            var events = _memoryMapService.GetParam<TalrolorSendWithEveryEventModifiers>(config);
            _isEventsPowerSupplyVoltage.Checked = events.IsPowerSupplyVoltage;
            _isEventsGsmStatus.Checked = events.IsGsmStatus;
            _isEventsGsmSignalLevelQuality.Checked = events.IsGsmSignalLevelQuality;
            _isEventsBatteryVoltage.Checked = events.IsBatteryVoltage;

            // contact id
            if (Support.ContactId)
            {
                var cid = _memoryMapService.GetParam<TalrolorContactIdOptions>(config);
                _isSystemAccount.Checked = cid.IsSystemAccount;
                _isPartitionAccounts.Checked = cid.IsPartitionAccounts;
                // Set directly from the checkbox, without the partition-count check the actions
                // use; RefreshPartitions recomputes it.
                _isSendSystemEventsToAllAccounts.IsVisible = _isPartitionAccounts.Checked;
                _isSendSystemEventsToAllAccounts.Checked = cid.IsSendSystemEventsToAllAccounts;
                // When the system account is off, the field is left empty and the stored number is
                // not read.
                _systemAccountNumber.Value = _isSystemAccount.Checked
                    ? _memoryMapService.GetParam<TalrolorCidAcn0>(config).Value.ToHexString()
                    : string.Empty;

                // Clearing first means the refresh rebuilds all rows from the device partitions,
                // if it runs before the models list is copied below.
                _isPartitionAccounts.Items.Clear();

                WindowHelper.ExecuteOnGuiThread(() =>
                {
                    RefreshPartitions();
                });

                // A copy of the current rows; each index i below is overwritten or appended, so
                // row i ends up with Id i.
                List<ListItemModel> models = _isPartitionAccounts.Items.ToList();

                // Loops over the partition count from the context, reading account number i for
                // each partition.
                for (int i = 0; i < _context.CurrentContext.Counts.Partitions; i++)
                {
                    string text = _memoryMapService.GetParam<TalrolorCidAcn>(config, i).Value.ToHexString();

                    var item = new HexTextListItemModel(4)
                    {
                        Id = i,
                        Value = _isPartitionAccounts.CheckedObservable ? text : string.Empty,
                        ValueRegexAction = Functions.IsHexCodeText,
                        IsVisible = _isPartitionAccounts.CheckedObservable,
                        Hint = Resource.AcnPartitionHint
                    };

                    if (models.Count > i)
                    {
                        models[i] = item;
                    }
                    else
                    {
                        models.Add(item);
                    }
                }

                // Assigning the rebuilt list replaces the rows created by the refresh.
                _isPartitionAccounts.Items = models;
            }
        }

        /// <summary>
        /// Copies the screen state into the given device's config. Each parameter is read, its
        /// fields are overwritten from the checkboxes, and it is written back, so fields this
        /// screen does not edit keep their values.
        /// </summary>
        public void UpdateContext(IDevice device, bool validates = true)
        {
            var config = device.Config;

            // send with all tests
            var tests = _memoryMapService.GetParam<TalrolorSendWithEveryTestModifiers>(config);
            tests.IsPowerSupplyVoltage = _isPowerSupplyVoltage.Checked;
            tests.IsGsmStatus = _isGsmStatus.Checked;
            tests.IsGsmSignalLevelQuality = _isGsmSignalLevelQuality.Checked;
            tests.IsBatteryVoltage = _isBatteryVoltage.Checked;
            _memoryMapService.SetParam(config, tests);

            // send with events
            var events = _memoryMapService.GetParam<TalrolorSendWithEveryEventModifiers>(config);
            events.IsPowerSupplyVoltage = _isEventsPowerSupplyVoltage.Checked;
            events.IsGsmStatus = _isEventsGsmStatus.Checked;
            events.IsGsmSignalLevelQuality = _isEventsGsmSignalLevelQuality.Checked;
            events.IsBatteryVoltage = _isEventsBatteryVoltage.Checked;
            _memoryMapService.SetParam(config, events);

            // contact id
            if (Support.ContactId)
            {
                var contactId = _memoryMapService.GetParam<TalrolorContactIdOptions>(config);
                contactId.IsSystemAccount = _isSystemAccount.Checked;
                contactId.IsPartitionAccounts = _isPartitionAccounts.Checked;
                contactId.IsSendSystemEventsToAllAccounts = _isSendSystemEventsToAllAccounts.Checked;
                _memoryMapService.SetParam(config, contactId);

                // When validates is false, values are written even if invalid; otherwise an
                // invalid field leaves the stored number unchanged.
                if ((!validates || ValidatorAssistant.FieldValidates(_systemAccountNumber)))
                {
                    _memoryMapService.SetParam<TalrolorCidAcn0>(config, _systemAccountNumber.Value.HexToUShort());
                }

                // Each row's Id is used as the index of the account-number parameter, so row order
                // does not matter.
                foreach (ListItemModel model in _isPartitionAccounts.Items)
                {
                    if (!validates || ValidatorAssistant.FieldValidates(model as HexTextListItemModel))
                    {
                        // The text is parsed from hex into the 16-bit value stored in the config.
                        ushort hex = ((HexTextListItemModel)model).Value.HexToUShort();

                        _memoryMapService.SetParam<TalrolorCidAcn>(config, hex, model.Id);
                    }
                }
            }

            _logger.Info($"{this} updated context");
        }
    }
}
