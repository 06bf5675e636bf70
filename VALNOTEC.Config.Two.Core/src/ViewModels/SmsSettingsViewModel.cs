/*
 * Edits a device's SMS settings: option checkboxes, period and limit values, four slot-capped
 * lists (forwarding rules, authorized command numbers, notification numbers, custom message texts)
 * and one combo box per SMS notification event that picks the custom message it sends. Each
 * NewConfigurationMessage runs Initialize, which reads the current configuration's memory-map
 * parameters and rebuilds the lists and the event combo tree. SynchronizeEvents stores the combo
 * choices and notification selections in the shared monitoring event models as text indexes and
 * bitmasks. UpdateContext writes everything back into a device config, packing each list into
 * slots from zero. Every event combo lists the custom texts, so UpdateComboBoxItems must follow
 * each change to them.
 */
using Application.Core.Domain.Device.Events;
using Application.Core.Domain.Monitoring.MonitoringEvent;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.Sms;
using Application.Core.Factories;
using Application.Core.Models;
using Application.Core.Models.MonitoringEvent;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Factories;
using VALNOTEC.Config.Two.Core.Models;
using VALNOTEC.Config.Two.Core.Utils;
using MvvmCross;
using MvvmCross.ViewModels;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using static Application.Core.Domain.Monitoring.MonitoringEvent.MonitoringEventBase;
using Application.Core.Domain.MemoryMap.Parameters;
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.Connection;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    /// <summary>
    /// The view model is usable only after the first NewConfigurationMessage. The constructor
    /// builds the item models and groups, but the four list collections stay null until Initialize
    /// calls InitializeCollections. After that, UpdateContext and SynchronizeEvents read whatever
    /// the lists and combos hold at the time they are called.
    /// </summary>
    public class SmsSettingsViewModel : BaseViewModel, IAddRemoveModel, IContextUpdater, IEventsSynchronizer
    {
        private GroupListItemModel _optionsGroup;
        public GroupListItemModel OptionsGroup
        {
            get { return _optionsGroup; }
            set { SetProperty(ref _optionsGroup, value); }
        }

        /// <summary>
        /// Holds one expander per monitoring event group that has SMS events. Each expander
        /// contains combo boxes, possibly nested. It is cleared and refilled on every configuration
        /// load by InitializeSmsCustomMessages. SynchronizeEvents, UpdateComboBoxItems and
        /// ViewAppeared all walk this tree.
        /// </summary>
        private GroupListItemModel _smsEventsGroup;
        public GroupListItemModel SmsEventsGroup
        {
            get { return _smsEventsGroup; }
            set { SetProperty(ref _smsEventsGroup, value); }
        }

        private GroupListItemModel _validityPeriodGroup;
        public GroupListItemModel ValidityPeriodGroup
        {
            get { return _validityPeriodGroup; }
            set { SetProperty(ref _validityPeriodGroup, value); }
        }

        /// <summary>
        /// Contains only the limits checkbox. The limit sliders and checkboxes hang under that
        /// checkbox's own Items, so they appear nested beneath it.
        /// </summary>
        private GroupListItemModel _limitsGroup;
        public GroupListItemModel LimitsGroup
        {
            get { return _limitsGroup; }
            set { SetProperty(ref _limitsGroup, value); }
        }

        /// <summary>
        /// Set on each configuration load from the context's authorization type. It is not read
        /// elsewhere in this class.
        /// </summary>
        private bool _isIntallerMode;
        public bool IsIntallerMode
        {
            get { return _isIntallerMode; }
            set {
                SetProperty(ref _isIntallerMode, value);
            }
        }

        /// <summary>
        /// The list position of each notification is significant. Position j becomes slot j when
        /// saved by PrepareSmsNotifications and bit j of each event's SmsNumber in
        /// SynchronizeEvents, so reordering the list changes which events each number receives.
        /// </summary>
        private ObservableCollection<SmsNotificationModel> _smsNotifications;
        public ObservableCollection<SmsNotificationModel> SmsNotifications
        {
            get
            {
                return _smsNotifications;
            }
            set
            {
                SetProperty(ref _smsNotifications, value);
            }
        }

        /// <summary>
        /// Written to the device only when the restriction kind is FromSelectedNumbers. For the
        /// other kinds PreparePhoneNumbers ignores this list.
        /// </summary>
        private ObservableCollection<AuthorizedPhoneNumberModel> _authorizedPhoneNumbers;
        public ObservableCollection<AuthorizedPhoneNumberModel> AuthorizedPhoneNumbers
        {
            get
            {
                return _authorizedPhoneNumbers;
            }
            set
            {
                SetProperty(ref _authorizedPhoneNumbers, value);
            }
        }

        /// <summary>
        /// Loaded from non-empty recipient slots only, so the list has no gaps even when the stored
        /// slots do.
        /// </summary>
        private ObservableCollection<SmsForwardModel> _smsForwards;
        public ObservableCollection<SmsForwardModel> SmsForwards
        {
            get
            {
                return _smsForwards;
            }
            set
            {
                SetProperty(ref _smsForwards, value);
            }
        }

        /// <summary>
        /// Position p is stored in message slot p and shown at combo index p + 1, because index 0
        /// of every event combo is the None entry. Empty entries may sit here as placeholders that
        /// keep later messages at their stored slot positions.
        /// </summary>
        private ObservableCollection<SmsCustomMessageModel> _smsMessagesCustom;
        public ObservableCollection<SmsCustomMessageModel> SmsMessagesCustom
        {
            get
            {
                return _smsMessagesCustom;
            }
            set
            {
                SetProperty(ref _smsMessagesCustom, value);
            }
        }

        /// <summary>
        /// Each of the four selected-index setters has the same rule. Selecting a row in one list
        /// clears the selection in the other three, so at most one list has a selected row at a
        /// time.
        /// </summary>
        private int _selectedIndexSmsForward;
        public int SelectedIndexSmsForward
        {
            get
            {
                return _selectedIndexSmsForward;
            }
            set
            {
                SavedIndex = value;
                // Only non-negative values clear the other lists. Assigning -1 does not cascade,
                // which keeps the four setters from calling each other endlessly.
                if (value >= 0)
                {
                    SelectedIndexAuthorizedNumber = -1;
                    SelectedIndexSmsNotification = -1;
                    SelectedIndexSmsMessage = -1;
                }

                SetProperty(ref _selectedIndexSmsForward, value);
            }
        }

        /// <summary>
        /// Same mutual-exclusion rule as SelectedIndexSmsForward, applied to the authorized number
        /// list.
        /// </summary>
        private int _selectedIndexAuthorizedNumber;
        public int SelectedIndexAuthorizedNumber
        {
            get
            {
                return _selectedIndexAuthorizedNumber;
            }
            set
            {
                SavedIndex = value;
                // A -1 written here by another setter returns before the cascade, so the recursion
                // is one level deep.
                if (value >= 0)
                {
                    SelectedIndexSmsForward = -1;
                    SelectedIndexSmsNotification = -1;
                    SelectedIndexSmsMessage = -1;
                }
                SetProperty(ref _selectedIndexAuthorizedNumber, value);
            }
        }

        /// <summary>
        /// Same mutual-exclusion rule, applied to the notification list.
        /// </summary>
        private int _selectedIndexSmsNotification;
        public int SelectedIndexSmsNotification
        {
            get
            {
                return _selectedIndexSmsNotification;
            }
            set
            {
                SavedIndex = value;
                if (value >= 0)
                {
                    SelectedIndexAuthorizedNumber = -1;
                    SelectedIndexSmsForward = -1;
                    SelectedIndexSmsMessage = -1;
                }
                SetProperty(ref _selectedIndexSmsNotification, value);
            }
        }

        /// <summary>
        /// Same mutual-exclusion rule, applied to the custom message list. Note that the combo box
        /// selections in the event tree are separate and are not touched by these setters.
        /// </summary>
        private int _selectedIndexSmsMessage;
        public int SelectedIndexSmsMessage
        {
            get
            {
                return _selectedIndexSmsMessage;
            }
            set
            {
                SavedIndex = value;
                if (value >= 0)
                {
                    SelectedIndexAuthorizedNumber = -1;
                    SelectedIndexSmsForward = -1;
                    SelectedIndexSmsNotification = -1;
                }
                SetProperty(ref _selectedIndexSmsMessage, value);
            }
        }

        /// <summary>
        /// Set to true by the add commands after an item has been appended. This class never resets
        /// it.
        /// </summary>
        public bool AddedItem
        {
            get;
            set;
        }

        /// <summary>
        /// Set to true by each single-item remove. This class never resets it.
        /// </summary>
        public bool RemovedItem
        {
            get;
            set;
        }

        public int SavedIndex
        {
            get;
            set;
        }

        public bool IsMultiList
        {
            get;
            set;
        }

        /// <summary>
        /// Gives 0 to collapse the authorized number list unless the restriction kind is
        /// FromSelectedNumbers, and NaN otherwise. The restriction combo's change action raises the
        /// change for this property.
        /// </summary>
        public double AuthorizedListHeight
        {
            get
            {
                if ((RestrictionKind)_restrictionKind.SelectedItem != RestrictionKind.FromSelectedNumbers)
                {
                    return 0;
                }
                return double.NaN;
            }
        }

        /// <summary>
        /// Also gates Search. Authorized numbers are searched only while this is true.
        /// </summary>
        public bool IsAuthorizedPhoneNumbers
        {
            get
            {
                if ((RestrictionKind)_restrictionKind.SelectedItem == RestrictionKind.FromSelectedNumbers)
                {
                    return true;
                }
                return false;
            }
        }

        public override string Title => Resource.SmsSettings;

        /// <summary>
        /// The label is followed by two spaces and used/capacity. For example, 3 forwards on a
        /// device with 8 forward slots give "…  3/8". The collection's CollectionChanged handler
        /// re-raises this property.
        /// </summary>
        public string SmsForwardHeaderText => $"{Resource.SmsForwarding}  {SmsForwards.Count}/{_context.ObservableDevice.Counts.SmsForwards}";

        public string SmsNotificationsHeaderText => $"{Resource.SmsNotifications}  {SmsNotifications.Count}/{_context.ObservableDevice.Counts.SmsNotifications}";

        public string AuthorizedPhoneNumbersHeaderText => $"{Resource.AcceptSMSCommandsFromNumbersBelow}  {AuthorizedPhoneNumbers.Count}/{_context.ObservableDevice.Counts.AuthorizedSmsPhoneNumbers}";

        /// <summary>
        /// The capacity is the device's total message slot count. Empty placeholder entries in
        /// SmsMessagesCustom count toward the used figure.
        /// </summary>
        public string SmsMessagesCustomHeaderText => $"{Resource.CustomSmsMessages}  {SmsMessagesCustom.Count}/{_context.ObservableDevice.Counts.SmsMessagesTotal}";

        /// <summary>
        /// These are the data context's live event group models, not copies made here.
        /// SynchronizeEvents writes SmsNumber and SmsTextIndex straight into them.
        /// </summary>
        public MonitoringEventGroupsModel AllEventGroups => _context.ObservableDevice.MonitoringEventGroups;

        /// <summary>
        /// Each of these item models is created once by a factory in the constructor. Initialize
        /// fills them from the loaded configuration, and UpdateContext reads them when saving.
        /// </summary>
        private readonly CheckableListItemModel _isCallBeforeSendingSms;
        private readonly CheckableListItemModel _isRemoveUnsentSms;
        private readonly ComboBoxListItemModel _restrictionKind;
        private readonly ComboBoxListItemModel _testsSentToServerPeriodically;
        private readonly ComboBoxListItemModel _eventsSentToServerPeriod;
        private readonly ComboBoxListItemModel _eventsSentToUserPeriod;
        private readonly ComboBoxListItemModel _answersForSMSCommandsPeriod;
        private readonly CheckableListItemModel _isLimits;
        private readonly CheckableListItemModel _isCyclicTestsSendToServer;
        private readonly CheckableListItemModel _isEventsSentToServer;
        private readonly CheckableListItemModel _isEventsSentToUser;
        private readonly CheckableListItemModel _isAnswersForSMSCommands;
        private readonly SliderListItemModel _maxQuantity;
        /// <summary>
        /// Works in minutes. The stored parameter is converted with TenMilisecondsToMinutes on load
        /// and MinutesToTenMiliseconds on save.
        /// </summary>
        private readonly ComboBoxTimeItemModel _counterReset;

        /// <summary>
        /// The combos created by the most recent GetSmsEventsGroups call. That includes auto-number
        /// event combos that were not placed in the tree. The list is cleared at the start of each
        /// rebuild.
        /// </summary>
        private List<ComboBoxListItemModel> _comboBoxesWithActions;

        private readonly IMemoryMapService _memoryMapService;
        private readonly IDataContext _context;
        /// <summary>
        /// Used only in ViewAppeared, to refresh the text and visibility of combos that carry a
        /// MonitoringEvent.
        /// </summary>
        private MonitoringHelper _monitoringHelper;

        /// <summary>
        /// Replaces all four collections with new empty ones on each configuration load. It
        /// subscribes each one so that any add, remove or replace re-raises both the collection
        /// property and its header text. It also empties the event combo tree, which
        /// InitializeSmsCustomMessages then rebuilds.
        /// </summary>
        private void InitializeCollections()
        {
            SmsForwards = new ObservableCollection<SmsForwardModel>();
            SmsForwards.CollectionChanged += (sender, args) =>
            {
                RaisePropertyChanged(() => SmsForwards);
                RaisePropertyChanged(() => SmsForwardHeaderText);
            };

            AuthorizedPhoneNumbers = new ObservableCollection<AuthorizedPhoneNumberModel>();
            AuthorizedPhoneNumbers.CollectionChanged += (sender, args) =>
            {
                RaisePropertyChanged(() => AuthorizedPhoneNumbers);
                RaisePropertyChanged(() => AuthorizedPhoneNumbersHeaderText);
            };

            SmsNotifications = new ObservableCollection<SmsNotificationModel>();
            SmsNotifications.CollectionChanged += (sender, args) =>
            {
                RaisePropertyChanged(() => SmsNotifications);
                RaisePropertyChanged(() => SmsNotificationsHeaderText);
            };

            SmsMessagesCustom = new ObservableCollection<SmsCustomMessageModel>();
            SmsMessagesCustom.CollectionChanged += (sender, args) =>
            {
                RaisePropertyChanged(() => SmsMessagesCustom);
                RaisePropertyChanged(() => SmsMessagesCustomHeaderText);
            };

            // The null-conditional skips the clear when the group has no item list yet.
            SmsEventsGroup.Items?.Clear();
        }

        /// <summary>
        /// Adds one result group titled with this page's title to the search message. Matches are
        /// case-insensitive substring tests on a "header -&gt; item" path, so a query that matches
        /// a list header returns every item of that list.
        /// </summary>
        private void Search(SearchMessage message)
        {
            SearchedElementsGroup searchedElementsGroup = new SearchedElementsGroup()
            {
                Header = Title
            };

            // The four setting groups are matched by SearchAssistant. The four lists are matched
            // by the loops below.
            SearchAssistant.AddGroup(this, _optionsGroup, searchedElementsGroup, message.SearchText);

            SearchAssistant.AddGroup(this, _validityPeriodGroup, searchedElementsGroup, message.SearchText);

            SearchAssistant.AddGroup(this, _limitsGroup, searchedElementsGroup, message.SearchText);

            SearchAssistant.AddGroup(this, _smsEventsGroup, searchedElementsGroup, message.SearchText);

            foreach (SmsForwardModel smsForward in SmsForwards)
            {
                // For example, a forward whose search string is "X" gives the path "<forward
                // header>  n/m -> X". Because the header is part of the path, the query "forward"
                // can match through the header alone.
                string groupItemPath = string.Join(" -> ", SmsForwardHeaderText, smsForward.ToSearchString());
                if (groupItemPath.ToLower().Contains(message.SearchText.ToLower()))
                {
                    searchedElementsGroup.SearchedElements.Add(new SearchedElement()
                    {
                        Item = smsForward,
                        Message = groupItemPath,
                        ViewModel = this
                    });
                }
            }

            foreach (SmsNotificationModel smsNotification in SmsNotifications)
            {
                string groupItemPath = string.Join(" -> ", SmsNotificationsHeaderText, smsNotification.ToSearchString());
                if (groupItemPath.ToLower().Contains(message.SearchText.ToLower()))
                {
                    searchedElementsGroup.SearchedElements.Add(new SearchedElement()
                    {
                        Item = smsNotification,
                        Message = groupItemPath,
                        ViewModel = this
                    });
                }
            }

            foreach (SmsCustomMessageModel smsMessage in SmsMessagesCustom)
            {
                string groupItemPath = string.Join(" -> ", SmsMessagesCustomHeaderText, smsMessage.ToSearchString());
                if (groupItemPath.ToLower().Contains(message.SearchText.ToLower()))
                {
                    searchedElementsGroup.SearchedElements.Add(new SearchedElement()
                    {
                        Item = smsMessage,
                        Message = groupItemPath,
                        ViewModel = this
                    });
                }
            }

            // Authorized numbers are hidden unless the restriction is FromSelectedNumbers, so they
            // are not offered as results otherwise.
            if (IsAuthorizedPhoneNumbers)
            {
                foreach (AuthorizedPhoneNumberModel authorizedPhoneNumber in AuthorizedPhoneNumbers)
                {
                    string groupItemPath = string.Join(" -> ", AuthorizedPhoneNumbersHeaderText, authorizedPhoneNumber.ToSearchString());
                    if (groupItemPath.ToLower().Contains(message.SearchText.ToLower()))
                    {
                        searchedElementsGroup.SearchedElements.Add(new SearchedElement()
                        {
                            Item = authorizedPhoneNumber,
                            Message = groupItemPath,
                            ViewModel = this
                        });
                    }
                }
            }

            // The group is added even when it holds no elements.
            message.SearchElementsGroups.Add(searchedElementsGroup);
        }
        public void ChangeSelectedItem(BaseViewModel viewModel)
        {

        }

        /// <summary>
        /// Opens the add dialog only while a message slot is free. A null result means the dialog
        /// was cancelled.
        /// </summary>
        public async void AddSmsMessageCustomCommand()
        {
            // At capacity the dialog is not opened. A snackbar alert is published through the
            // messenger instead.
            if (SmsMessagesCustom.Count >= _context.ObservableDevice.Counts.SmsMessagesTotal)
            {
                _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.AllSmsMessagesCustomAreOccupied)));
                return;
            }

            AddSmsMessageCustomDialogViewModel viewModel = Mvx.IoCProvider.IoCConstruct<AddSmsMessageCustomDialogViewModel>();
            viewModel.Title = Resource.AddSmsCustomMessage;

            SmsCustomMessageModel message = await _navigationService.Navigate<SmsCustomMessageModel>(viewModel);
            if (message == null)
            {
                return;
            }

            // The new text goes to the end of the list, so existing combo selections keep their
            // indexes when UpdateComboBoxItems appends it.
            SmsMessagesCustom.Add(message);
            AddedItem = true;
            // Selecting the new row also clears the selection in the other three lists, through
            // the setter's cascade.
            SelectedIndexSmsMessage = SmsMessagesCustom.Count - 1;

            // Adds the new text as a choice in every event combo.
            UpdateComboBoxItems();
        }

        /// <summary>
        /// The dialog receives the current model as its navigation parameter. Only the returned
        /// text is copied onto the existing instance, so the list keeps the same object and its
        /// position.
        /// </summary>
        public async void EditSmsMessageCustomCommand(object element)
        {
            SmsCustomMessageModel message = element as SmsCustomMessageModel;

            if (message == null)
            {
                return;
            }

            // The position is looked up before the dialog opens and reused afterwards to address
            // the element.
            var editingItemIndex = SmsMessagesCustom.IndexOf(message);
            AddSmsMessageCustomDialogViewModel viewModel = Mvx.IoCProvider.IoCConstruct<AddSmsMessageCustomDialogViewModel>();
            viewModel.Title = Resource.EditSmsCustomMessage;
            SmsCustomMessageModel newMessage = await _navigationService.Navigate<SmsCustomMessageModel, SmsCustomMessageModel>(viewModel,
                SmsMessagesCustom[editingItemIndex]);
            if (newMessage == null)
            {
                return;
            }

            SmsMessagesCustom[editingItemIndex].Message = newMessage.Message;
            // Every event combo is rebuilt so that it shows the edited text. Its selection is kept
            // by index.
            UpdateComboBoxItems();
        }

        /// <summary>
        /// Removes the given custom messages after one confirmation for the whole batch. Afterwards
        /// it shifts the event combo selections so that they keep pointing at the same surviving
        /// texts.
        /// </summary>
        public async void RemoveSmsMessageCustomCommand(object elements)
        {
            SmsCustomMessageModel[] modelsCollection = ((IEnumerable)elements).Cast<SmsCustomMessageModel>().ToArray();
            var removedIndexes = new List<int>();

            if (modelsCollection.Length > 0)
            {
                RemoveItemsDialogViewModel removeDialogViewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();

                bool isRemove = await _navigationService.Navigate<int, bool>(removeDialogViewModel, modelsCollection.Length);
                if (!isRemove)
                {
                    return;
                }

                // The positions are recorded before any removal, because each removal shifts later
                // positions. They are stored 1-based to match combo indexes, where 0 is None. For
                // example, removing list positions 0 and 2 records [1, 3].
                removedIndexes = modelsCollection.Select(m => SmsMessagesCustom.IndexOf(m) + 1).ToList();
                foreach (SmsCustomMessageModel model in modelsCollection)
                {
                    // Passing false suppresses the per-item dialog, since the batch was already
                    // confirmed.
                    await RemoveSmsMessageCustomCommand(model, false);
                }
            }

            // Also runs when nothing was selected or the dialog was cancelled. In those cases the
            // list is empty and no selection shifts.
            UpdateComboBoxItems(removedIndexes);
        }

        /// <summary>
        /// Removes one message and returns false only when the confirmation dialog is declined.
        /// Unlike the batch overload, it leaves refreshing the event combos to the caller.
        /// </summary>
        public async Task<bool> RemoveSmsMessageCustomCommand(SmsCustomMessageModel smsMessage, bool showRemoveDialog = true)
        {
            if (showRemoveDialog)
            {
                RemoveItemsDialogViewModel removeDialogViewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();

                bool isRemove = await _navigationService.Navigate<int, bool>(removeDialogViewModel, 1);
                if (!isRemove)
                {
                    return false;
                }
            }

            var index = SmsMessagesCustom.IndexOf(smsMessage);
            SmsMessagesCustom.Remove(smsMessage);
            RemovedItem = true;

            // The selection stays on the same position, which now holds the next item. It steps
            // back when the removed item was last. For example, with three items, removing index 2
            // leaves a count of 2, which equals the index, so index 1 is selected.
            if (SmsMessagesCustom.Count > 0)
            {
                if (SmsMessagesCustom.Count == index)
                {
                    index--;
                }
                SelectedIndexSmsMessage = index;
            }
            else
            {
                SelectedIndexSmsMessage = -1;
            }
            return true;
        }

        /// <summary>
        /// Same flow as the custom message add: a capacity check against the device's forward
        /// slots, a dialog, and cancel on null. The new forward is appended and selected.
        /// </summary>
        public async void AddSmsForwardCommand()
        {
            if (SmsForwards.Count >= _context.ObservableDevice.Counts.SmsForwards)
            {
                _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.AllSmsForwardingsAreOccupied)));
                return;
            }

            AddSmsForwardDialogViewModel viewModel = Mvx.IoCProvider.IoCConstruct<AddSmsForwardDialogViewModel>();
            viewModel.Title = Resource.AddSmsForwarding;

            SmsForwardModel modedModel = await _navigationService.Navigate<SmsForwardModel>(viewModel);
            if (modedModel == null)
            {
                return;
            }

            SmsForwards.Add(modedModel);
            AddedItem = true;
            SelectedIndexSmsForward = SmsForwards.Count - 1;
        }

        /// <summary>
        /// Copies the returned Recipient and Sender onto the existing list element instead of
        /// replacing it, so the object at that position stays the same.
        /// </summary>
        public async void EditSmsForwardCommand(object element)
        {
            SmsForwardModel smsForwardModel = element as SmsForwardModel;

            if (smsForwardModel == null)
            {
                return;
            }

            var editingItemIndex = SmsForwards.IndexOf(smsForwardModel);
            AddSmsForwardDialogViewModel viewModel = Mvx.IoCProvider.IoCConstruct<AddSmsForwardDialogViewModel>();
            viewModel.Title = Resource.EditSmsForwarding;
            SmsForwardModel modedModel = await _navigationService.Navigate<SmsForwardModel, SmsForwardModel>(viewModel,
                SmsForwards[editingItemIndex]);
            if (modedModel == null)
            {
                return;
            }

            SmsForwards[editingItemIndex].Recipient = modedModel.Recipient;
            SmsForwards[editingItemIndex].Sender = modedModel.Sender;
        }

        /// <summary>
        /// Confirms the whole batch once, then removes each forward without further dialogs.
        /// Nothing happens when the selection is empty or the dialog is declined.
        /// </summary>
        public async void RemoveSmsForwardAsyncCommand(object elements)
        {
            SmsForwardModel[] modelsCollection = ((IEnumerable)elements).Cast<SmsForwardModel>().ToArray();
            if (modelsCollection.Length > 0)
            {
                RemoveItemsDialogViewModel removeDialogViewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();

                bool isRemove = await _navigationService.Navigate<int, bool>(removeDialogViewModel, modelsCollection.Length);
                if (!isRemove)
                {
                    return;
                }

                foreach (SmsForwardModel model in modelsCollection)
                {
                    await RemoveSmsForwardCommand(model, false);
                }
            }
        }

        /// <summary>
        /// Same removal and reselection rule as the custom message overload, applied to the forward
        /// list.
        /// </summary>
        public async Task<bool> RemoveSmsForwardCommand(SmsForwardModel smsForward, bool showRemoveDialog = true)
        {
            if (showRemoveDialog)
            {
                RemoveItemsDialogViewModel removeDialogViewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();

                bool isRemove = await _navigationService.Navigate<int, bool>(removeDialogViewModel, 1);
                if (!isRemove)
                {
                    return false;
                }
            }

            var index = SmsForwards.IndexOf(smsForward);
            SmsForwards.Remove(smsForward);
            RemovedItem = true;

            if (SmsForwards.Count > 0)
            {
                if (SmsForwards.Count == index)
                {
                    index--;
                }
                SelectedIndexSmsForward = index;
            }
            else
            {
                SelectedIndexSmsForward = -1;
            }
            return true;
        }

        /// <summary>
        /// Capped by the device's authorized number count. The restriction kind is not changed
        /// here, so an added number is written only when FromSelectedNumbers is chosen.
        /// </summary>
        public async void AddAuthorizedPhoneNumberCommand()
        {
            if (AuthorizedPhoneNumbers.Count >= _context.ObservableDevice.Counts.AuthorizedSmsPhoneNumbers)
            {
                _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.AllAuthorizedNumbersAreOccupied)));
                return;
            }

            AddAuthorizedNumberDialogViewModel viewModel = Mvx.IoCProvider.IoCConstruct<AddAuthorizedNumberDialogViewModel>();
            viewModel.Title = Resource.AddAuthorizedPhoneNumber;

            AuthorizedPhoneNumberModel authorizedPhoneNumber = await _navigationService.Navigate<AuthorizedPhoneNumberModel>(viewModel);
            if (authorizedPhoneNumber == null)
            {
                return;
            }

            AuthorizedPhoneNumbers.Add(authorizedPhoneNumber);
            AddedItem = true;
            SelectedIndexAuthorizedNumber = AuthorizedPhoneNumbers.Count - 1;
        }

        /// <summary>
        /// Only the phone number is copied back onto the existing element.
        /// </summary>
        public async void EditAuthorizedPhoneNumberCommand(object element)
        {
            AuthorizedPhoneNumberModel authorizedPhoneNumberModel = element as AuthorizedPhoneNumberModel;

            if (authorizedPhoneNumberModel == null)
            {
                return;
            }

            var editingItemIndex = AuthorizedPhoneNumbers.IndexOf(authorizedPhoneNumberModel);
            AddAuthorizedNumberDialogViewModel viewModel = Mvx.IoCProvider.IoCConstruct<AddAuthorizedNumberDialogViewModel>();
            viewModel.Title = Resource.EditAuthorizedPhoneNumber;
            AuthorizedPhoneNumberModel newModel = await _navigationService.Navigate<AuthorizedPhoneNumberModel, AuthorizedPhoneNumberModel>(viewModel,
                AuthorizedPhoneNumbers[editingItemIndex]);
            if (newModel == null)
            {
                return;
            }

            AuthorizedPhoneNumbers[editingItemIndex].PhoneNumber = newModel.PhoneNumber;
        }

        /// <summary>
        /// Batch removal with a single confirmation, as for forwards.
        /// </summary>
        public async void RemoveAuthorizedPhonesAsyncCommand(object elements)
        {
            AuthorizedPhoneNumberModel[] modelsCollection = ((IEnumerable)elements).Cast<AuthorizedPhoneNumberModel>().ToArray();
            if (modelsCollection.Length > 0)
            {
                RemoveItemsDialogViewModel removeDialogViewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();

                bool isRemove = await _navigationService.Navigate<int, bool>(removeDialogViewModel, modelsCollection.Length);
                if (!isRemove)
                {
                    return;
                }

                foreach (AuthorizedPhoneNumberModel model in modelsCollection)
                {
                    await RemoveAuthorizedPhoneNumberCommand(model, false);
                }
            }
        }

        /// <summary>
        /// Same removal and reselection rule, applied to the authorized number list.
        /// </summary>
        public async Task<bool> RemoveAuthorizedPhoneNumberCommand(AuthorizedPhoneNumberModel phoneNumber, bool showRemoveDialog = true)
        {
            if (showRemoveDialog)
            {
                RemoveItemsDialogViewModel removeDialogViewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();

                bool isRemove = await _navigationService.Navigate<int, bool>(removeDialogViewModel, 1);
                if (!isRemove)
                {
                    return false;
                }
            }

            var index = AuthorizedPhoneNumbers.IndexOf(phoneNumber);
            AuthorizedPhoneNumbers.Remove(phoneNumber);
            RemovedItem = true;

            if (AuthorizedPhoneNumbers.Count > 0)
            {
                if (AuthorizedPhoneNumbers.Count == index)
                {
                    index--;
                }
                SelectedIndexAuthorizedNumber = index;
            }
            else
            {
                SelectedIndexAuthorizedNumber = -1;
            }
            return true;
        }

        /// <summary>
        /// Batch removal with a single confirmation. Removing a notification shifts later list
        /// positions, so the bit each remaining number occupies in SmsNumber changes at the next
        /// SynchronizeEvents.
        /// </summary>
        public async void RemoveSmsNotificationsCommand(object elements)
        {
            SmsNotificationModel[] modelsCollection = ((IEnumerable)elements).Cast<SmsNotificationModel>().ToArray();
            if (modelsCollection.Length > 0)
            {
                RemoveItemsDialogViewModel removeDialogViewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();

                bool isRemove = await _navigationService.Navigate<int, bool>(removeDialogViewModel, modelsCollection.Length);
                if (!isRemove)
                {
                    return;
                }

                foreach (SmsNotificationModel model in modelsCollection)
                {
                    await RemoveSmsNotificationCommand(model, false);
                }
            }
        }

        /// <summary>
        /// Same removal and reselection rule, applied to the notification list.
        /// </summary>
        public async Task<bool> RemoveSmsNotificationCommand(SmsNotificationModel smsNotification, bool showRemoveDialog = true)
        {
            if (showRemoveDialog)
            {
                RemoveItemsDialogViewModel removeDialogViewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();

                bool isRemove = await _navigationService.Navigate<int, bool>(removeDialogViewModel, 1);
                if (!isRemove)
                {
                    return false;
                }
            }

            var index = SmsNotifications.IndexOf(smsNotification);
            SmsNotifications.Remove(smsNotification);
            RemovedItem = true;

            if (SmsNotifications.Count > 0)
            {
                if (SmsNotifications.Count == index)
                {
                    index--;
                }
                SelectedIndexSmsNotification = index;
            }
            else
            {
                SelectedIndexSmsNotification = -1;
            }
            return true;
        }

        /// <summary>
        /// Capped by the device's notification slot count. The new entry takes the last position,
        /// which means the highest bit in the event bitmasks.
        /// </summary>
        public async void AddSmsNotificationCommand()
        {
            if (SmsNotifications.Count >= _context.ObservableDevice.Counts.SmsNotifications)
            {
                _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.AllSmsNotificationsAreOccupied)));
                return;
            }

            AddSmsNotificationDialogViewModel viewModel = Mvx.IoCProvider.IoCConstruct<AddSmsNotificationDialogViewModel>();
            viewModel.Title = Resource.AddSmsNotification;

            SmsNotificationModel modedModel = await _navigationService.Navigate<SmsNotificationModel>(viewModel);
            if (modedModel == null)
            {
                return;
            }

            SmsNotifications.Add(modedModel);
            AddedItem = true;
            SelectedIndexSmsNotification = SmsNotifications.Count - 1;
        }

        /// <summary>
        /// Unlike the other edit commands, the dialog is primed through InitWith instead of a
        /// navigation parameter. The event selection and the phone number are both copied back onto
        /// the existing element.
        /// </summary>
        public async void EditSmsNotificationCommand(object element)
        {
            SmsNotificationModel smsNotificationModel = element as SmsNotificationModel;

            if (smsNotificationModel == null)
            {
                return;
            }

            var editingItemIndex = SmsNotifications.IndexOf(smsNotificationModel);
            AddSmsNotificationDialogViewModel viewModel = Mvx.IoCProvider.IoCConstruct<AddSmsNotificationDialogViewModel>();
            viewModel.Title = Resource.EditSmsNotification;
            viewModel.InitWith(SmsNotifications[editingItemIndex]);
            SmsNotificationModel modedModel = await _navigationService.Navigate<SmsNotificationModel>(viewModel);
            if (modedModel == null)
            {
                return;
            }

            SmsNotifications[editingItemIndex].EventsState = modedModel.EventsState;
            SmsNotifications[editingItemIndex].PhoneNumber = modedModel.PhoneNumber;
        }

        /// <summary>
        /// Puts the fixed setting items into their groups once, at construction. Later
        /// configuration loads change only the item values, not this layout.
        /// </summary>
        private void InitializeGroups()
        {
            OptionsGroup.Items = new List<ListItemModel>()
            {
                _isCallBeforeSendingSms,
                _isRemoveUnsentSms,
                _restrictionKind
            };

            ValidityPeriodGroup.Items = new List<ListItemModel>()
            {
                _testsSentToServerPeriodically,
                _eventsSentToServerPeriod,
                _eventsSentToUserPeriod,
                _answersForSMSCommandsPeriod
            };

            // The limit values and the four per-type checkboxes are children of the limits
            // checkbox. AddActions toggles their visibility with it.
            _isLimits.Items = new List<ListItemModel>()
            {
                _maxQuantity,
                _counterReset,

                _isCyclicTestsSendToServer,
                _isEventsSentToServer,
                _isEventsSentToUser,
                _isAnswersForSMSCommands
            };

            LimitsGroup.Items = new List<ListItemModel>()
            {
                _isLimits
            };
        }

        /// <summary>
        /// Assigns, rather than adds, the change callbacks. Initialize calls this on every
        /// configuration load, and assignment replaces the previous callbacks instead of stacking
        /// them.
        /// </summary>
        private void AddActions()
        {
            _isLimits.ChangeStateAction = () =>
            {
                _isCyclicTestsSendToServer.IsVisible = _isLimits.Checked;
                _isEventsSentToServer.IsVisible = _isLimits.Checked;
                _isEventsSentToUser.IsVisible = _isLimits.Checked;
                _isAnswersForSMSCommands.IsVisible = _isLimits.Checked;

                _maxQuantity.IsVisible = _isLimits.Checked;
                _counterReset.IsVisible = _isLimits.Checked;
            };

            // The restriction combo affects only derived properties here. It raises them so that
            // the authorized list shows or collapses.
            _restrictionKind.ChangeStateAction = () =>
            {
                RaisePropertyChanged(() => AuthorizedListHeight);
                RaisePropertyChanged(() => IsAuthorizedPhoneNumbers);
            };
        }

        /// <summary>
        /// Loads every SMS setting from the current configuration in response to a
        /// NewConfigurationMessage. Scalar items come first, then the collections are recreated,
        /// then each list is filled.
        /// </summary>
        private void Initialize(NewConfigurationMessage message)
        {
            Application.Core.Domain.MemoryMap.Config config = _context.CurrentContext.Config;

            IsIntallerMode = _context.CurrentContext.AuthorizationType == AuthorizationType.Installer;

            // A stored maximum of 0 is shown as the parameter's default. For example, a stored 0
            // shows Default, while a stored 12 shows 12.
            var smsMaxQuantity = _memoryMapService.GetParam<TalrolorSmsLimitsMaxQuantity>(config).Value;
            _maxQuantity.Value = smsMaxQuantity == 0 ? TalrolorSmsLimitsMaxQuantity.Default : smsMaxQuantity;

            // A positive reset time turns limits on. A stored 0 leaves limits off but still shows
            // the default reset time in the combo, so enabling limits starts from that value.
            double counterReset = _memoryMapService.GetParam<TalrolorSmsLimitsCounterReset>(config).Value.TenMilisecondsToMinutes();
            _isLimits.Checked = counterReset > 0;
            if (counterReset == 0)
            {
                counterReset = TalrolorSmsLimitsCounterReset.Default.TenMilisecondsToMinutes();
            }
            _counterReset.LoadValueFrom(counterReset);

            // Runs after the limits checkbox and reset time are set, so the visibility callback is
            // attached only after those first assignments.
            AddActions();

            // The same global options parameter carries the four limit checkboxes and the
            // flush-on-disarm flag. UpdateContext rewrites all of them from the checkboxes.
            var basicSettings = _memoryMapService.GetParam<TalrolorGlobalOptions>(config);

            _isCyclicTestsSendToServer.Checked = basicSettings.IsCyclicTestsSendToServer;
            _isEventsSentToServer.Checked = basicSettings.IsEventsSentToServer;
            _isEventsSentToUser.Checked = basicSettings.IsEventsSentToUser;
            _isAnswersForSMSCommands.Checked = basicSettings.IsCommandAnswers;

            _isRemoveUnsentSms.Checked = basicSettings.FlushSmsFifoOnDisarm;

            var usersSmsSmartPhone = _memoryMapService.GetParam<TalrolorUsersSmsSmartPhone>(config);
            _isCallBeforeSendingSms.Checked = usersSmsSmartPhone.ClipEnabled;

            var cycleTestSentToServerPeriod = _memoryMapService.GetParam<TalrolorSmsPeriodCyclicTestsSendToServer>(config).Value.ToUint();
            // The stored number is matched against the SmsPeriodType values in the combo. When no
            // value matches, FirstOrDefault leaves the selection null.
            _testsSentToServerPeriodically.SelectedItem = _testsSentToServerPeriodically.ComboBoxItems.FirstOrDefault(e => (uint)(SmsPeriodType)e == cycleTestSentToServerPeriod);

            var eventsSentToServerPeriod = _memoryMapService.GetParam<TalrolorSmsPeriodEventsSentToServer>(config).Value.ToUint();
            _eventsSentToServerPeriod.SelectedItem = _eventsSentToServerPeriod.ComboBoxItems.FirstOrDefault(e => (uint)(SmsPeriodType)e == eventsSentToServerPeriod);

            var eventsSentToUserPeriod = _memoryMapService.GetParam<TalrolorSmsPeriodEventsSentToUser>(config).Value.ToUint();
            _eventsSentToUserPeriod.SelectedItem = _eventsSentToUserPeriod.ComboBoxItems.FirstOrDefault(e => (uint)(SmsPeriodType)e == eventsSentToUserPeriod);

            var commandAnswersPeriod = _memoryMapService.GetParam<TalrolorSmsPeriodCommandAnswers>(config).Value.ToUint();
            _answersForSMSCommandsPeriod.SelectedItem = _answersForSMSCommandsPeriod.ComboBoxItems.FirstOrDefault(e => (uint)(SmsPeriodType)e == commandAnswersPeriod);

            // The collections must exist before the four loaders fill them.
            // InitializeSmsCustomMessages also rebuilds the event combo tree, which the combos
            // need before they can be given their message choices.
            InitializeCollections();
            InitializeSmsForward(message);
            InitializePhoneNumbers(message);
            InitializeSmsCustomMessages(message);
            InitializeSmsNotifications(message);
        }

        /// <summary>
        /// Copies forward slots into the list, skipping slots whose recipient is empty. A forward
        /// with a recipient is kept even if its sender is empty.
        /// </summary>
        private void InitializeSmsForward(NewConfigurationMessage message)
        {
            Application.Core.Domain.MemoryMap.Config config = _context.CurrentContext.Config;

            SmsForwards.Clear();

            // The slot count here comes from the current context. The capacity check and the
            // header text use the observable device's counts instead.
            for (int index = 0; index < _context.CurrentContext.Counts.SmsForwards; index++)
            {
                string sender = _memoryMapService.GetParam<TalrolorSmsForwardSender>(config, index).Value;
                string recipient = _memoryMapService.GetParam<TalrolorSmsForwardRecipient>(config, index).Value;
                if (recipient != string.Empty)
                {
                    SmsForwards.Add(new SmsForwardModel()
                    {
                        Recipient = recipient,
                        Sender = sender
                    });
                }
            }
        }

        /// <summary>
        /// Recovers both the restriction kind and the number list from the authorized number slots.
        /// Slots holding "B" or nothing are skipped. A slot holding "A" means Installer. Any other
        /// value means FromSelectedNumbers and is added as a number.
        /// </summary>
        private void InitializePhoneNumbers(NewConfigurationMessage message)
        {
            Application.Core.Domain.MemoryMap.Config config = _context.CurrentContext.Config;

            AuthorizedPhoneNumbers.Clear();
            // FromAnyone is the result when every slot is skipped. Single throws if the combo has
            // no such entry.
            _restrictionKind.SelectedItem = _restrictionKind.ComboBoxItems.Single(e => (RestrictionKind)e == RestrictionKind.FromAnyone);

            for (int index = 0; index < _context.ObservableDevice.Counts.AuthorizedSmsPhoneNumbers; index++)
            {
                string phoneNumber = _memoryMapService.GetParam<TalrolorAuthorizedSmsPhoneNumbers>(config, index).Value;
                if (phoneNumber != "B" && phoneNumber != string.Empty)
                {
                    // The first "A" ends the scan. Later slots are not read, and numbers added
                    // from earlier slots stay in the list.
                    if (phoneNumber == "A")
                    {
                        _restrictionKind.SelectedItem = _restrictionKind.ComboBoxItems.Single(e => (RestrictionKind)e == RestrictionKind.Installer);
                        return;
                    }

                    _restrictionKind.SelectedItem = _restrictionKind.ComboBoxItems.Single(e => (RestrictionKind)e == RestrictionKind.FromSelectedNumbers);
                    AuthorizedPhoneNumbers.Add(new AuthorizedPhoneNumberModel()
                    {
                        PhoneNumber = phoneNumber
                    });
                }
            }
        }

        /// <summary>
        /// Rebuilds each notification's per-event selection from the events' SmsNumber bitmasks.
        /// Slots with an empty phone number are skipped.
        /// </summary>
        private void InitializeSmsNotifications(NewConfigurationMessage message)
        {
            Application.Core.Domain.MemoryMap.Config config = _context.CurrentContext.Config;

            SmsNotifications.Clear();

            for (int index = 0; index < _context.ObservableDevice.Counts.SmsNotifications; index++)
            {
                string phoneNumber = _memoryMapService.GetParam<TalrolorSmsPhoneNumber>(config, index).Value;
                if (string.IsNullOrEmpty(phoneNumber))
                {
                    continue;
                }

                var eventsState = new DeviceEventsSelectionList();
                foreach (MonitoringEventGroupModel monitoringEventGroup in AllEventGroups)
                {
                    foreach (TalrolorMonitoringEventModel monitoringEvent in GetMonitoringEvents(monitoringEventGroup))
                    {
                        if (monitoringEvent.IsSmsNotificationEvent)
                        {
                            // The bit is chosen by the slot index. For example, an SmsNumber of 5
                            // (binary 101) marks the event as selected for slots 0 and 2, but not
                            // for slot 1.
                            bool isSelected = (monitoringEvent.SmsNumber & (1 << index)) > 0;
                            eventsState[monitoringEvent.DeviceEvent.Id] = isSelected;
                        }
                    }
                }

                SmsNotifications.Add(new SmsNotificationModel()
                {
                    PhoneNumber = phoneNumber,
                    EventsState = eventsState
                });
            }
        }

        /// <summary>
        /// Rebuilds the event combo tree, loads the custom texts, and then sets each combo from the
        /// SmsTextIndex stored on its first event.
        /// </summary>
        private void InitializeSmsCustomMessages(NewConfigurationMessage message)
        {
            // Rebuilding here clears and refills the combo list that GetSmsEventsGroups tracks.
            SmsEventsGroup.Items = GetSmsEventsGroups().Cast<ListItemModel>().ToList();

            int lastIndex = -1;
            for (int index = 0; index < _context.ObservableDevice.Counts.SmsMessagesTotal; index++)
            {
                TalrolorSmsMessage smsMessage = _memoryMapService.GetParam<TalrolorSmsMessage>(_context.CurrentContext.Config, index);
                if (!string.IsNullOrEmpty(smsMessage.Value))
                {
                    // Fills gaps with empty texts so that list position equals slot index up to
                    // the last used slot. For example, slots ["x", "", "y", ""] give ["x", "",
                    // "y"]. Trailing empty slots are dropped.
                    for (lastIndex++; lastIndex < index; lastIndex++)
                    {
                        SmsMessagesCustom.Add(new SmsCustomMessageModel() { Message = string.Empty });
                    }
                    SmsMessagesCustom.Add(new SmsCustomMessageModel() { Message = smsMessage.Value });
                }
            }

            // Fills every combo with None plus the texts just loaded, so the stored indexes below
            // can address them.
            UpdateComboBoxItems();

            // Maps each SMS event to its event model. Dictionary.Add throws if the same device
            // event appears twice across the groups.
            var eventsDictionary = new Dictionary<MonitoringEventBase, TalrolorMonitoringEventModel>();
            foreach (MonitoringEventGroupModel monitoringEventGroup in AllEventGroups)
            {
                foreach (TalrolorMonitoringEventModel monitoringEvent in GetMonitoringEvents(monitoringEventGroup))
                {
                    eventsDictionary.Add(monitoringEvent.DeviceEvent, monitoringEvent);
                }
            }

            foreach (GroupExpanderListItemModel expanderListItemModel in SmsEventsGroup.Items.OfType<GroupExpanderListItemModel>())
            {
                foreach (ComboBoxListItemModel comboBoxListItemModel in GetComboBoxes(expanderListItemModel))
                {
                    var monitoringEvents = comboBoxListItemModel.ExtraData as IEnumerable<MonitoringEventBase>;
                    MonitoringEventBase monitoringEvent = monitoringEvents.FirstOrDefault();
                    // Only the combo's first event is consulted. The indexer throws if that event
                    // is missing from the map.
                    byte smsTextIndex = eventsDictionary[monitoringEvent].SmsTextIndex;
                    // Index 0 is None and index k is custom message k − 1. An index past the end
                    // falls back to None. For example, with two texts the combo has three entries,
                    // and a stored 5 selects None.
                    comboBoxListItemModel.SelectedItem = smsTextIndex >= comboBoxListItemModel.ComboBoxItems.Count
                        ? comboBoxListItemModel.ComboBoxItems.First()
                        : comboBoxListItemModel.ComboBoxItems[smsTextIndex];
                }
            }
        }

        /// <summary>
        /// Builds the fixed item models and groups, then subscribes to search and configuration
        /// messages. The subscription tokens go into the base class's token list.
        /// </summary>
        public SmsSettingsViewModel(IMemoryMapService memoryMapService, IDataContext context, MonitoringHelper monitoringHelper)
        {
            _memoryMapService = memoryMapService;
            _context = context;
            _monitoringHelper = monitoringHelper;
            _comboBoxesWithActions = new List<ComboBoxListItemModel>();

            _isCallBeforeSendingSms = CheckableListItemFactory.IsCallBeforeSendingSms();
            _isRemoveUnsentSms = CheckableListItemFactory.IsRemoveUnsentSms();
            _restrictionKind = ComboBoxListItemFactory.SmsRestrictionKind(ComboBoxListItemFactory.SmsRestrictionKindTypes.All);

            _testsSentToServerPeriodically = ComboBoxListItemFactory.TestsSentToServerPeriodically();
            _eventsSentToServerPeriod = ComboBoxListItemFactory.EventsSentToServerPeriod();
            _eventsSentToUserPeriod = ComboBoxListItemFactory.EventsSentToUserPeriod();
            _answersForSMSCommandsPeriod = ComboBoxListItemFactory.AnswersForSMSCommandsPeriod();

            _isLimits = CheckableListItemFactory.IsLimits();
            _isCyclicTestsSendToServer = CheckableListItemFactory.IsCyclicTestsSentToServer();
            _isEventsSentToServer = CheckableListItemFactory.IsEventsSentToServer();
            _isEventsSentToUser = CheckableListItemFactory.IsEventsSentToUser();
            _isAnswersForSMSCommands = CheckableListItemFactory.IsAnswersForSMSCommands();

            _maxQuantity = SliderListItemFactory.SmsMaxQuantity();
            _counterReset = ComboBoxTimeItemFactory.SmsCounterReset();

            OptionsGroup = GroupListItemFactory.Options();
            ValidityPeriodGroup = GroupListItemFactory.ValidityPeriod();
            LimitsGroup = GroupListItemFactory.Limits();
            SmsEventsGroup = GroupListItemFactory.SmsEvents();

            InitializeGroups();

            // Configuration loading is driven entirely by NewConfigurationMessage. This
            // constructor reads nothing from the configuration.
            _subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search));
            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize));

            _logger.Info(string.Format("{0} initialized", (object)this));
        }

        public int SynchronizeOrder => 1;

        /// <summary>
        /// Writes the current UI choices into the shared event models. First it resets every
        /// event's SMS fields. Then, for each SMS event, it sets SmsTextIndex from its combo and
        /// ORs in one SmsNumber bit per notification that selects it.
        /// </summary>
        public void SynchronizeEvents()
        {
            // Refreshes the combos first, so that their SelectedIndex matches the current message
            // list before it is read.
            UpdateComboBoxItems();

            var eventsModels = new List<TalrolorMonitoringEventModel>();
            foreach (MonitoringEventGroupModel model in AllEventGroups)
            {
                // Reset before collecting, so that events with no combo or no selection end with
                // an SmsNumber of 0 and an SmsTextIndex of 0.
                ClearMonitoringEventGroup(model);
                eventsModels.AddRange(GetMonitoringEvents(model));
            }

            var eventsDictionary = GetEventsDictionary();

            foreach (TalrolorMonitoringEventModel monitoringEventModel in eventsModels)
            {
                if (monitoringEventModel.IsSmsNotificationEvent)
                {
                    byte eventIndex = 0;
                    MonitoringEventBase eventBase = monitoringEventModel.DeviceEvent;
                    if (eventsDictionary.ContainsKey(eventBase))
                    {
                        List<ComboBoxListItemModel> edls = eventsDictionary[eventBase];
                        // When several combos cover one event, the first one in tree order wins.
                        // An event with no combo keeps index 0, which is None.
                        eventIndex = (byte)(edls == null ? 0 : edls[0].SelectedIndex);
                    }
                    monitoringEventModel.SmsTextIndex = eventIndex;

                    // Bit j stands for list position j, which is also the slot
                    // PrepareSmsNotifications writes that number to. For example, if positions 0
                    // and 2 select the event, SmsNumber becomes 1 | 4 = 5. The cast to ushort
                    // keeps only the low 16 bits.
                    for (int j = 0; j < SmsNotifications.Count; j++)
                    {
                        if (SmsNotifications[j].EventsState.Selected(eventBase))
                        {
                            monitoringEventModel.SmsNumber = (ushort)(monitoringEventModel.SmsNumber | (1 << j));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inverts the combo tree into a map from device event to every combo that lists the event
        /// in its ExtraData. An event appears under several combos when a grouped combo and another
        /// combo both include it.
        /// </summary>
        private Dictionary<MonitoringEventBase, List<ComboBoxListItemModel>> GetEventsDictionary()
        {
            var eventsDictionary = new Dictionary<MonitoringEventBase, List<ComboBoxListItemModel>>();
            foreach (GroupExpanderListItemModel expanderListItemModel in SmsEventsGroup.Items.OfType<GroupExpanderListItemModel>())
            {
                foreach (ComboBoxListItemModel comboBoxListItemModel in GetComboBoxes(expanderListItemModel))
                {
                    if (comboBoxListItemModel.ExtraData is IEnumerable<MonitoringEventBase> monitoringEvents)
                    {
                        foreach (MonitoringEventBase monitoringEvent in monitoringEvents)
                        {
                            if (!eventsDictionary.ContainsKey(monitoringEvent))
                            {
                                eventsDictionary[monitoringEvent] = new List<ComboBoxListItemModel>() { comboBoxListItemModel };
                            }
                            else
                            {
                                eventsDictionary[monitoringEvent].Add(comboBoxListItemModel);
                            }
                        }
                    }
                }
            }
            return eventsDictionary;
        }

        /// <summary>
        /// Walks the group and its subgroups recursively. Only models of the Talrolor event type
        /// have their SMS fields reset; other event models are left untouched.
        /// </summary>
        private void ClearMonitoringEventGroup(MonitoringEventGroupModel monitoringEventGroup)
        {
            foreach (MonitoringEventModelBase monitoringEvent in monitoringEventGroup.MonitoringEvents)
            {
                if (monitoringEvent is TalrolorMonitoringEventModel talrolorMonitoringEvent)
                {
                    talrolorMonitoringEvent.SmsNumber = 0;
                    talrolorMonitoringEvent.SmsTextIndex = 0;
                    talrolorMonitoringEvent.IsUserSms = false;
                }
            }
            foreach (MonitoringEventGroupModel subGroup in monitoringEventGroup.SubGroups)
            {
                ClearMonitoringEventGroup(subGroup);
            }
        }

        /// <summary>
        /// Writes forwards into slots 0..n−1 in list order, then blanks the remaining slots up to
        /// the device's forward count. For example, with 2 forwards and 5 slots, slots 2–4 are
        /// cleared. Slots deleted in the UI therefore do not keep stale values.
        /// </summary>
        private void PrepareSmsForward(IDevice device)
        {
            Application.Core.Domain.MemoryMap.Config config = device.Config;

            int index = 0;
            for (; index < SmsForwards.Count; ++index)
            {
                SmsForwardModel smsForwarding = SmsForwards.ElementAt(index);
                _memoryMapService.SetParam<TalrolorSmsForwardSender>(config, smsForwarding.Sender, index);
                _memoryMapService.SetParam<TalrolorSmsForwardRecipient>(config, smsForwarding.Recipient, index);
            }

            // The loop continues from where the list ended, so the blanking covers only unused
            // slots.
            for (; index < device.Counts.SmsForwards; ++index)
            {
                _memoryMapService.SetParam<TalrolorSmsForwardSender>(config, string.Empty, index);
                _memoryMapService.SetParam<TalrolorSmsForwardRecipient>(config, string.Empty, index);
            }
        }

        /// <summary>
        /// Packs notification numbers into slots in list order, the same order SynchronizeEvents
        /// uses for SmsNumber bits. The remaining slots up to the observable device's count are
        /// then blanked.
        /// </summary>
        private void PrepareSmsNotifications(IDevice device)
        {
            Application.Core.Domain.MemoryMap.Config config = device.Config;

            int index = 0;

            foreach (SmsNotificationModel smsNotification in SmsNotifications)
            {
                _memoryMapService.SetParam<TalrolorSmsPhoneNumber>(config, smsNotification.PhoneNumber, index);
                ++index;
            }

            for (; index < _context.ObservableDevice.Counts.SmsNotifications; ++index)
            {
                _memoryMapService.SetParam<TalrolorSmsPhoneNumber>(config, string.Empty, index);
            }
        }

        /// <summary>
        /// Encodes the restriction kind in the authorized number slots, using the same markers
        /// InitializePhoneNumbers reads back. If the selection is not a RestrictionKind, no slot is
        /// written.
        /// </summary>
        private void PreparePhoneNumbers(IDevice device)
        {
            Application.Core.Domain.MemoryMap.Config config = device.Config;

            if (_restrictionKind.SelectedItem is RestrictionKind restrictionKindValue)
            {
                switch (restrictionKindValue)
                {
                    // FromAnyone leaves every slot empty, and the loader treats empty slots as
                    // skipped.
                    case RestrictionKind.FromAnyone:
                        for (int i = 0; i < _context.CurrentContext.Counts.AuthorizedSmsPhoneNumbers; i++)
                        {
                            _memoryMapService.SetParam<TalrolorAuthorizedSmsPhoneNumbers>(config, string.Empty, i);
                        }
                        break;
                    // Installer writes "A" into slot 0 and "B" into all other slots. On load, "A"
                    // selects Installer and "B" is skipped.
                    case RestrictionKind.Installer:
                        _memoryMapService.SetParam<TalrolorAuthorizedSmsPhoneNumbers>(config, "A", 0);
                        for (int i = 1; i < _context.CurrentContext.Counts.AuthorizedSmsPhoneNumbers; i++)
                        {
                            _memoryMapService.SetParam<TalrolorAuthorizedSmsPhoneNumbers>(config, "B", i);
                        }
                        break;
                    // The chosen numbers go into the first slots. Every remaining slot is padded
                    // with "B" rather than left empty.
                    case RestrictionKind.FromSelectedNumbers:
                        int index = 0;
                        for (; index < AuthorizedPhoneNumbers.Count; index++)
                        {
                            AuthorizedPhoneNumberModel authorized = AuthorizedPhoneNumbers.ElementAt(index);
                            _memoryMapService.SetParam<TalrolorAuthorizedSmsPhoneNumbers>(config, authorized.PhoneNumber, index);
                        }
                        for (; index < _context.CurrentContext.Counts.AuthorizedSmsPhoneNumbers; index++)
                        {
                            _memoryMapService.SetParam<TalrolorAuthorizedSmsPhoneNumbers>(config, "B", index);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Writes custom messages by list position, including empty placeholders, so every message
        /// keeps the slot its event combo index refers to. The slots after the list are blanked.
        /// </summary>
        private void PrepareSmsMessagesCustom(IDevice device)
        {
            Application.Core.Domain.MemoryMap.Config config = device.Config;

            int index = 0;
            foreach (SmsCustomMessageModel smsNotification in SmsMessagesCustom)
            {
                _memoryMapService.SetParam<TalrolorSmsMessage>(config, smsNotification.Message, index);
                ++index;
            }
            for (; index < _context.ObservableDevice.Counts.SmsMessagesTotal; ++index)
            {
                _memoryMapService.SetParam<TalrolorSmsMessage>(config, string.Empty, index);
            }
        }

        /// <summary>
        /// Writes all SMS settings from the UI into the given device's config. Unlike the loaders,
        /// which read the current context, it targets the passed device.
        /// </summary>
        public void UpdateContext(IDevice device, bool validates = true)
        {
            Application.Core.Domain.MemoryMap.Config config = device.Config;

            // Read-modify-write. The parameter is fetched, its SMS fields are changed, and it is
            // stored again, so any other fields it carries keep their values. The same pattern is
            // used for the smartphone parameter below.
            var basicSettings = _memoryMapService.GetParam<TalrolorGlobalOptions>(config);

            basicSettings.IsCyclicTestsSendToServer = _isCyclicTestsSendToServer.Checked;
            basicSettings.IsEventsSentToServer = _isEventsSentToServer.Checked;
            basicSettings.IsEventsSentToUser = _isEventsSentToUser.Checked;
            basicSettings.IsCommandAnswers = _isAnswersForSMSCommands.Checked;
            basicSettings.FlushSmsFifoOnDisarm = _isRemoveUnsentSms.Checked;

            _memoryMapService.SetParam(config, basicSettings);

            var usersSmsSmartPhone = _memoryMapService.GetParam<TalrolorUsersSmsSmartPhone>(config);

            usersSmsSmartPhone.ClipEnabled = _isCallBeforeSendingSms.Checked;

            _memoryMapService.SetParam(config, usersSmsSmartPhone);

            // Each period is stored as the decimal text of its enum value, which is the number the
            // loader matches with ToUint.
            _memoryMapService.SetParam<TalrolorSmsPeriodCyclicTestsSendToServer>(config, ((int)_testsSentToServerPeriodically.SelectedItem).ToString());
            _memoryMapService.SetParam<TalrolorSmsPeriodEventsSentToServer>(config, ((int)_eventsSentToServerPeriod.SelectedItem).ToString());
            _memoryMapService.SetParam<TalrolorSmsPeriodEventsSentToUser>(config, ((int)_eventsSentToUserPeriod.SelectedItem).ToString());
            _memoryMapService.SetParam<TalrolorSmsPeriodCommandAnswers>(config, ((int)_answersForSMSCommandsPeriod.SelectedItem).ToString());

            // The slider value is truncated to an unsigned integer. Its minimum is whatever the
            // slider factory allows.
            _memoryMapService.SetParam<TalrolorSmsLimitsMaxQuantity>(config, (uint)_maxQuantity.Value);

            // A reset time of 0 tells the loader that limits are off.
            double counterResetMinutes = _isLimits.Checked ? _counterReset.SelectedValueInCustomValueType.Value : 0;
            _memoryMapService.SetParam<TalrolorSmsLimitsCounterReset>(config, (uint)counterResetMinutes.MinutesToTenMiliseconds());

            // The lists are written last. None of them depends on the scalar parameters above, and
            // each one overwrites its own full slot range.
            PrepareSmsForward(device);
            PreparePhoneNumbers(device);
            PrepareSmsMessagesCustom(device);
            PrepareSmsNotifications(device);

            _logger.Info(string.Format("{0} updated context", (object)this));
        }

        private IList<TalrolorMonitoringEventModel> GetMonitoringEvents(MonitoringEventGroupModel monitoringEventGroup)
        {
            // Only SMS notification events are kept, recursively through subgroups. The Cast
            // throws if one of them is not a TalrolorMonitoringEventModel.
            var monitoringEvents = new List<TalrolorMonitoringEventModel>(monitoringEventGroup.MonitoringEvents.Where(x => x.IsSmsNotificationEvent).Cast<TalrolorMonitoringEventModel>());

            foreach (MonitoringEventGroupModel subGroup in monitoringEventGroup.SubGroups)
            {
                monitoringEvents.AddRange(GetMonitoringEvents(subGroup));
            }
            return monitoringEvents;
        }

        /// <summary>
        /// Builds one expander per top-level event group and drops groups that end up with no
        /// items. Then, for each combo created during the rebuild, it calls UpdateParentExtraInfo
        /// once so that the parents reflect the initial selections.
        /// </summary>
        private ICollection<GroupExpanderListItemModel> GetSmsEventsGroups()
        {
            // The list is filled as a side effect of AddSubGroupsAndEvents during this call.
            _comboBoxesWithActions.Clear();

            var groups = new List<GroupExpanderListItemModel>();

            foreach (MonitoringEventGroupModel monitoringEventGroup in AllEventGroups)
            {
                var mainGroup = new GroupExpanderListItemModel()
                {
                    Id = (int)monitoringEventGroup.Id,
                    Text = monitoringEventGroup.Name,
                    Info = monitoringEventGroup.Description
                };

                AddSubGroupsAndEvents(mainGroup, monitoringEventGroup);

                if (mainGroup.Items.Count > 0)
                {
                    groups.Add(mainGroup);
                }
            }

            foreach (ComboBoxListItemModel item in _comboBoxesWithActions)
            {
                UpdateParentExtraInfo(item);
            }

            return groups;
        }

        /// <summary>
        /// Rebuilds every event combo's choices as its first entry (None) followed by the current
        /// custom texts. Each combo keeps its selection by position. Positions shift down by the
        /// number of removed entries at or before the selection, and fall back to None when out of
        /// range.
        /// </summary>
        private void UpdateComboBoxItems(IEnumerable<int> removedIndexes = null)
        {
            int index = 0;
            foreach (GroupExpanderListItemModel expanderListItemModel in SmsEventsGroup.Items.OfType<GroupExpanderListItemModel>())
            {
                foreach (ComboBoxListItemModel comboBoxListItemModel in GetComboBoxes(expanderListItemModel))
                {
                    // The position is found by value in the old choices. A selection that is not
                    // found gives -1, which falls back to 0. Duplicate texts resolve to the first
                    // match.
                    int savedIndex = comboBoxListItemModel.ComboBoxItems.IndexOf(comboBoxListItemModel.SelectedItemObservable);

                    // For example, a selection of 3 with removed entries [1, 2] becomes 3 − 2 = 1.
                    // A removed selection moves to the entry before it: a selection of 2 with [2]
                    // removed becomes 1.
                    int removed = removedIndexes == null ? 0 : removedIndexes.Count(i => i <= savedIndex);
                    // Take(1) keeps the existing first entry, the None item added when the combo
                    // was created. Only the custom texts are replaced.
                    comboBoxListItemModel.ComboBoxItems = comboBoxListItemModel.ComboBoxItems
                        .Take(1).Concat(SmsMessagesCustom.Select(m => m.Message)).ToList();

                    // A selection past the new end, for example 4 when only three entries remain,
                    // drops to index 0.
                    int selectedIndex = savedIndex - removed >= 0 && savedIndex - removed < comboBoxListItemModel.ComboBoxItems.Count ? savedIndex - removed : 0;

                    // Both the index and the item are set, so bindings to either one see the same
                    // selection.
                    comboBoxListItemModel.SelectedIndex = selectedIndex;
                    comboBoxListItemModel.SelectedItem = comboBoxListItemModel.ComboBoxItems[selectedIndex];

                    index++;
                }
            }
        }

        /// <summary>
        /// Each time the view appears, it refreshes the label and visibility of the combos tied to
        /// a single event. Only the path without auto-numbering sets MonitoringEvent, so
        /// auto-numbered combos are skipped.
        /// </summary>
        public override void ViewAppeared()
        {
            base.ViewAppeared();

            foreach (GroupExpanderListItemModel expanderListItemModel in SmsEventsGroup.Items.OfType<GroupExpanderListItemModel>())
            {
                foreach (ComboBoxListItemModel comboBoxListItemModel in GetComboBoxes(expanderListItemModel))
                {
                    if (comboBoxListItemModel is ComboBoxMonitoringItemModel comboBoxMonitoringItemModel)
                    {
                        if (comboBoxMonitoringItemModel.MonitoringEvent != null)
                        {
                            string controlName = _monitoringHelper.GetMonitoringEventControlName(comboBoxMonitoringItemModel.MonitoringEvent, false, out bool isVisibleExpanded);
                            comboBoxMonitoringItemModel.Text = controlName;
                            comboBoxMonitoringItemModel.IsVisibleExpanded = isVisibleExpanded;
                            comboBoxMonitoringItemModel.IsVisible = isVisibleExpanded;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects the combo boxes under an expander depth-first, in item order. SynchronizeEvents
        /// relies on this order to decide which combo wins for a shared event.
        /// </summary>
        private List<ComboBoxListItemModel> GetComboBoxes(GroupExpanderListItemModel group)
        {
            List<ComboBoxListItemModel> result = new List<ComboBoxListItemModel>();
            GetComboBoxes(group, ref result);
            return result;
        }

        /// <summary>
        /// Recurses into nested expanders. Items that are neither expanders nor combos are ignored.
        /// </summary>
        private void GetComboBoxes(GroupExpanderListItemModel group, ref List<ComboBoxListItemModel> result)
        {
            foreach (ListItemModel item in group.Items)
            {
                if (item is GroupExpanderListItemModel expanderListItemModel)
                {
                    GetComboBoxes(expanderListItemModel, ref result);
                }
                else if (item is ComboBoxListItemModel comboBoxListItemModel)
                {
                    result.Add(comboBoxListItemModel);
                }
            }
        }

        /// <summary>
        /// Fills the given group in one of two layouts, depending on whether the device supports
        /// SMS message auto-numbering. Every combo it creates is registered in the tracked combo
        /// list and starts with None as its only choice.
        /// </summary>
        private void AddSubGroupsAndEvents(ListItemModel mainGroup, MonitoringEventGroupModel monitoringEventGroup)
        {
            foreach (MonitoringEventGroupModel item in monitoringEventGroup.SubGroups)
            {
                // With auto-numbering, each subgroup that has device events becomes a single
                // combo. That combo covers all of the subgroup's events through its ExtraData, and
                // no nested expander is made.
                if (_context.CurrentContext.Properties.Support.SmsMessageAutoNumber)
                {
                    var deviceEvents = item.GetDeviceEvents();
                    if (deviceEvents.Count() > 0)
                    {
                        var groupComboBox = new ComboBoxMonitoringItemModel
                        {
                            Id = (int)item.Id,
                            Text = item.Name,
                            ExtraData = deviceEvents,
                            Parent = mainGroup
                        };
                        groupComboBox.ChangeStateActionWithCaller += UpdateParentExtraInfo;
                        // The custom texts are appended later by UpdateComboBoxItems. Here the
                        // combo holds only None.
                        groupComboBox.ComboBoxItems = new List<object>() { Resource.None };
                        mainGroup.Items.Add(groupComboBox);
                        _comboBoxesWithActions.Add(groupComboBox);
                    }
                }
                else
                {
                    // Without auto-numbering, subgroups become nested expanders built recursively.
                    // An expander is kept only if it ends up with items.
                    var subGroup = new GroupExpanderListItemModel();
                    subGroup.Id = (int)item.Id;
                    subGroup.Text = item.Name;
                    subGroup.Parent = mainGroup;
                    AddSubGroupsAndEvents(subGroup, item);
                    if (subGroup.Items.Count > 0)
                    {
                        mainGroup.Items.Add(subGroup);
                    }
                }
            }
            // Each SMS notification event gets its own combo, whose ExtraData lists the event or
            // events that the combo's choice applies to.
            foreach (MonitoringEventModelBase monitoringEvent in monitoringEventGroup.MonitoringEvents)
            {
                if (monitoringEvent.IsSmsNotificationEvent)
                {
                    MonitoringEventBase monitoringEventBase = monitoringEvent.DeviceEvent;

                    var comboBoxListItemModel = new ComboBoxMonitoringItemModel()
                    {
                        Id = (int)monitoringEventBase.Id,
                        Text = monitoringEvent.Name,
                        ExtraData = new List<MonitoringEventBase>() { monitoringEvent.DeviceEvent },
                        Parent = mainGroup
                    };
                    comboBoxListItemModel.ChangeStateActionWithCaller += UpdateParentExtraInfo;
                    comboBoxListItemModel.ComboBoxItems = new List<object>() { Resource.None };

                    if (_context.CurrentContext.Properties.Support.SmsMessageAutoNumber)
                    {
                        // An event of the EventsInsertionsRemovalsRs485OrGmpBus type is paired
                        // with the InsertionRemoveryRs485OrGmpBus event of the same EventType, so
                        // one choice drives both. First throws if the group has no such partner.
                        if (monitoringEvent.MonitoringGroupType == MonitoringGroupType.EventsInsertionsRemovalsRs485OrGmpBus)
                        {
                            MonitoringEventModelBase monitoringEventModelBase = monitoringEventGroup.MonitoringEvents.ToList().First(e => e.DeviceEvent.EventType == monitoringEvent.DeviceEvent.EventType && e.MonitoringGroupType == MonitoringGroupType.InsertionRemoveryRs485OrGmpBus);
                            comboBoxListItemModel.ExtraData = new List<MonitoringEventBase>() { monitoringEventBase, monitoringEventModelBase.DeviceEvent };
                        }

                        // With auto-numbering, only Standard and
                        // EventsInsertionsRemovalsRs485OrGmpBus events are placed in the tree.
                        // Events of other types still get a combo registered below, but it is not
                        // shown.
                        if (monitoringEvent.MonitoringGroupType == MonitoringGroupType.Standard || monitoringEvent.MonitoringGroupType == MonitoringGroupType.EventsInsertionsRemovalsRs485OrGmpBus)
                        {
                            comboBoxListItemModel.Text = monitoringEvent.NameGrouped;
                            mainGroup.Items.Add(comboBoxListItemModel);
                        }
                    }
                    else
                    {
                        // The event number replaces the "{1}" placeholder in the name. For
                        // example, "X {1}" with EventNumber 4 becomes "X 4".
                        string comboBoxMonitoringItemModelName = monitoringEvent.Name.Replace("{1}", $"{monitoringEvent.DeviceEvent.EventNumber}");
                        comboBoxListItemModel.Text = comboBoxMonitoringItemModelName;
                        comboBoxListItemModel.MonitoringEvent = monitoringEvent;
                        mainGroup.Items.Add(comboBoxListItemModel);
                    }

                    // Registration happens for every SMS event, including the combos left out of
                    // the tree, so GetSmsEventsGroups runs UpdateParentExtraInfo on all of them.
                    _comboBoxesWithActions.Add(comboBoxListItemModel);
                }
            }
        }

        /// <summary>
        /// Invoked by each combo's change callback and once after each rebuild. A combo counts as
        /// set when its SelectedIndex is above 0, that is, when a choice other than None is
        /// selected.
        /// </summary>
        private void UpdateParentExtraInfo(ListItemModel sender)
        {
            WindowHelper.Expander.UpdateParentExtraInfo(sender, cb => cb.SelectedIndex > 0);
        }
    }
}
