/*
 * Backs the transmitter's SMS settings page. It loads restriction options, validity periods,
 * limits, authorized numbers, forwards, custom messages, status messages and per-phone
 * notifications from the current config and observable device when a NewConfigurationMessage
 * arrives, and UpdateContext writes them back. Custom messages are the shared source:
 * status-message combo boxes and notifications refer to them by position plus one, because
 * position 0 means "none". Loading therefore fills SmsMessagesCustom before the status messages
 * and notifications, and every message edit or removal resynchronizes both. Commands open dialogs
 * through the navigation service, enforce capacities from the device Counts, and report refusals
 * as snack bar alerts.
 */
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.Monitoring.MonitoringEvent;
using Application.Core.Domain.Monitoring.MonitoringEvent.Transmitter;
using Application.Core.Domain.Sms;
using Application.Core.Factories;
using Application.Core.Models;
using Application.Core.Models.MonitoringEvent;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Factories;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Models;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.Utils;
using MvvmCross;
using MvvmCross.ViewModels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Application.Core.Domain.MemoryMap.Parameters.Transmitter;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
	public class SmsSettingsTransmitterViewModel : BaseViewModel, IContextUpdater
	{
		#region Properties

		#region Binding Properties

		private GroupListItemModel _optionsGroup;
		public GroupListItemModel OptionsGroup
		{
			get { return _optionsGroup; }
			set
			{
				SetProperty(ref _optionsGroup, value);
			}
		}

		/// <summary>
		/// Holds a RestrictionKind selection. It decides whether the authorized numbers list is
		/// shown, searched and saved.
		/// </summary>
		private readonly ComboBoxListItemModel _restrictionKind;

		private GroupListItemModel _statusMessagesGroup;
		public GroupListItemModel StatusMessagesGroup
		{
			get { return _statusMessagesGroup; }
			set
			{
				SetProperty(ref _statusMessagesGroup, value);
			}
		}

		private GroupListItemModel _validityPeriodGroup;
		public GroupListItemModel ValidityPeriodGroup
		{
			get { return _validityPeriodGroup; }
			set
			{
				SetProperty(ref _validityPeriodGroup, value);
			}
		}

		/// <summary>
		/// Combo items are SmsPeriodType values, matched against the config as uint on load and
		/// written back as int strings on save.
		/// </summary>
		private readonly ComboBoxListItemModel _testsSentToServerPeriodically;
		private readonly ComboBoxListItemModel _eventsSentToServerPeriod;
		private readonly ComboBoxListItemModel _eventsSentToUserPeriod;
		private readonly ComboBoxListItemModel _answersForSMSCommandsPeriod;

		private GroupListItemModel _limitsGroup;
		public GroupListItemModel LimitsGroup
		{
			get { return _limitsGroup; }
			set
			{
				SetProperty(ref _limitsGroup, value);
			}
		}

		/// <summary>
		/// _isLimits is a checkbox whose child items are the six models below, so they are nested
		/// under it in the Limits group. When it is unchecked, the counter reset is saved as 0.
		/// </summary>
		private readonly CheckableListItemModel _isLimits;
		private readonly CheckableListItemModel _isCyclicTestsSendToServer;
		private readonly CheckableListItemModel _isEventsSentToServer;
		private readonly CheckableListItemModel _isEventsSentToUser;
		private readonly CheckableListItemModel _isAnswersForSMSCommands;
		private readonly SliderListItemModel _maxQuantity;
		private readonly ComboBoxTimeItemModel _counterReset;

		private bool _isIntallerMode;
		public bool IsIntallerMode
		{
			get { return _isIntallerMode; }
			set
			{
				SetProperty(ref _isIntallerMode, value);
			}
		}

		private ObservableCollection<AuthorizedPhoneNumberModel> _authorizedPhoneNumbers;
		public ObservableCollection<AuthorizedPhoneNumberModel> AuthorizedPhoneNumbers
		{
			get { return _authorizedPhoneNumbers; }
			set
			{
				SetProperty(ref _authorizedPhoneNumbers, value);
			}
		}

		private ObservableCollection<SmsForwardModel> _smsForwards;
		public ObservableCollection<SmsForwardModel> SmsForwards
		{
			get { return _smsForwards; }
			set
			{
				SetProperty(ref _smsForwards, value);
			}
		}

		private int _selectedIndexSmsForward;
		public int SelectedIndexSmsForward
		{
			get { return _selectedIndexSmsForward; }
			set
			{
				// Choosing a row in one list clears the selection in the other three, so at most
				// one of the four lists has a selected row. A negative value does not cascade, so
				// the nested -1 assignments cannot set each other off again.
				SavedIndex = value;
				if (value >= 0)
				{
					SelectedIndexAuthorizedNumber = -1;
					SelectedIndexSmsMessage = -1;
					SelectedIndexSmsNotification = -1;
				}
				SetProperty(ref _selectedIndexSmsForward, value);
			}
		}

		private int _selectedIndexAuthorizedNumber;
		public int SelectedIndexAuthorizedNumber
		{
			get { return _selectedIndexAuthorizedNumber; }
			set
			{
				SavedIndex = value;
				if (value >= 0)
				{
					SelectedIndexSmsForward = -1;
					SelectedIndexSmsMessage = -1;
					SelectedIndexSmsNotification = -1;
				}
				SetProperty(ref _selectedIndexAuthorizedNumber, value);
			}
		}

		/// <summary>
		/// Set to true by the add and remove commands below.
		/// </summary>
		public bool AddedItem { get; set; }
		public bool RemovedItem { get; set; }

		private ObservableCollection<SmsCustomMessageModel> _smsMessagesCustom;
		public ObservableCollection<SmsCustomMessageModel> SmsMessagesCustom
		{
			get { return _smsMessagesCustom; }
			set
			{
				SetProperty(ref _smsMessagesCustom, value);
			}
		}

		private int _selectedIndexSmsMessage;
		public int SelectedIndexSmsMessage
		{
			get { return _selectedIndexSmsMessage; }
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

		private ObservableCollection<TransmitterSmsNotificationModel> _smsNotifications;
		public ObservableCollection<TransmitterSmsNotificationModel> SmsNotifications
		{
			get { return _smsNotifications; }
			set
			{
				SetProperty(ref _smsNotifications, value);
			}
		}

		private int _selectedIndexSmsNotification;
		public int SelectedIndexSmsNotification
		{
			get { return _selectedIndexSmsNotification; }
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
		/// Rebuilt on every new configuration. It supplies the display text for each status-event
		/// combo box.
		/// </summary>
		private MonitoringHelper _monitoringHelper;

		public int SavedIndex { get; set; }

		public bool IsMultiList { get; set; }

		#endregion

		#region Additional properties

		public override string Title => Resource.SmsSettings;

		public double AuthorizedListHeight
		{
			get
			{
				// Returns NaN (no fixed height) while commands are limited to listed numbers, and
				// 0 for every other restriction kind.
				return (RestrictionKind)_restrictionKind.SelectedItem == RestrictionKind.FromSelectedNumbers ? double.NaN : 0;
			}
		}
		public bool IsAuthorizedPhoneNumbers
		{
			get { return (RestrictionKind)_restrictionKind.SelectedItem == RestrictionKind.FromSelectedNumbers; }
		}

		/// <summary>
		/// Each header shows the current count against the device capacity, for example "… 3/8".
		/// The collection handlers in InitializeCollections re-raise these headers whenever an item
		/// is added or removed.
		/// </summary>
		public string SmsForwardHeaderText => $"{Resource.SmsForwarding}  {SmsForwards.Count}/{_context.ObservableDevice.Counts.SmsForwards}";
		public string AuthorizedPhoneNumbersHeaderText => $"{Resource.AcceptSMSCommandsFromNumbersBelow}  {AuthorizedPhoneNumbers.Count}/{_context.ObservableDevice.Counts.AuthorizedSmsPhoneNumbers}";
		/// <summary>
		/// Unlike the other headers, this one and the status header count total UTF-8 bytes, not
		/// items.
		/// </summary>
		public string SmsMessagesCustomHeaderText => $"{Resource.CustomSmsMessages}  ({Resource.TotalLength} {SmsMessagesTotalLength}/{_context.ObservableDevice.Counts.SmsMessagesTotal})";
		public string SmsStatusCustomHeaderText => $"{Resource.Status}  ({Resource.TotalLength} {GetStatusTotalLength()}/{_context.ObservableDevice.Counts.SmsStatusMessagesTotal})";
		public string SmsNotificationsHeaderText => $"{Resource.SmsNotifications}  {SmsNotifications.Count}/{_context.ObservableDevice.Counts.SmsNotifications}";

		/// <summary>
		/// Counts bytes, not characters. For example, "Zoé" is 4 bytes because "é" takes two bytes
		/// in UTF-8.
		/// </summary>
		private int SmsMessagesTotalLength => SmsMessagesCustom.Sum(m => Encoding.UTF8.GetBytes(m.Message).Length);

		/// <summary>
		/// Status combo boxes that had a message selected at load time. Their parent expanders'
		/// extra info is refreshed only after the whole status tree exists.
		/// </summary>
		private List<ComboBoxListItemModel> _comboBoxesWithActions;

		/// <summary>
		/// While true, the overflow check in each status combo box is skipped.
		/// EditSmsMessageCustomCommand sets it because refilling the combo boxes reselects every
		/// one of them.
		/// </summary>
		private bool noCombosChangeAction;
		#endregion

		#region Services & Contexts

		private readonly IMemoryMapService _memoryMapService;
		private readonly IDataContext _context;

		#endregion

		#region Commands

		#endregion

		#endregion

		#region Constructors

		#endregion

		#region Methods

		/// <summary>
		/// Creates all item models once; the page loads when a NewConfigurationMessage arrives.
		/// </summary>
		public SmsSettingsTransmitterViewModel(IMemoryMapService memoryMapService, IDataContext context)
		{
			// The item models must exist before InitializeGroups, because the groups hold
			// references to these same instances, which the Initialize and UpdateContext methods
			// later read and write.
			_memoryMapService = memoryMapService;
			_context = context;
			_comboBoxesWithActions = new List<ComboBoxListItemModel>();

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
			StatusMessagesGroup = GroupListItemFactory.SmsEvents();
			ValidityPeriodGroup = GroupListItemFactory.ValidityPeriod();
			LimitsGroup = GroupListItemFactory.Limits();

			InitializeGroups();
			InitializeCollections();

			// An MvvmCross messenger subscription lives only while its token is referenced, so the
			// tokens are kept in the list.
			_subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search));
			_subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize));
		}

		/// <summary>
		/// Runs on every load from InitializeLimitsGroup and replaces the restriction combo box's
		/// action. When the restriction changes, the list height and visibility bindings are
		/// re-evaluated.
		/// </summary>
		private void AddActions()
		{
			_restrictionKind.ChangeStateAction = () =>
				{
					RaisePropertyChanged(() => AuthorizedListHeight);
					RaisePropertyChanged(() => IsAuthorizedPhoneNumbers);
				};
		}

		private void InitializeGroups()
		{
			// Options, validity period and limits are fixed item sets. Status messages are built
			// per configuration in InitializeStatusMessages.
			OptionsGroup.Items = new List<ListItemModel>
			{
				_restrictionKind
			};
			ValidityPeriodGroup.Items = new List<ListItemModel>
			{
				_testsSentToServerPeriodically,
				_eventsSentToServerPeriod,
				_eventsSentToUserPeriod,
				_answersForSMSCommandsPeriod
			};
			// The six limit settings hang under the _isLimits checkbox, not directly under
			// LimitsGroup.
			_isLimits.Items = new List<ListItemModel>
			{
				_maxQuantity,
				_counterReset,
				_isCyclicTestsSendToServer,
				_isEventsSentToServer,
				_isEventsSentToUser,
				_isAnswersForSMSCommands
			};
			LimitsGroup.Items = new List<ListItemModel>
			{
				_isLimits
			};
		}

		private void InitializeCollections()
		{
			SmsForwards = new ObservableCollection<SmsForwardModel>();
			// Each handler re-raises both the collection property and its header text, so the
			// count/capacity text follows every add or remove.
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
			SmsMessagesCustom = new ObservableCollection<SmsCustomMessageModel>();
			SmsMessagesCustom.CollectionChanged += (sender, args) =>
			{
				RaisePropertyChanged(() => SmsMessagesCustom);
				RaisePropertyChanged(() => SmsMessagesCustomHeaderText);
			};
			SmsNotifications = new ObservableCollection<TransmitterSmsNotificationModel>();
			SmsNotifications.CollectionChanged += (sender, args) =>
			{
				RaisePropertyChanged(() => SmsNotifications);
				RaisePropertyChanged(() => SmsNotificationsHeaderText);
			};

			// Clears any status-event expanders already in the group.
			StatusMessagesGroup.Items?.Clear();
		}

		/// <summary>
		/// Builds one result group titled with the page name. The four item groups go through
		/// SearchAssistant, and the four lists are matched here.
		/// </summary>
		private void Search(SearchMessage message)
		{
			var results = new SearchedElementsGroup() { Header = Title };

			SearchAssistant.AddGroup(this,
					 OptionsGroup,
					 results,
					 message.SearchText);

			SearchAssistant.AddGroup(this,
					 ValidityPeriodGroup,
					 results,
					 message.SearchText);

			SearchAssistant.AddGroup(this,
					 LimitsGroup,
					 results,
					 message.SearchText);

			SearchAssistant.AddGroup(this,
					 StatusMessagesGroup,
					 results,
					 message.SearchText);

			// Matching is a case-insensitive substring test on "header -> item". A search text
			// that appears in a header therefore matches every item in that list.
			foreach (var item in SmsNotifications)
			{
				var value = string.Join(" -> ", SmsNotificationsHeaderText, item.ToSearchString());
				if (value.ToLower().Contains(message.SearchText.ToLower()))
				{
					results.SearchedElements.Add(new SearchedElement
					{
						Item = item,
						Message = value,
						ViewModel = this
					});
				}
			}

			foreach (var item in SmsForwards)
			{
				var value = string.Join(" -> ", SmsForwardHeaderText, item.ToSearchString());
				if (value.ToLower().Contains(message.SearchText.ToLower()))
				{
					results.SearchedElements.Add(new SearchedElement
					{
						Item = item,
						Message = value,
						ViewModel = this
					});
				}
			}

			// Authorized numbers are searched only when the restriction shows them.
			if (IsAuthorizedPhoneNumbers)
			{
				foreach (var item in AuthorizedPhoneNumbers)
				{
					var value = string.Join(" -> ", AuthorizedPhoneNumbersHeaderText, item.ToSearchString());
					if (value.ToLower().Contains(message.SearchText.ToLower()))
					{
						results.SearchedElements.Add(new SearchedElement
						{
							Item = item,
							Message = value,
							ViewModel = this
						});
					}
				}
			}

			foreach (var item in SmsMessagesCustom)
			{
				var value = string.Join(" -> ", SmsMessagesCustomHeaderText, item.ToSearchString());
				if (value.ToLower().Contains(message.SearchText.ToLower()))
				{
					results.SearchedElements.Add(new SearchedElement
					{
						Item = item,
						Message = value,
						ViewModel = this
					});
				}
			}

			message.SearchElementsGroups.Add(results);
		}

		/// <summary>
		/// Refuses once the list holds as many forwards as the device allows. Otherwise it opens
		/// the add dialog; a null result is treated as cancel.
		/// </summary>
		public async void AddSmsForwardCommand()
		{
			if (SmsForwards.Count >= _context.ObservableDevice.Counts.SmsForwards)
			{
				_messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.AllSmsForwardingsAreOccupied)));
				return;
			}

			var dialogViewModel = Mvx.IoCProvider.IoCConstruct<AddSmsForwardDialogViewModel>();
			dialogViewModel.Title = Resource.AddSmsForwarding;

			var smsForwardResult = await _navigationService.Navigate(dialogViewModel);
			if (smsForwardResult == null)
			{
				return;
			}

			SmsForwards.Add(smsForwardResult);
			AddedItem = true;
			// Selects the new last row, which also clears the selection in the other lists.
			SelectedIndexSmsForward = SmsForwards.Count - 1;
		}

		/// <summary>
		/// Opens the dialog prefilled with the chosen forward.
		/// </summary>
		public async void EditSmsForwardCommand(object element)
		{
			var smsForward = element as SmsForwardModel;
			if (smsForward == null)
			{
				return;
			}

			var editingItemIndex = SmsForwards.IndexOf(smsForward);

			var dialogViewModel = Mvx.IoCProvider.IoCConstruct<AddSmsForwardDialogViewModel>();
			dialogViewModel.Title = Resource.EditSmsForwarding;

			var result = await _navigationService.Navigate<SmsForwardModel, SmsForwardModel>(dialogViewModel, SmsForwards[editingItemIndex]);
			if (result == null)
			{
				return;
			}

			// Copies the fields into the existing instance. ObservableCollection does not raise
			// CollectionChanged for property changes on an item, so the list and header are not
			// rebuilt.
			SmsForwards[editingItemIndex].Recipient = result.Recipient;
			SmsForwards[editingItemIndex].Sender = result.Sender;
		}

		/// <summary>
		/// Asks for one confirmation covering all selected items, then removes each one without a
		/// further dialog.
		/// </summary>
		public async void RemoveSmsForwardAsyncCommand(object elements)
		{
			var modelsCollection = ((IEnumerable)elements).Cast<SmsForwardModel>().ToArray();
			if (modelsCollection.Length == 0)
			{
				return;
			}

			var dialogViewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();

			if (!await _navigationService.Navigate<int, bool>(dialogViewModel, modelsCollection.Length))
			{
				return;
			}

			foreach (var model in modelsCollection)
			{
				await RemoveSmsForwardCommand(model, false);
			}
		}

		/// <summary>
		/// After removal the same position is reselected, so the next item moves into the selected
		/// row. Example: with 3 items, removing index 2 leaves Count 2, which equals the index, so
		/// index 1 (the new last row) is selected. Removing index 0 selects the item that moved up
		/// to index 0.
		/// </summary>
		public async Task<bool> RemoveSmsForwardCommand(SmsForwardModel smsForward, bool showRemoveDialog = true)
		{
			if (showRemoveDialog)
			{
				var dialogViewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();

				if (!await _navigationService.Navigate<int, bool>(dialogViewModel, 1))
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
		/// Same add flow as forwards, capped by the device's authorized number count.
		/// </summary>
		public async void AddAuthorizedPhoneNumberCommand()
		{
			if (AuthorizedPhoneNumbers.Count >= _context.ObservableDevice.Counts.AuthorizedSmsPhoneNumbers)
			{
				_messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.AllAuthorizedNumbersAreOccupied)));
				return;
			}

			var dialogViewModel = Mvx.IoCProvider.IoCConstruct<AddAuthorizedNumberDialogViewModel>();
			dialogViewModel.Title = Resource.AddAuthorizedPhoneNumber;

			var authorizedNumberResult = await _navigationService.Navigate(dialogViewModel);
			if (authorizedNumberResult == null)
			{
				return;
			}

			AuthorizedPhoneNumbers.Add(authorizedNumberResult);
			AddedItem = true;
			SelectedIndexAuthorizedNumber = AuthorizedPhoneNumbers.Count - 1;
		}

		/// <summary>
		/// Only the phone number is copied back into the existing model.
		/// </summary>
		public async void EditAuthorizedPhoneNumberCommand(object element)
		{
			var phoneNumber = element as AuthorizedPhoneNumberModel;
			if (phoneNumber == null)
			{
				return;
			}

			var editingItemIndex = AuthorizedPhoneNumbers.IndexOf(phoneNumber);

			var dialogViewModel = Mvx.IoCProvider.IoCConstruct<AddAuthorizedNumberDialogViewModel>();
			dialogViewModel.Title = Resource.EditAuthorizedPhoneNumber;

			var result = await _navigationService.Navigate<AuthorizedPhoneNumberModel, AuthorizedPhoneNumberModel>(dialogViewModel, AuthorizedPhoneNumbers[editingItemIndex]);
			if (result == null)
			{
				return;
			}

			AuthorizedPhoneNumbers[editingItemIndex].PhoneNumber = result.PhoneNumber;
		}

		/// <summary>
		/// Same bulk pattern as RemoveSmsForwardAsyncCommand.
		/// </summary>
		public async void RemoveAuthorizedPhonesAsyncCommand(object elements)
		{
			var modelsCollection = ((IEnumerable)elements).Cast<AuthorizedPhoneNumberModel>().ToArray();
			if (modelsCollection.Length == 0)
			{
				return;
			}

			var dialogViewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();

			if (!await _navigationService.Navigate<int, bool>(dialogViewModel, modelsCollection.Length))
			{
				return;
			}

			foreach (var model in modelsCollection)
			{
				await RemoveAuthorizedPhoneNumberCommand(model, false);
			}
		}

		/// <summary>
		/// Same reselection rule as RemoveSmsForwardCommand.
		/// </summary>
		public async Task<bool> RemoveAuthorizedPhoneNumberCommand(AuthorizedPhoneNumberModel phoneNumber, bool showRemoveDialog = true)
		{
			if (showRemoveDialog)
			{
				var dialogViewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();

				if (!await _navigationService.Navigate<int, bool>(dialogViewModel, 1))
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
		/// Sums the UTF-8 byte length of the message selected in every status combo box, walking
		/// nested expanders recursively. The result is compared with Counts.SmsStatusMessagesTotal.
		/// </summary>
		private int GetStatusTotalLength()
		{
			var result = 0;
			foreach (var item in StatusMessagesGroup.Items)
			{
				result += GetStatusTotalLength(item);
			}

			return result;
		}

		private int GetStatusTotalLength(ListItemModel item)
		{
			var result = 0;
			foreach (var child in item.Items)
			{
				if (child is GroupExpanderListItemModel)
				{
					result += GetStatusTotalLength(child);

					continue;
				}

				var comboBox = child as ComboBoxListItemModel;
				// Combo boxes showing "None" add nothing.
				if (comboBox == null || comboBox.SelectedItem.ToString() == Resource.None)
				{
					continue;
				}

				// A combo box showing its empty-list text also adds nothing. Any other selection
				// adds the byte length of its text.
				if (comboBox.SelectedItem?.ToString() != comboBox.EmptyListText)
				{
					result += Encoding.UTF8.GetBytes(comboBox.SelectedItem.ToString()).Length;
				}
			}

			return result;
		}

		/// <summary>
		/// The order matters. InitializeStatusMessages and InitializeSmsNotifications both read
		/// SmsMessagesCustom, so InitializeCustomMessages must run before them. The helper must
		/// exist before the status combo boxes are built.
		/// </summary>
		private void Initialize(NewConfigurationMessage message)
		{
			_monitoringHelper = new MonitoringHelper(_context.ObservableDevice);

			InitializeValidityPeriodGroup(message);
			InitializeLimitsGroup(message);
			InitializeAuthorizedNumbers(message);
			InitializeSmsForward(message);
			InitializeCustomMessages(message);
			InitializeStatusMessages(message);
			InitializeSmsNotifications(message);
		}

		private void InitializeValidityPeriodGroup(NewConfigurationMessage message)
		{
			var config = _context.CurrentContext.Config;
			var cycleTestSentToServerPeriod = _memoryMapService.GetParam<TransmitterSmsPeriodCyclicTestsSendToServer>(config).Value.ToUint();
			// FirstOrDefault leaves the selection null when no period matches the stored value.
			// UpdateContextValidityPeriodGroup then skips that parameter and leaves the config
			// value unchanged.
			_testsSentToServerPeriodically.SelectedItem = _testsSentToServerPeriodically.ComboBoxItems.FirstOrDefault(e => (uint)(SmsPeriodType)e == cycleTestSentToServerPeriod);
			var eventsSentToServerPeriod = _memoryMapService.GetParam<TransmitterSmsPeriodEventsSentToServer>(config).Value.ToUint();
			_eventsSentToServerPeriod.SelectedItem = _eventsSentToServerPeriod.ComboBoxItems.FirstOrDefault(e => (uint)(SmsPeriodType)e == eventsSentToServerPeriod);
			var eventsSentToUserPeriod = _memoryMapService.GetParam<TransmitterSmsPeriodEventsSentToUser>(config).Value.ToUint();
			_eventsSentToUserPeriod.SelectedItem = _eventsSentToUserPeriod.ComboBoxItems.FirstOrDefault(e => (uint)(SmsPeriodType)e == eventsSentToUserPeriod);
			var commandAnswersPeriod = _memoryMapService.GetParam<TransmitterSmsPeriodCommandAnswers>(config).Value.ToUint();
			_answersForSMSCommandsPeriod.SelectedItem = _answersForSMSCommandsPeriod.ComboBoxItems.FirstOrDefault(e => (uint)(SmsPeriodType)e == commandAnswersPeriod);
		}

		private void InitializeLimitsGroup(NewConfigurationMessage message)
		{
			var config = _context.CurrentContext.Config;
			var value = _memoryMapService.GetParam<TransmitterSmsLimitsMaxQuantity>(config).Value;
			// A stored 0 is shown as the parameter's default quantity.
			_maxQuantity.Value = value == 0 ? TransmitterSmsLimitsMaxQuantity.Default : value;
			// The counter reset is stored in ten-millisecond units and shown in minutes.
			var counter = _memoryMapService.GetParam<TransmitterSmsLimitsCounterReset>(config).Value.TenMilisecondsToMinutes();
			// A zero reset period means limits are off. The combo box still gets the default
			// period, so checking the box later shows a usable value. Saving writes 0 again while
			// the box is unchecked.
			_isLimits.Checked = counter > 0;
			if (counter == 0)
			{
				counter = TransmitterSmsLimitsCounterReset.Default.TenMilisecondsToMinutes();
			}
			_counterReset.LoadValueFrom(counter);

			// Hooks the restriction action only after the selection is in place.
			AddActions();

			var options = _memoryMapService.GetParam<TransmitterGlobalOptions>(config);
			_isCyclicTestsSendToServer.Checked = options.IsCyclicTestsSendToServer;
			_isEventsSentToServer.Checked = options.IsEventsSentToServer;
			_isEventsSentToUser.Checked = options.IsEventsSentToUser;
			_isAnswersForSMSCommands.Checked = options.IsCommandAnswers;
		}

		private void InitializeAuthorizedNumbers(NewConfigurationMessage message)
		{
			var config = _context.CurrentContext.Config;
			AuthorizedPhoneNumbers.Clear();
			var numbers = _memoryMapService.GetDtaParam<TransmitterSmsAuthorizedNumbers>(config);
			// Any stored entry means commands come only from listed numbers, and an empty list
			// means from anyone.
			_restrictionKind.SelectedItem = numbers.Messages.Count > 0 ? RestrictionKind.FromSelectedNumbers : RestrictionKind.FromAnyone;
			foreach (var authorizedNumber in numbers.Messages)
			{
				// The refusal marker overrides that choice and stops the loop. Numbers read before
				// the marker stay in the list.
				if (authorizedNumber == TransmitterSmsAuthorizedNumbers.DoNotAcceptValue)
				{
					_restrictionKind.SelectedItem = RestrictionKind.DoNotAccept;
					return;
				}

				AuthorizedPhoneNumbers.Add(new AuthorizedPhoneNumberModel
				{
					PhoneNumber = authorizedNumber
				});
			}
		}

		private void InitializeSmsForward(NewConfigurationMessage message)
		{
			var config = _context.CurrentContext.Config;
			SmsForwards.Clear();
			var forwardNumber = _memoryMapService.GetDtaParam<TransmitterSmsForwardNumbers>(config);
			var forwardPairs = _memoryMapService.GetDtaParam<TransmitterSmsForwardPairs>(config);
			// Each pair holds indexes into the flat number list. Example: pairs (0,1),(2,3) over
			// [A,B,C,D] give forwards A→B and C→D.
			foreach (var pair in forwardPairs.Pairs)
			{
				SmsForwards.Add(new SmsForwardModel
				{
					Sender = forwardNumber.Messages[pair.Item1],
					Recipient = forwardNumber.Messages[pair.Item2]
				});
			}
		}

		private void InitializeCustomMessages(NewConfigurationMessage message)
		{
			// Slot 0 of the device message list is skipped. UpdateContextCustomMessages always
			// writes an empty string there, and index 0 stands for "no message".
			foreach (var msg in _context.TransmitterObservableDevice.Messages.Skip(1))
			{
				SmsMessagesCustom.Add(new SmsCustomMessageModel
				{
					Message = msg
				});
			}
		}

		/// <summary>
		/// Builds one expander per event group and collects the combo boxes with a selection, then
		/// updates their parents' extra info.
		/// </summary>
		private void InitializeStatusMessages(NewConfigurationMessage message)
		{
			_comboBoxesWithActions.Clear();
			foreach (var eventGroup in _context.ObservableDevice.MonitoringEventGroups)
			{
				AddSubGroupsAndEvents(StatusMessagesGroup, eventGroup);
			}

			foreach (var item in _comboBoxesWithActions)
			{
				UpdateParentExtraInfo(item);
			}
		}

		private void AddSubGroupsAndEvents(ListItemModel mainGroup, MonitoringEventGroupModel eventGroup)
		{
			// One expander per monitoring event group, linked to its parent so extra info can
			// propagate upward.
			var groupItem = new GroupExpanderListItemModel
			{
				Id = (int)eventGroup.Id,
				Text = eventGroup.Name,
				IsVisible = true,
				IsVisibleExpanded = true,
				Info = eventGroup.Description,
				Parent = mainGroup
			};

			foreach (var monitoringEvent in eventGroup.MonitoringEvents)
			{
				// Only transmitter events flagged as status events get a combo box.
				if (!(monitoringEvent is TransmitterMonitoringEventModel transmitterEvent) ||
					!transmitterEvent.IsStatusEvent)
				{
					continue;
				}

				var text = _monitoringHelper.GetMonitoringEventControlName(monitoringEvent, false, out var isHighLight);
				var smsEventComboBox = new ComboBoxMonitoringItemModel
				{
					Id = (int)monitoringEvent.DeviceEvent.Id,
					Text = text,
					ExtraData = monitoringEvent,
					Parent = groupItem
				};
				// Item 0 is "None" and item n is custom message n-1. This matches
				// StatusMessageIndex, which is 0 for none and message position plus one otherwise.
				// Example: StatusMessageIndex 2 selects the second custom message.
				smsEventComboBox.ComboBoxItems = new List<object>()
				{
					Resource.None
				};
				foreach (var item in SmsMessagesCustom)
				{
					smsEventComboBox.ComboBoxItems.Add(item);
				}

				smsEventComboBox.ChangeStateActionWithCaller += UpdateParentExtraInfo;
				// If the new selection pushes the status byte total over the device limit, the
				// handler alerts, reassigns the item list, and restores the previous selection
				// from LastSelectedItem. Otherwise it only refreshes the status header.
				smsEventComboBox.ChangeStateAction += () =>
				{
					if (!noCombosChangeAction && GetStatusTotalLength() > _context.ObservableDevice.Counts.SmsStatusMessagesTotal)
					{
						_messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.SmsStatusLengthExceeded)));

						var index = smsEventComboBox.LastSelectedItem;

						var temp = smsEventComboBox.ComboBoxItems.ToArray();
						smsEventComboBox.ClearComboBoxItems();
						smsEventComboBox.ComboBoxItems = temp.ToList();

						smsEventComboBox.SelectedItem = index;
						return;
					}

					RaisePropertyChanged(() => SmsStatusCustomHeaderText);
				};
				// StatusMessageIndex is used directly as a combo box position.
				smsEventComboBox.SelectedItem = smsEventComboBox.ComboBoxItems[transmitterEvent.StatusMessageIndex];
				groupItem.Items.Add(smsEventComboBox);

				// Only combo boxes with a message selected (SelectedIndex above 0) mark their
				// parents.
				if (smsEventComboBox.SelectedIndex > 0)
				{
					_comboBoxesWithActions.Add(smsEventComboBox);
				}
			}

			// Subgroups are built recursively inside this group's expander.
			foreach (var subGroup in eventGroup.SubGroups)
			{
				AddSubGroupsAndEvents(groupItem, subGroup);
			}

			// A group is added only if it got at least one combo box or one non-empty subgroup, so
			// groups without status events stay hidden.
			if (groupItem.Items.Count > 0)
			{
				mainGroup.Items.Add(groupItem);
			}
		}

		private void UpdateParentExtraInfo(ListItemModel sender)
		{
			// The predicate counts a combo box as set when it shows anything other than "None",
			// item 0.
			WindowHelper.Expander.UpdateParentExtraInfo(sender, cb => cb.SelectedIndex != 0);
		}

		/// <summary>
		/// Rebuilds one notification per device phone number from the event notifications that
		/// refer to that number's index.
		/// </summary>
		private void InitializeSmsNotifications(NewConfigurationMessage message)
		{
			var transmitter = _context.TransmitterObservableDevice;
			foreach (var number in transmitter.PhoneNumbers)
			{
				var phoneNumberIndex = transmitter.PhoneNumbers.IndexOf(number);
				var events = new List<TransmitterSmsNotificationModel.SelectedEventModel>();
				foreach (var item in (_context.CurrentContext as ITransmitterDevice).MonitoringEvents.Events)
				{
					// SingleOrDefault expects at most one entry per phone index on an event and
					// throws if there are more.
					var sms = item.SmsNotifications.SingleOrDefault(e => e.PhoneNumberIndex == phoneNumberIndex);
					if (sms == null)
					{
						continue;
					}

					// MessageIndex is stored one-based. Example: 3 maps to SmsMessagesCustom[2].
					// Zero or out-of-range values drop the event from the notification.
					var messageIndex = sms.MessageIndex - 1;
					if (messageIndex >= 0 && messageIndex < SmsMessagesCustom.Count)
						events.Add(new TransmitterSmsNotificationModel.SelectedEventModel
						{
							Event = new MonitoringEventBase(item.EventType, item.Number),
							Message = SmsMessagesCustom[messageIndex]
						});
				}

				SmsNotifications.Add(new TransmitterSmsNotificationModel
				{
					PhoneNumber = number,
					SelectedEvents = events
				});
			}
		}

		/// <summary>
		/// Does nothing for devices that are not transmitters. Otherwise it writes each section
		/// into the device config or the shared observable device.
		/// </summary>
		public void UpdateContext(IDevice device, bool validates = true)
		{
			if (!(device is ITransmitterDevice transmitter))
			{
				return;
			}

			UpdateContextValidityPeriodGroup(transmitter, validates);
			UpdateContextLimitsGroups(transmitter, validates);
			UpdateContextSmsForwards(transmitter, validates);
			UpdateContextAuthorizedNumbers(transmitter, validates);
			UpdateContextCustomMessages(transmitter, validates);
			UpdateContextSmsNotifications(transmitter, validates);
			UpdateContextStatusMessages(transmitter, validates);
			_logger.Info($"{this} updated context");
		}

		private void UpdateContextSmsNotifications(ITransmitterDevice device, bool validates)
		{
			// Phone numbers and every event's SMS notifications are cleared first, then rebuilt
			// from the page, so entries removed on the page disappear.
			_context.TransmitterObservableDevice.PhoneNumbers.Clear();
			ClearEventNotificationModels();
			foreach (var item in SmsNotifications)
			{
				_context.TransmitterObservableDevice.PhoneNumbers.Add(item.PhoneNumber);
				foreach (var e in item.SelectedEvents)
				{
					// PhoneNumberIndex is the notification's position, which equals the position
					// of its number in PhoneNumbers because both are appended in the same order.
					// MessageIndex is the message position plus one. Example: the second custom
					// message becomes 2.
					GetEventModel(e.Event)
						.SmsNotifications
						.Add(new TransmitterEventSmsNotification
						{
							MessageIndex = (short)(SmsMessagesCustom.IndexOf(e.Message) + 1),
							PhoneNumberIndex = (short)SmsNotifications.IndexOf(item)
						});
				}
			}
		}

		private void ClearEventNotificationModels()
		{
			foreach (var group in _context.ObservableDevice.MonitoringEventGroups)
			{
				ClearEventNotificationModels(group);
			}
		}

		/// <summary>
		/// Walks the event tree depth-first and clears only transmitter events.
		/// </summary>
		private void ClearEventNotificationModels(MonitoringEventGroupModel group)
		{
			foreach (var ev in group.MonitoringEvents)
			{
				if (ev is TransmitterMonitoringEventModel transmitterEv)
				{
					transmitterEv.SmsNotifications.Clear();
				}
			}
			foreach (var subgroup in group.SubGroups)
			{
				ClearEventNotificationModels(subgroup);
			}
		}

		/// <summary>
		/// Returns the first event in depth-first order whose DeviceEvent equals ev, or null when
		/// none does. It also returns null when the match is not a transmitter event, because of
		/// the as-cast.
		/// </summary>
		public TransmitterMonitoringEventModel GetEventModel(MonitoringEventBase ev)
		{
			foreach (var eventGroup in _context.ObservableDevice.MonitoringEventGroups)
			{
				var result = GetEventModel(ev, eventGroup);
				if (result != null)
				{
					return result;
				}
			}

			return null;
		}

		private TransmitterMonitoringEventModel GetEventModel(MonitoringEventBase ev, MonitoringEventGroupModel group)
		{
			foreach (var monitoringEvent in group.MonitoringEvents)
			{
				if (ev.Equals(monitoringEvent.DeviceEvent))
				{
					return monitoringEvent as TransmitterMonitoringEventModel;
				}
			}

			foreach (var subgroup in group.SubGroups)
			{
				var result = GetEventModel(ev, subgroup);
				if (result != null)
				{
					return result;
				}
			}

			return null;
		}

		private void UpdateContextCustomMessages(ITransmitterDevice device, bool validates)
		{
			// Slot 0 is always an empty string, so custom messages occupy positions 1..n. This
			// keeps the one-based indexes written for notifications and status messages valid.
			_context.TransmitterObservableDevice.Messages.Clear();
			_context.TransmitterObservableDevice.Messages.Add(string.Empty);
			foreach (var item in SmsMessagesCustom)
			{
				_context.TransmitterObservableDevice.Messages.Add(item.Message);
			}
		}

		private void UpdateContextStatusMessages(IDevice device, bool validates)
		{
			foreach (var groupItem in StatusMessagesGroup.Items)
			{
				UpdateContextStatusSubGroupMessages(groupItem);
			}
		}

		private void UpdateContextStatusSubGroupMessages(ListItemModel item)
		{
			foreach (var child in item.Items)
			{
				if (child is ComboBoxListItemModel comboBox &&
					comboBox.ExtraData is TransmitterMonitoringEventModel transmitterEvent)
				{
				// Writes 0 for "None" and position plus one for a custom message, the reverse of
				// the mapping used when the combo box was built.
				transmitterEvent.StatusMessageIndex = (short)(comboBox.SelectedItem is SmsCustomMessageModel ? SmsMessagesCustom.IndexOf((SmsCustomMessageModel)comboBox.SelectedItem) + 1 : 0);
					continue;
				}
				if (child is GroupExpanderListItemModel)
				{
					UpdateContextStatusSubGroupMessages(child);
				}
			}
		}

		private void UpdateContextValidityPeriodGroup(IDevice device, bool validates)
		{
			var config = device.Config;
			// A null selection means the loaded value matched no period, so that parameter is left
			// as it was.
			if (_testsSentToServerPeriodically.SelectedItem != null)
				_memoryMapService.SetParam<TransmitterSmsPeriodCyclicTestsSendToServer>(config, ((int)_testsSentToServerPeriodically.SelectedItem).ToString());
			if (_eventsSentToServerPeriod.SelectedItem != null)
				_memoryMapService.SetParam<TransmitterSmsPeriodEventsSentToServer>(config, ((int)_eventsSentToServerPeriod.SelectedItem).ToString());
			if (_eventsSentToUserPeriod.SelectedItem != null)
				_memoryMapService.SetParam<TransmitterSmsPeriodEventsSentToUser>(config, ((int)_eventsSentToUserPeriod.SelectedItem).ToString());
			if (_answersForSMSCommandsPeriod.SelectedItem != null)
				_memoryMapService.SetParam<TransmitterSmsPeriodCommandAnswers>(config, ((int)_answersForSMSCommandsPeriod.SelectedItem).ToString());
		}

		private void UpdateContextLimitsGroups(IDevice device, bool validates)
		{
			var config = device.Config;
			_memoryMapService.SetParam<TransmitterSmsLimitsMaxQuantity>(config, (uint)_maxQuantity.Value);
			var time = _counterReset.SelectedValueInCustomValueType.Value;
			// Example: with limits checked and 60 minutes selected, MinutesToTenMiliseconds
			// converts the value into stored units. With limits unchecked, 0 is written, which
			// loading reads back as limits off.
			_memoryMapService.SetParam<TransmitterSmsLimitsCounterReset>(config, (uint)(_isLimits.Checked ? time.MinutesToTenMiliseconds() : 0));

			// Reads the current global options so only these four flags change before the whole
			// parameter is written back.
			var options = _memoryMapService.GetParam<TransmitterGlobalOptions>(config);

			options.IsCyclicTestsSendToServer = _isCyclicTestsSendToServer.Checked;
			options.IsEventsSentToServer = _isEventsSentToServer.Checked;
			options.IsEventsSentToUser = _isEventsSentToUser.Checked;
			options.IsCommandAnswers = _isAnswersForSMSCommands.Checked;

			_memoryMapService.SetParam(config, options);
		}

		private void UpdateContextSmsForwards(IDevice device, bool validates)
		{
			var config = device.Config;
			var forwardNumber = _memoryMapService.GetDtaParam<TransmitterSmsForwardNumbers>(config);
			var forwardPairs = _memoryMapService.GetDtaParam<TransmitterSmsForwardPairs>(config);
			var messages = forwardNumber.Messages;
			var pairs = forwardPairs.Pairs;

			messages.Clear();
			pairs.Clear();
			foreach (var item in SmsForwards)
			{
				// Rebuilds the flat number list and the pairs together. Each forward appends
				// sender then recipient and records their two indexes. Example: forwards A→B and
				// C→D give [A,B,C,D] with pairs (0,1),(2,3).
				pairs.Add(new ValueTuple<short, short>((short)messages.Count, (short)(messages.Count + 1)));
				messages.Add(item.Sender);
				messages.Add(item.Recipient);
			}
			_memoryMapService.SetDtaParam(config, forwardNumber);
			_memoryMapService.SetDtaParam(config, forwardPairs);
		}

		private void UpdateContextAuthorizedNumbers(IDevice device, bool validates)
		{
			var config = device.Config;
			var authorizedNumbers = _memoryMapService.GetDtaParam<TransmitterSmsAuthorizedNumbers>(config);
			var messages = authorizedNumbers.Messages;
			messages.Clear();
			// Refusal is stored as the single marker value; the listed numbers are written only
			// when commands are limited to them, and "any number" is stored as an empty list
			// because loading treats any entry as a restriction.
			if ((RestrictionKind)_restrictionKind.SelectedItem == RestrictionKind.DoNotAccept)
			{
				messages.Add(TransmitterSmsAuthorizedNumbers.DoNotAcceptValue);
			}
			else if ((RestrictionKind)_restrictionKind.SelectedItem == RestrictionKind.FromSelectedNumbers)
			{
				foreach (var item in AuthorizedPhoneNumbers)
				{
					messages.Add(item.PhoneNumber);
				}
			}
			_memoryMapService.SetDtaParam(config, authorizedNumbers);
		}

		private IList<ComboBoxListItemModel> GetComboBoxes(GroupExpanderListItemModel group)
		{
			var result = new List<ComboBoxListItemModel>();
			GetComboBoxes(group, ref result);

			return result;
		}

		/// <summary>
		/// Collects combo boxes depth-first through nested expanders into the shared result list.
		/// </summary>
		private void GetComboBoxes(GroupExpanderListItemModel group, ref List<ComboBoxListItemModel> result)
		{
			foreach (var item in group.Items)
			{
				if (item is GroupExpanderListItemModel subGroup)
				{
					GetComboBoxes(subGroup, ref result);
					continue;
				}

				if (item is ComboBoxListItemModel comboBox)
				{
					result.Add(comboBox);
				}
			}
		}

		public async void AddSmsMessageCustomCommand()
		{
			var smsMessagesLength = SmsMessagesTotalLength;
			// Refuses before opening the dialog if the byte budget is already full.
			if (smsMessagesLength >= _context.ObservableDevice.Counts.SmsMessagesTotal)
			{
				_messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.AllSmsMessagesCustomAreOccupied)));
				return;
			}

			var dialogViewModel = Mvx.IoCProvider.IoCConstruct<AddSmsMessageCustomDialogTransmitterViewModel>();
			dialogViewModel.Title = Resource.AddSmsCustomMessage;

			var smsMessageResult = await _navigationService.Navigate(dialogViewModel);
			if (smsMessageResult == null)
			{
				return;
			}

			// The limit is in UTF-8 bytes for both the stored messages and the new text.
			if (Encoding.UTF8.GetBytes(smsMessageResult.Message).Length + smsMessagesLength > _context.ObservableDevice.Counts.SmsMessagesTotal)
			{
				_messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.AllSmsMessagesCustomAreOccupied)));
				return;
			}

			SmsMessagesCustom.Add(smsMessageResult);
			AddedItem = true;
			SelectedIndexSmsMessage = SmsMessagesCustom.Count - 1;
			// Appends the new message to every status combo box, keeping each current selection.
			UpdateComboBoxItems();
		}

		public async void EditSmsMessageCustomCommand(object element)
		{
			var smsMessage = element as SmsCustomMessageModel;
			if (smsMessage == null)
			{
				return;
			}

			var editingItemIndex = SmsMessagesCustom.IndexOf(smsMessage);

			var dialogViewModel = Mvx.IoCProvider.IoCConstruct<AddSmsMessageCustomDialogTransmitterViewModel>();
			dialogViewModel.Title = Resource.EditSmsCustomMessage;

			var result = await _navigationService.Navigate<SmsCustomMessageModel, SmsCustomMessageModel>(dialogViewModel, SmsMessagesCustom[editingItemIndex]);
			if (result == null)
			{
				return;
			}

			// The budget is checked against the other messages only, in UTF-8 bytes; the new text
			// is counted in UTF-8 bytes as well.
			var smsMessagesLength = SmsMessagesCustom.Except(new[] { SmsMessagesCustom[editingItemIndex] }).Sum(m => Encoding.UTF8.GetBytes(m.Message).Length);
			if (Encoding.UTF8.GetBytes(result.Message).Length + smsMessagesLength > _context.ObservableDevice.Counts.SmsMessagesTotal)
			{
				_messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.AllSmsMessagesCustomAreOccupied)));
				return;
			}

			// Keeps the old text so the edit can be undone if the status byte total overflows.
			var oldMessage = string.Copy(SmsMessagesCustom[editingItemIndex].Message);
			SmsMessagesCustom[editingItemIndex].Message = result.Message;
			// The edited text also changes the size of any status message that selects it. The
			// combo boxes are refilled with the overflow handler muted, the total is checked once,
			// and on overflow the old text is restored and the combo boxes are refilled again.
			noCombosChangeAction = true;
			UpdateComboBoxItems();
			if (GetStatusTotalLength() > _context.ObservableDevice.Counts.SmsStatusMessagesTotal)
			{
				SmsMessagesCustom[editingItemIndex].Message = oldMessage;
				UpdateComboBoxItems();
				_messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.TotalLengthOfStatusMessagesWasExceeded)));
			}
			noCombosChangeAction = false;

			// The header is raised explicitly because editing a message's text does not change the
			// collection.
			await RaisePropertyChanged(() => SmsMessagesCustomHeaderText);
		}

		public async void RemoveSmsMessageCustomCommand(object elements)
		{
			var modelsCollection = ((IEnumerable)elements).Cast<SmsCustomMessageModel>().ToArray();
			var removedIndexes = new List<int>();
			if (modelsCollection.Length != 0)
			{
				var dialogViewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();

				if (!await _navigationService.Navigate<int, bool>(dialogViewModel, modelsCollection.Length))
				{
					return;
				}

				// Positions are taken before any removal and shifted by one to match combo box
				// positions, where 0 is "None".
				removedIndexes = modelsCollection.Select(m => SmsMessagesCustom.IndexOf(m) + 1).ToList();
				foreach (var model in modelsCollection)
				{
					await RemoveSmsMessageCustomCommand(model, false);
				}
			}

			// Runs even when nothing was selected, with an empty list. The combo boxes are
			// refilled and notifications lose events whose message no longer exists.
			UpdateComboBoxItems(removedIndexes);
			UpdateComboBoxSmsNotifications();
		}

		private void UpdateComboBoxSmsNotifications()
		{
			foreach (var item in SmsNotifications)
			{
				// Drops events whose message was removed. The rest of each notification is kept.
				item.SelectedEvents = item.SelectedEvents.Where(e => SmsMessagesCustom.Contains(e.Message)).ToList();
			}
		}

		/// <summary>
		/// Same reselection rule as RemoveSmsForwardCommand. Combo boxes and notifications are
		/// resynchronized only by the bulk command.
		/// </summary>
		public async Task<bool> RemoveSmsMessageCustomCommand(SmsCustomMessageModel smsMessage, bool showRemoveDialog = true)
		{
			if (showRemoveDialog)
			{
				var dialogViewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();

				if (!await _navigationService.Navigate<int, bool>(dialogViewModel, 1))
				{
					return false;
				}
			}

			var index = SmsMessagesCustom.IndexOf(smsMessage);

			SmsMessagesCustom.Remove(smsMessage);
			RemovedItem = true;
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
		/// Rebuilds each status combo box as "None" plus the current custom messages. The selection
		/// follows its message, or falls back to "None".
		/// </summary>
		private void UpdateComboBoxItems(IEnumerable<int> removedIndexes = null)
		{
			var index = 0;
			foreach (var group in StatusMessagesGroup.Items.OfType<GroupExpanderListItemModel>())
			{
				foreach (var comboBox in GetComboBoxes(group))
				{
					var selectedIndex = comboBox.ComboBoxItems.IndexOf (comboBox.SelectedItemObservable);
					// removedIndexes are combo box positions from before the removal. Every
					// removed position at or below the selection shifts it down by one.
					var decrease = removedIndexes == null? 0 : removedIndexes.Count (i => i <= selectedIndex);

					comboBox.ComboBoxItems = comboBox.ComboBoxItems.Take(1).Concat(SmsMessagesCustom).ToList();
					// Example: items [None,A,B,C] with C (3) selected, and A (1) removed. The
					// decrease is 1, so the new index is 2, which is C in [None,B,C]. If the
					// selected message itself was removed, the selection becomes 0 ("None"). An
					// out-of-range result also falls back to 0.
					var newSelectedItemIndex = removedIndexes != null && removedIndexes.Contains(selectedIndex) ? 0 : selectedIndex - decrease >= 0 && selectedIndex - decrease < comboBox.ComboBoxItems.Count ? selectedIndex - decrease : 0;
					comboBox.SelectedItem = comboBox.ComboBoxItems[newSelectedItemIndex ];

					index++;
				}
			}
		}

		/// <summary>
		/// One confirmation for the whole selection, then each notification is removed without a
		/// dialog.
		/// </summary>
		public async void RemoveSmsNotificationsCommand(object elements)
		{
			var modelsCollection = ((IEnumerable)elements).Cast<TransmitterSmsNotificationModel>().ToArray();
			if (modelsCollection.Length != 0)
			{
				var dialogViewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();

				if (!await _navigationService.Navigate<int, bool>(dialogViewModel, modelsCollection.Length))
				{
					return;
				}

				foreach (var model in modelsCollection)
				{
					await RemoveSmsNotificationCommand(model, false);
				}
			}
		}

		/// <summary>
		/// Same reselection rule as RemoveSmsForwardCommand.
		/// </summary>
		public async Task<bool> RemoveSmsNotificationCommand(TransmitterSmsNotificationModel smsNotification, bool showRemoveDialog = true)
		{
			if (showRemoveDialog)
			{
				var dialogViewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();

				if (!await _navigationService.Navigate<int, bool>(dialogViewModel, 1))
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
		/// Capped by the device's notification count. The dialog receives the custom message list
		/// to choose messages from.
		/// </summary>
		public async void AddSmsNotificationCommand()
		{
			if (SmsNotifications.Count >= _context.ObservableDevice.Counts.SmsNotifications)
			{
				_messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.AllSmsNotificationsAreOccupied)));
				return;
			}

			var dialogViewModel = Mvx.IoCProvider.IoCConstruct<AddTransmitterSmsNotificationDialogViewModel>();
			dialogViewModel.Title = Resource.AddSmsNotification;

			var smsNotificationResult = await _navigationService.Navigate(dialogViewModel, (IList<SmsCustomMessageModel>)SmsMessagesCustom);
			if (smsNotificationResult == null)
			{
				return;
			}

			SmsNotifications.Add(smsNotificationResult);
			AddedItem = true;
			SelectedIndexSmsNotification = SmsNotifications.Count - 1;
		}

		public async void EditSmsNotificationCommand(object element)
		{
			var smsNotification = element as TransmitterSmsNotificationModel;
			if (smsNotification == null)
			{
				return;
			}

			var editingItemIndex = SmsNotifications.IndexOf(smsNotification);

			var dialogViewModel = Mvx.IoCProvider.IoCConstruct<AddTransmitterSmsNotificationDialogViewModel>();
			dialogViewModel.Title = Resource.EditSmsNotification;
			// Prefills the dialog with the existing notification before navigating.
			dialogViewModel.InitWith(SmsNotifications[editingItemIndex]);

			var result = await _navigationService
				.Navigate<IList<SmsCustomMessageModel>, TransmitterSmsNotificationModel>(dialogViewModel, (IList<SmsCustomMessageModel>)SmsMessagesCustom);
			if (result == null)
			{
				return;
			}

			// Copies the result into the existing notification, so its position, and with it the
			// saved PhoneNumberIndex, stays the same.
			SmsNotifications[editingItemIndex].SelectedEvents = result.SelectedEvents;
			SmsNotifications[editingItemIndex].PhoneNumber = result.PhoneNumber;
		}

		#endregion
	}
}
