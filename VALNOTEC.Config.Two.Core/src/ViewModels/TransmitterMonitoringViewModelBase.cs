/*
 * Base for transmitter monitoring pages that differ by MonitoringType; a subclass supplies the
 * type, a predicate for whether an event starts checked, and an action that applies a checkbox
 * state to an event. Initialize builds a checkbox tree from the device's monitoring event groups,
 * and in installer mode it makes every item read-only and hides the security group. In the
 * security group, choosing Custom in the encryption key combo box opens a dialog whose result is
 * stored in EncryptionKeyValue. SynchronizeEvents hands each checkbox state to SetEvent, while
 * ViewAppearing and BeforeNavigate refresh labels and visibility.
 */
using VALNOTEC.Config.Two.Core.Models;
using VALNOTEC.Config.Two.Core.Utils;
using Application.Core.DataContext;
using Application.Core.Domain.Connection;
using Application.Core.Models;
using Application.Core.Models.MonitoringEvent;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VALNOTEC.Config.Two.Core.Messages;
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public abstract class TransmitterMonitoringViewModelBase : BaseViewModel, IEventsSynchronizer
    {
        #region Properties

        protected readonly string DefaultKey = "000102030405060708090A0B0C0D0E0F101112131415161718191A1B1C1D1E1";

        private GroupListItemModel _eventsGroup = new GroupListItemModel { Text = Resource.Events };
        private GroupListItemModel _securityGroup = new GroupListItemModel { Text = Resource.Security };
        /// <summary>
        /// Combo box with a factory and a custom choice; AddActions attaches the handler that
        /// reacts to its selection.
        /// </summary>
        protected readonly ComboBoxListItemModel EncryptionKey = new ComboBoxListItemModel
        {
            Text = Resource.EncryptionKey,
            ComboBoxItems = new List<object> { Resource.Factory, Resource.Custom },
            ExtraData = "ENCRYPTION"
        };
        private bool _isIntallerMode;
        private bool _isVisible;
        /// <summary>
        /// While true, selection changes of EncryptionKey are ignored; this class only reads the
        /// flag, so whoever calls Initialize decides when it is set.
        /// </summary>
        protected bool Initializing;
        /// <summary>
        /// Holds the key returned by the dialog; empty means no custom key, and any non-custom
        /// selection clears it.
        /// </summary>
        protected string EncryptionKeyValue;
        protected readonly IDataContext _context;
        protected MonitoringHelper _monitoringHelper;

        /// <summary>
        /// Used only to pick the encryption dialog title: Sms gives the SMS title, and any other
        /// value gives the TCP title.
        /// </summary>
        protected abstract MonitoringType Type { get; }

        /// <summary>
        /// Called once for each qualifying event in AddSubGroupsAndEvents to decide whether its
        /// checkbox starts checked.
        /// </summary>
        protected abstract Func<TransmitterMonitoringEventModel, bool> IsEventSelected { get; }

        /// <summary>
        /// Receives one SetMonitoringEventModel for each event checkbox from SynchronizeEvents.
        /// </summary>
        protected abstract Action<SetMonitoringEventModel> SetEvent { get; }

        public GroupListItemModel EventsGroup
        {
            get { return _eventsGroup; }
            set { SetProperty(ref _eventsGroup, value); }
        }

        public GroupListItemModel SecurityGroup
        {
            get { return _securityGroup; }
            set { SetProperty(ref _securityGroup, value); }
        }

        public bool IsIntallerMode
        {
            get { return _isIntallerMode; }
            set { SetProperty(ref _isIntallerMode, value); }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set { SetProperty(ref _isVisible, value); }
        }

        public int SynchronizeOrder => 0;

        /// <summary>
        /// Search reads this, so the page adds results only while IsVisible is true; nothing in
        /// this class sets IsVisible.
        /// </summary>
        public bool IsShown => IsVisible;

        protected enum MonitoringType
        {
            TcpIp,
            Sms
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Only search and left-menu messages are subscribed here, with strong references.
        /// Initialize is not subscribed, so the event tree is built only when Initialize is called.
        /// </summary>
        protected TransmitterMonitoringViewModelBase(IDataContext context)
        {
            _context = context;
            _monitoringHelper = new MonitoringHelper(context.ObservableDevice);
            EncryptionKeyValue = string.Empty;
            InitializeGroups();
            AddActions();
            _subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<LeftMenuItemsChangedMessage>(LeftMenuItemsChanged, MvxReference.Strong));
        }

        #endregion

        #region Private methods

        private void LeftMenuItemsChanged(LeftMenuItemsChangedMessage message)
        {
            ViewAppearing();
        }

        private void AddActions()
        {
            // The comparison goes through string interpolation, so a null SelectedItem becomes an
            // empty string and takes the else branch, clearing the key just as choosing Factory
            // does.
            EncryptionKey.ChangeStateAction = () =>
            {
                if (Initializing)
                {
                    return;
                }

                if ($"{EncryptionKey.SelectedItem}" == Resource.Custom)
                {
                    // AddEncryptionKey is async void: it returns at its first await, and
                    // EncryptionKeyValue changes only after the dialog's result arrives.
                    AddEncryptionKey();
                }
                else
                {
                    EncryptionKeyValue = string.Empty;
                }
            };
        }

        #endregion

        #region Commands

        /// <summary>
        /// Replaces the security group's item list with a list holding only the encryption key
        /// combo box.
        /// </summary>
        private void InitializeGroups()
        {
            SecurityGroup.Items = new List<ListItemModel>
            {
                EncryptionKey
            };
        }

        public void EditConnectionChannelsCommand()
        {
            _messenger.Publish(new ShowConnectionChannelsDialogMessage(this));
        }

        #endregion

        /// <summary>
        /// Recomputes each event checkbox's label and visibility from MonitoringHelper and shows a
        /// main group when expanded only if something in it counts as visible.
        /// </summary>
        protected void UpdateGroupsVisibility()
        {
            foreach (var mainGroup in EventsGroup.Items.OfType<MonitoringGroupListItemModel>())
            {
                var visibleCount = 0;
                foreach (var checkBox in mainGroup.GetAllCheckBoxes())
                {
                    // Checkboxes without a transmitter event keep their state and do not add to
                    // visibleCount.
                    if (checkBox.ExtraData is TransmitterMonitoringEventModel monitoringEvent)
                    {
                        var monitoringEventControlName =
                            _monitoringHelper.GetMonitoringEventControlName(monitoringEvent, false,
                                out var visible);
                        checkBox.Text = monitoringEventControlName;
                        checkBox.IsVisibleExpanded = visible;
                        checkBox.IsVisible = visible;
                        checkBox.ChangeStateAction?.Invoke();

                        if (visible)
                        {
                            visibleCount++;
                        }
                    }
                }

                // Each subgroup adds one unconditionally, so a main group with any subgroup always
                // stays visible when expanded.
                foreach (var subGroup in mainGroup.GetAllSubGroups())
                {
                    subGroup.ChangeStateAction?.Invoke();

                    visibleCount++;
                }

                mainGroup.IsVisibleExpanded = visibleCount > 0;
            }
        }

        /// <summary>
        /// Refreshes visibility before navigation and always returns true, so navigation is never
        /// blocked here.
        /// </summary>
        public override async Task<bool> BeforeNavigate()
        {
            UpdateGroupsVisibility();

            return true;
        }

        /// <summary>
        /// Only item labels and visibility are refreshed; the page's own IsVisible is left
        /// unchanged.
        /// </summary>
        public override void ViewAppearing()
        {
            base.ViewAppearing();

            UpdateGroupsVisibility();
        }

        private async void AddEncryptionKey()
        {
            // The dialog view model is built through the MvvmCross IoC provider, and navigation
            // returns the entered string.
            var viewModel = Mvx.IoCProvider.IoCConstruct<AddEncryptionKeyDialogViewModel>();
            viewModel.Title = Type == MonitoringType.Sms
                ? Resource.SmsEncryptionKey
                : Resource.TcpEncryptionKey;
            var value = await _navigationService.Navigate<string>(viewModel);
            // A null result keeps the previously stored key; for example, with an existing key the
            // key is kept and Custom stays selected.
            EncryptionKeyValue = value ?? EncryptionKeyValue;
            // The combo reverts to Factory only when the result is null and no key is stored. An
            // empty-string result is not null, so it replaces the key and leaves Custom selected.
            if (value == null && string.IsNullOrEmpty(EncryptionKeyValue))
            {
                EncryptionKey.SelectedItem = Resource.Factory;
            }
        }

        private void Search(SearchMessage message)
        {
            if (!IsShown)
            {
                return;
            }

            var searchedElementsGroup = new SearchedElementsGroup
            {
                Header = Title
            };
            // Security matches are added before event matches, so they come first in the single
            // results section.
            SearchAssistant.AddGroup(this, _securityGroup, searchedElementsGroup, message.SearchText);
            SearchAssistant.AddGroup(this, _eventsGroup, searchedElementsGroup, message.SearchText);
            message.SearchElementsGroups.Add(searchedElementsGroup);
        }

        /// <summary>
        /// Unlike the handler for the reset flag, this never touches Initializing, so combo changes
        /// during a rebuild are filtered only if a caller sets that flag.
        /// </summary>
        protected virtual void Initialize(NewConfigurationMessage message)
        {
            IsIntallerMode = _context.CurrentContext.AuthorizationType == AuthorizationType.Installer;

            // In installer mode the encryption key settings are hidden, and every group and
            // checkbox below is read-only and inactive.
            SecurityGroup.IsVisible = !IsIntallerMode;
            EventsGroup.Items.Clear();
            foreach (var monitoringEventGroup in _context.ObservableDevice.MonitoringEventGroups)
            {
                var mainGroup = new MonitoringGroupListItemModel
                {
                    Id = (int) monitoringEventGroup.Id,
                    Text = monitoringEventGroup.Name,
                    Info = monitoringEventGroup.Description,
                    IsReadOnly = IsIntallerMode,
                    IsInactive = IsIntallerMode
                };
                AddSubGroupsAndEvents(mainGroup, monitoringEventGroup);
                if (mainGroup.Items.Count > 0)
                {
                    mainGroup.CreateSubItemsActions();
                    foreach (var subGroup in mainGroup.GetAllSubGroups())
                    {
                        subGroup.UpdateToggleText();
                    }
                    EventsGroup.Items.Add(mainGroup);
                }
            }
        }

        /// <summary>
        /// Fills a group item recursively: first its subgroups, depth first, each kept only if it
        /// ends up with children; then a checkbox for each transmitter event with IsMonitoringEvent
        /// set.
        /// </summary>
        private void AddSubGroupsAndEvents(ListItemModel mainGroup, MonitoringEventGroupModel monitoringEventGroup)
        {
            foreach (var subGroup in monitoringEventGroup.SubGroups)
            {
                var subGroupItem = new MonitoringGroupListItemModel
                {
                    Id = (int) subGroup.Id,
                    Text = subGroup.Name,
                    Parent = mainGroup,
                    IsReadOnly = IsIntallerMode,
                    IsInactive = IsIntallerMode
                };
                // A checked subgroup marks its parent checked through SetCheckedWithNoActions; the
                // as-cast skips this when the parent is not a MonitoringGroupListItemModel.
                if (subGroupItem.CheckedObservable)
                {
                    (subGroupItem.Parent as MonitoringGroupListItemModel)?.SetCheckedWithNoActions(subGroupItem
                        .CheckedObservable);
                }

                AddSubGroupsAndEvents(subGroupItem, subGroup);
                if (subGroupItem.Items.Count > 0)
                {
                    mainGroup.Items.Add(subGroupItem);
                }
            }

            foreach (var monitoringEvent in monitoringEventGroup.MonitoringEvents)
            {
                // Non-transmitter events and events that are not monitoring events get no
                // checkbox.
                if (monitoringEvent is TransmitterMonitoringEventModel monitoringEventModel && monitoringEvent.IsMonitoringEvent)
                {
                    var monitoringEventItem = new CheckableListItemModel
                    {
                        Id = (int) monitoringEvent.DeviceEvent.Id,
                        Text = monitoringEvent.Name,
                        Parent = mainGroup,
                        ExtraData = monitoringEvent,
                        IsReadOnly = IsIntallerMode,
                        IsInactive = IsIntallerMode,
                        CheckedObservable = IsEventSelected.Invoke(monitoringEventModel)
                    };
                    if (monitoringEventItem.CheckedObservable)
                    {
                        (monitoringEventItem.Parent as MonitoringGroupListItemModel)?.SetCheckedWithNoActions(
                            monitoringEventItem
                                .CheckedObservable);
                    }

                    // The helper's label replaces the plain event name, and its visible flag sets
                    // IsVisibleExpanded; IsVisible is left for UpdateGroupsVisibility.
                    var monitoringEventControlName =
                        _monitoringHelper.GetMonitoringEventControlName(monitoringEvent, false,
                            out var visible);
                    monitoringEventItem.Text = monitoringEventControlName;
                    monitoringEventItem.IsVisibleExpanded = visible;

                    mainGroup.Items.Add(monitoringEventItem);
                }
            }
        }

        /// <summary>
        /// Sends the current state of every checkbox in the tree to PrepareEvent. Checkboxes
        /// without a transmitter event yield null and are skipped there.
        /// </summary>
        public void SynchronizeEvents()
        {
            foreach (var mainGroup in EventsGroup.Items.OfType<MonitoringGroupListItemModel>())
            {
                foreach (var checkBox in mainGroup.GetAllCheckBoxes())
                {
                    var isSelected = checkBox.CheckedObservable;
                    var monitoringEvent = checkBox.ExtraData as TransmitterMonitoringEventModel;
                    PrepareEvent(monitoringEvent, isSelected);
                }
            }
        }

        private void PrepareEvent(TransmitterMonitoringEventModel monitoringEvent, bool isSelected)
        {
            if (monitoringEvent == null)
            {
                return;
            }

            // Wraps the event and its checkbox state in a SetMonitoringEventModel and passes it to
            // the subclass action, which decides how the selection is applied.
            var setDeviceEventModel = new SetMonitoringEventModel
            {
                MonitoringEventModel = monitoringEvent,
                IsSelected = isSelected
            };
            SetEvent.Invoke(setDeviceEventModel);
        }
    }
}
