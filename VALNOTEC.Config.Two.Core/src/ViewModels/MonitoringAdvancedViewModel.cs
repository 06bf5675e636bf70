/*
 * Shows a checkbox tree of the device's monitoring event groups in which only transmitter events
 * flagged as skip-initial-state events appear, each checkbox telling whether that event's initial
 * state is skipped. A NewConfigurationMessage runs Initialize, which rebuilds the tree from the
 * data context. ViewAppearing and BeforeNavigate refresh labels and visibility through
 * UpdateGroupsVisibility, and SynchronizeEvents writes the checkbox states back into the event
 * models. Search adds the tree to search results only while the page is visible, and the page
 * counts as visible only when the device has at least one monitoring channel.
 */
using VALNOTEC.Config.Two.Core.Messages;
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
using MvvmCross.Plugin.Messenger;
using System.Linq;
using System.Threading.Tasks;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class MonitoringAdvancedViewModel : BaseViewModel, IEventsSynchronizer
    {
        #region Properties

        /// <summary>
        /// Root of the tree: its Items get one MonitoringGroupListItemModel per non-empty device
        /// event group, and each Initialize clears and refills them.
        /// </summary>
        private GroupListItemModel _eventsGroup = new GroupListItemModel { Text = Resource.SkipInitialStates };
        private bool _isIntallerMode;
        private bool _isVisible;
        /// <summary>
        /// Set to true for the duration of Initialize and reset when it finishes.
        /// </summary>
        protected bool Initializing;
        protected string EncryptionKeyValue;
        protected readonly IDataContext _context;
        protected MonitoringHelper _monitoringHelper;
        public override string Title => Resource.InitialStates;

        public GroupListItemModel EventsGroup
        {
            get { return _eventsGroup; }
            set { SetProperty(ref _eventsGroup, value); }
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

        /// <summary>
        /// Search reads this, so the page adds search results only while IsVisible is true.
        /// </summary>
        public bool IsShown => IsVisible;

        public int SynchronizeOrder => 0;
        #endregion

        #region Constructors

        /// <summary>
        /// The handlers are subscribed with strong references, so they keep firing for as long as
        /// the tokens in _subscriptionTokens are held.
        /// </summary>
        public MonitoringAdvancedViewModel(IDataContext context)
        {
            _context = context;
            _monitoringHelper = new MonitoringHelper(context.ObservableDevice);
            EncryptionKeyValue = string.Empty;
            _subscriptionTokens.Add(_messenger.Subscribe<NewConfigurationMessage>(Initialize, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<LeftMenuItemsChangedMessage>(LeftMenuItemsChanged, MvxReference.Strong));
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Builds one results section headed by the page title and passes the events tree and the
        /// search text to SearchAssistant.AddGroup to fill it; the section is appended to the
        /// message whatever AddGroup put into it.
        /// </summary>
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
            SearchAssistant.AddGroup(this, _eventsGroup, searchedElementsGroup, message.SearchText);
            message.SearchElementsGroups.Add(searchedElementsGroup);
        }

        /// <summary>
        /// A change in the left menu is handled the same way as the page reappearing, so IsVisible
        /// and the checkbox labels are computed again.
        /// </summary>
        private void LeftMenuItemsChanged(LeftMenuItemsChangedMessage message)
        {
            ViewAppearing();
        }

        #endregion

        #region Public

        /// <summary>
        /// Refreshes labels and visibility before navigation and always returns true, so this page
        /// never blocks navigation.
        /// </summary>
        public override async Task<bool> BeforeNavigate()
        {
            UpdateGroupsVisibility();

            return true;
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();

            // With zero monitoring channels the page counts as hidden, which also keeps it out of
            // search results.
            IsVisible = _context.ObservableDevice.MonitoringChannels.Count > 0;

            UpdateGroupsVisibility();
        }

        public void EditConnectionChannelsCommand()
        {
            _messenger.Publish(new ShowConnectionChannelsDialogMessage(this));
        }

        /// <summary>
        /// Recomputes each event checkbox's label and visibility from MonitoringHelper, because
        /// these can change after Initialize built the tree, then decides whether each top-level
        /// group shows when expanded.
        /// </summary>
        protected void UpdateGroupsVisibility()
        {
            foreach (var mainGroup in EventsGroup.Items.OfType<MonitoringGroupListItemModel>())
            {
                var visibleCount = 0;
                foreach (var checkBox in mainGroup.GetAllCheckBoxes())
                {
                    if (checkBox.ExtraData is TransmitterMonitoringEventModel monitoringEvent)
                    {
                        var monitoringEventControlName =
                            _monitoringHelper.GetMonitoringEventControlName(monitoringEvent, false,
                                out var visible);
                        checkBox.Text = monitoringEventControlName;
                        checkBox.IsVisibleExpanded = visible;
                        checkBox.IsVisible = visible;
                        // Runs the item's own change action, if one is set, after its text and
                        // visibility are updated.
                        checkBox.ChangeStateAction?.Invoke();

                        if (visible)
                        {
                            visibleCount++;
                        }
                    }
                }

                // Every subgroup adds one whatever its contents, so a main group with any subgroup
                // stays visible; for example, two hidden checkboxes plus one subgroup give
                // visibleCount 1, and IsVisibleExpanded becomes true.
                foreach (var subGroup in mainGroup.GetAllSubGroups())
                {
                    subGroup.ChangeStateAction?.Invoke();

                    visibleCount++;
                }

                mainGroup.IsVisibleExpanded = visibleCount > 0;
            }
        }

        protected virtual void Initialize(NewConfigurationMessage message)
        {
            Initializing = true;

            // Recomputed from the current authorization on every new configuration.
            IsIntallerMode = _context.CurrentContext.AuthorizationType == AuthorizationType.Installer;

            // Clearing first makes a repeated configuration message replace the tree instead of
            // adding to it.
            EventsGroup.Items.Clear();
            foreach (var monitoringEventGroup in _context.ObservableDevice.MonitoringEventGroups)
            {
                var mainGroup = new MonitoringGroupListItemModel
                {
                    Id = (int) monitoringEventGroup.Id,
                    Text = monitoringEventGroup.Name,
                    Info = monitoringEventGroup.Description
                };
                AddSubGroupsAndEvents(mainGroup, monitoringEventGroup);
                // Groups that end up with no qualifying events and no non-empty subgroups are
                // dropped. Sub-item actions and subgroup toggle text are set up only after every
                // child exists, so they work on the complete subtree.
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

            Initializing = false;
        }

        /// <summary>
        /// Fills a group item recursively: first its subgroups, depth first, each kept only if it
        /// ends up with children; then a checkbox for each transmitter event flagged
        /// IsSkipInitialStateEvent.
        /// </summary>
        private void AddSubGroupsAndEvents(ListItemModel mainGroup, MonitoringEventGroupModel monitoringEventGroup)
        {
            foreach (var subGroup in monitoringEventGroup.SubGroups)
            {
                var subGroupItem = new MonitoringGroupListItemModel
                {
                    Id = (int) subGroup.Id,
                    Text = subGroup.Name,
                    Parent = mainGroup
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
                // Other event types, and transmitter events not flagged for skipping, get no
                // checkbox.
                if (monitoringEvent is TransmitterMonitoringEventModel monitoringEventModel &&
                    monitoringEventModel.IsSkipInitialStateEvent)
                {
                    // The checkbox starts from the event's current IsSkipInitialState, the same
                    // property SynchronizeEvents later writes.
                    var monitoringEventItem = new CheckableListItemModel
                    {
                        Id = (int) monitoringEvent.DeviceEvent.Id,
                        Text = monitoringEvent.Name,
                        Parent = mainGroup,
                        ExtraData = monitoringEvent,
                        CheckedObservable = monitoringEventModel.IsSkipInitialState
                    };
                    if (monitoringEventItem.CheckedObservable)
                    {
                        (monitoringEventItem.Parent as MonitoringGroupListItemModel)?.SetCheckedWithNoActions(
                            monitoringEventItem
                                .CheckedObservable);
                    }

                    // The helper's label replaces the plain event name set above; IsVisible itself
                    // is left for UpdateGroupsVisibility to set.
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
        /// Copies every checkbox state in the tree into IsSkipInitialState of its event model. A
        /// checkbox without a transmitter event yields null, and PrepareEvent ignores it.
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

            monitoringEvent.IsSkipInitialState = isSelected;
        }

        #endregion
    }
}
