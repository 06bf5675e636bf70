/*
 * Base for monitoring pages. It turns the device's monitoring event groups into a tree of group
 * and checkbox items, keeps their labels and visibility current, and writes checkbox states back
 * into the event models. Subclasses supply the channel type, the predicate that marks an event as
 * already selected, and the action that stores a selection. Initialize rebuilds the tree,
 * UpdateGroupsVisibility refreshes it, and SynchronizeEvents pushes states through SetEvent. A
 * custom encryption key is kept in EncryptionKeyValue, where empty means the factory key, and the
 * Initializing flag stops programmatic selection from opening the key dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Application.Core.DataContext;
using Application.Core.Domain.Connection;
using Application.Core.Domain.MonitoringEvent;
using Application.Core.Models;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Models;
using VALNOTEC.Config.Two.Core.Utils;
using MvvmCross;

namespace VALNOTEC.Config.Two.Core.ViewModels
{

    public abstract class MonitoringViewModelBase : BaseViewModel, IEventsSynchronizer
    {
        /// <summary>
        /// Subclasses compare the stored key with this value: a match selects Factory and leaves
        /// EncryptionKeyValue empty, and an empty EncryptionKeyValue is written back as this value.
        /// </summary>
        protected readonly string DefaultKey = "000102030405060708090A0B0C0D0E0F101112131415161718191A1B1C1D1E1";

        private GroupListItemModel _eventsGroup = new GroupListItemModel { Text = Resource.Events };

        public GroupListItemModel EventsGroup
        {
            get => _eventsGroup;
            set => SetProperty(ref _eventsGroup, value);
        }

        private GroupListItemModel _securityGroup = new GroupListItemModel { Text = Resource.Security };

        public GroupListItemModel SecurityGroup
        {
            get => _securityGroup;
            set => SetProperty(ref _securityGroup, value);
        }

        /// <summary>
        /// The selected entry is later compared by its text with Resource.Custom, so any entry
        /// other than Custom behaves as Factory.
        /// </summary>
        protected readonly ComboBoxListItemModel EncryptionKey = new ComboBoxListItemModel
        {
            Text = Resource.EncryptionKey,
            ComboBoxItems = new List<object> { Resource.Factory, Resource.Custom },
            ExtraData = "ENCRYPTION"
        };

        private bool _isIntallerMode;
        public bool IsIntallerMode
        {
            get => _isIntallerMode;
            set => SetProperty(ref _isIntallerMode, value);
        }

        private bool _isVisible;
        public bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }

        public int SynchronizeOrder => 0;

        public bool IsShown => IsVisible;

        /// <summary>
        /// Subclasses set this around their Initialize, so assigning SelectedItem from the stored
        /// key does not run the change action and open the key dialog.
        /// </summary>
        protected bool Initializing;

        /// <summary>
        /// Empty means the factory key; subclasses turn empty into DefaultKey when they write the
        /// configuration.
        /// </summary>
        protected string EncryptionKeyValue;

        protected readonly IDataContext _context;
        protected MonitoringHelper _monitoringHelper;

        protected abstract MonitoringType Type { get; }
        protected abstract Func<TalrolorMonitoringEventModel, bool> IsEventSelected { get; }
        protected abstract Action<SetMonitoringEventModel> SetEvent { get; }

        protected MonitoringViewModelBase(IDataContext context)
        {

            _context = context;

            _monitoringHelper = new MonitoringHelper(context.ObservableDevice);

            EncryptionKeyValue = string.Empty;

            InitializeGroups();

            AddActions();

            _subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search));
            _subscriptionTokens.Add(_messenger.Subscribe<LeftMenuItemsChangedMessage>(LeftMenuItemsChanged));
        }

        private void LeftMenuItemsChanged(LeftMenuItemsChangedMessage message)
        {
            ViewAppearing();
        }

        private void AddActions()
        {
            EncryptionKey.ChangeStateAction = () =>
            {
                if (Initializing) return;
                // string.Format turns a null SelectedItem into an empty string, so having no
                // selection takes the else branch and clears the custom key.
                if (string.Format("{0}", EncryptionKey.SelectedItem) == Resource.Custom)
                    AddEncryptionKey();
                else
                    EncryptionKeyValue = string.Empty;
            };
        }

        private void InitializeGroups()
        {
            SecurityGroup.Items = new List<ListItemModel>
            {
                EncryptionKey
            };

        }

        /// <summary>
        /// Only publishes a message that carries this page, so the code that receives it can refer
        /// back to this page.
        /// </summary>
        public async void EditConnectionChannelsCommand()
        {
            _messenger.Publish(new ShowConnectionChannelsDialogMessage(this));
        }

        /// <summary>
        /// For each top-level group, refreshes every checkbox's label and visibility through the
        /// helper and re-runs its change action. Subgroups always count as visible, so a group with
        /// any subgroup stays expanded. Example: two hidden checkboxes plus one subgroup give
        /// visibleCount 1, so IsVisibleExpanded is true; two hidden checkboxes and no subgroup give
        /// 0, so it is false.
        /// </summary>
        protected void UpdateGroupsVisibility()
        {
            foreach (var monitoringGroup in EventsGroup.Items.OfType<MonitoringGroupListItemModel>())
            {
                var visibleCount = 0;
                foreach (var checkboxItem in monitoringGroup.GetAllCheckBoxes())
                {
                    if (checkboxItem.ExtraData is TalrolorMonitoringEventModel monitoringEventModel)
                    {
                        var text = _monitoringHelper.GetMonitoringEventControlName(monitoringEventModel, false, out var isVisible);
                        checkboxItem.Text = text;
                        checkboxItem.IsVisibleExpanded = isVisible;
                        checkboxItem.IsVisible = isVisible;
                        // Runs after the text and visibility are updated; items without an action
                        // are skipped.
                        checkboxItem.ChangeStateAction?.Invoke();
                        if (isVisible) visibleCount++;
                    }
                }
                foreach (var subGroup in monitoringGroup.GetAllSubGroups())
                {
                    subGroup.ChangeStateAction?.Invoke();
                    visibleCount++;
                }
                monitoringGroup.IsVisibleExpanded = visibleCount > 0;
            }
        }

        /// <summary>
        /// Refreshes labels and visibility before leaving the page, and never blocks navigation.
        /// </summary>
        public override async Task<bool> BeforeNavigate()
        {
            UpdateGroupsVisibility();
            return true;
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            UpdateGroupsVisibility();
        }

        /// <summary>
        /// A non-null result replaces the stored key. A null result keeps the previous custom key,
        /// and if there is none, the selector falls back to Factory so it does not show Custom with
        /// an empty key.
        /// </summary>
        private async void AddEncryptionKey()
        {
            var addEncryptionKeyDialogViewModel = Mvx.IoCProvider.IoCConstruct<AddEncryptionKeyDialogViewModel>();
            addEncryptionKeyDialogViewModel.Title = Type == MonitoringType.Sms ? Resource.SmsEncryptionKey : Resource.TcpEncryptionKey;
            var newKey = await _navigationService.Navigate<string>(addEncryptionKeyDialogViewModel);
            EncryptionKeyValue = newKey ?? EncryptionKeyValue;
            if (newKey == null && string.IsNullOrEmpty(EncryptionKeyValue))
                EncryptionKey.SelectedItem = Resource.Factory;

        }

        private void Search(SearchMessage message)
        {
            // Hidden pages add nothing to search results.
            if (!IsShown) return;
            SearchedElementsGroup searchedElementsGroup = new SearchedElementsGroup
            {
                Header = Title
            };
            // Security items are searched before event items, and both land in one result group
            // headed by the page title.
            SearchAssistant.AddGroup(this, SecurityGroup, searchedElementsGroup, message.SearchText);
            SearchAssistant.AddGroup(this, EventsGroup, searchedElementsGroup, message.SearchText);
            message.SearchElementsGroups.Add(searchedElementsGroup);
        }

        /// <summary>
        /// Rebuilds from scratch: existing event items are cleared, then one top-level group is
        /// added per device event group, except groups that end up with no items. Installer
        /// authorization hides the security group.
        /// </summary>
        protected virtual void Initialize(NewConfigurationMessage message)
        {
            IsIntallerMode = _context.CurrentContext.AuthorizationType == AuthorizationType.Installer;
            SecurityGroup.IsVisible = !IsIntallerMode;
            EventsGroup.Items.Clear();

            foreach (var monitoringEventGroup in _context.ObservableDevice.MonitoringEventGroups)
            {
                MonitoringGroupListItemModel mainGroup = new MonitoringGroupListItemModel
                {
                    Id = monitoringEventGroup.Id,
                    Text = monitoringEventGroup.Name,
                    Info = monitoringEventGroup.Description
                };

                AddSubGroupsAndEvents(mainGroup, monitoringEventGroup);

                // Empty groups are dropped, so CreateSubItemsActions and UpdateToggleText run only
                // on groups that are kept.
                if (mainGroup.Items.Count > 0)
                {
                    mainGroup.CreateSubItemsActions();

                    foreach (var monitoringGroup in mainGroup.GetAllSubGroups())
                    {
                        monitoringGroup.UpdateToggleText();
                    }

                    EventsGroup.Items.Add(mainGroup);
                }
            }
        }

        /// <summary>
        /// Recursive. Subgroups are added before events, so within a group the subgroups come
        /// before the checkboxes. A subgroup is kept only if its own recursion produced items,
        /// which removes branches with no qualifying events. A checked child marks its parent group
        /// checked without running the parent's actions.
        /// </summary>
        private void AddSubGroupsAndEvents(ListItemModel mainGroup, MonitoringEventGroupModel monitoringEventGroup)
        {
            foreach (var subGroup in monitoringEventGroup.SubGroups)
            {
                MonitoringGroupListItemModel itemGroup = new MonitoringGroupListItemModel
                {
                    Id = subGroup.Id,
                    Text = subGroup.Name,
                    Parent = mainGroup
                };
                if (itemGroup.CheckedObservable && itemGroup.Parent is MonitoringGroupListItemModel parentMonitoringGroup)
                {
                    parentMonitoringGroup.SetCheckedWithNoActions(itemGroup.CheckedObservable);
                }

                AddSubGroupsAndEvents(itemGroup, subGroup);

                if (itemGroup.Items.Count > 0)
                    mainGroup.Items.Add(itemGroup);
            }

            foreach (var monitoringEvent in monitoringEventGroup.MonitoringEvents)
            {
                // Only TALROLOR events marked as monitoring events become checkboxes; all others are
                // skipped.
                if (!(monitoringEvent is TalrolorMonitoringEventModel talrolorMonitoringEvent) || !monitoringEvent.IsMonitoringEvent) continue;
                CheckableListItemModel checkableItem = new CheckableListItemModel
                {
                    Id = monitoringEvent.DeviceEvent.Id,
                    Text = monitoringEvent.Name,
                    Parent = mainGroup,
                    ExtraData = monitoringEvent,
                    CheckedObservable = IsEventSelected(talrolorMonitoringEvent)
                };
                if (checkableItem.CheckedObservable && checkableItem.Parent is MonitoringGroupListItemModel parentMonitoringGroup)
                {
                    parentMonitoringGroup.SetCheckedWithNoActions(checkableItem.CheckedObservable);
                }

                // Sets the label and expanded visibility only; IsVisible is left unchanged until
                // UpdateGroupsVisibility sets both.
                string text = _monitoringHelper.GetMonitoringEventControlName(monitoringEvent, false, out bool isVisbile);
                checkableItem.Text = text;
                checkableItem.IsVisibleExpanded = isVisbile;
                mainGroup.Items.Add(checkableItem);
            }
        }

        /// <summary>
        /// Writes every checkbox's current state into its event, unchecked ones included, so a
        /// deselection is stored as well; items whose ExtraData is not a TALROLOR event are ignored
        /// by PrepareEvent.
        /// </summary>
        public void SynchronizeEvents()
        {
            foreach (var monitoringGroup in EventsGroup.Items.OfType<MonitoringGroupListItemModel>())
            {
                foreach (var checkboxItem in monitoringGroup.GetAllCheckBoxes())
                {
                    var isSelected = checkboxItem.CheckedObservable;
                    var monitoringEvent = checkboxItem.ExtraData as TalrolorMonitoringEventModel;
                    PrepareEvent(monitoringEvent, isSelected);
                }
            }
        }

        private void PrepareEvent(TalrolorMonitoringEventModel monitoringEvent, bool isSelected)
        {
            if (monitoringEvent == null)
                return;
            var model = new SetMonitoringEventModel
            {
                MonitoringEventModel = monitoringEvent,
                IsSelected = isSelected
            };
            SetEvent(model);

        }

        protected enum MonitoringType
        {
            TcpIp,
            Sms
        }
    }
}
