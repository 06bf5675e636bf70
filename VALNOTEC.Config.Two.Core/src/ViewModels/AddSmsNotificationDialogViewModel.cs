/*
 * Drives a dialog that picks a phone number and the device monitoring events that should send an
 * SMS to it, and returns them as an SmsNotificationModel. Prepare turns the device's monitoring
 * event groups into a tree of checkable list items, pre-ticking them from _basedOn when InitWith
 * ran first. Initialize puts the phone number box on screen and revalidates it whenever its state
 * changes. AddCommand walks the same tree back into a DeviceEventsSelectionList and closes the
 * dialog with it. Group labels are kept current by walking Parent links upward whenever a node's
 * state changes.
 */
using Application.Core.DataContext;
using Application.Core.Domain.Device.Events;
using Application.Core.Domain.Monitoring.MonitoringEvent;
using Application.Core.Domain.Sms;
using Application.Core.Models;
using Application.Core.Models.MonitoringEvent;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.ObservableDevice;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ListItemModel = Application.Core.MvvmApp.Models.ListModels.ListItemModel;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class AddSmsNotificationDialogViewModel : BaseDialogViewModel<ISmsNotification, SmsNotificationModel>
    {
        private IList<ListItemModel> _phoneNumberGroup;
        private IList<ListItemModel> _eventsGroup;
        private bool _isValid;
        private readonly PhoneNumberListItemModel _phoneNumber;
        private readonly IDataContext _context;
        /// <summary>
        /// Null while a new notification is being added; InitWith sets it when editing. It is only
        /// read while the tree is built, to decide initial ticks.
        /// </summary>
        private ISmsNotification _basedOn;
        /// <summary>
        /// Created in Prepare and used by AddSubGroupsAndEvents to name events and decide their
        /// visibility when the device lacks SMS auto-numbering, so it must exist before the tree is
        /// built.
        /// </summary>
        private MonitoringHelper _monitoringHelper;
        public IList<ListItemModel> PhoneNumberGroup
        {
            get { return _phoneNumberGroup; }
            set { SetProperty(ref _phoneNumberGroup, value); }
        }
        public IList<ListItemModel> EventsGroup
        {
            get
            {
                return _eventsGroup;
            }
            set
            {
                SetProperty(ref _eventsGroup, value);
            }
        }
        /// <summary>
        /// Recomputed from the phone number text only; event ticks play no part, so a notification
        /// with no events selected still counts as valid.
        /// </summary>
        public bool IsValid
        {
            get { return _isValid; }
            set { SetProperty(ref _isValid, value); }
        }
        /// <summary>
        /// Unlike the other bound properties, this plain property raises no change notification
        /// when InitWith switches it to Save.
        /// </summary>
        public string AddButtonText { get; set; }
        /// <summary>
        /// The parameter is ignored here; pre-set ticks come from InitWith, which has to run before
        /// this for _basedOn to be seen while the tree is built.
        /// </summary>
        /// <summary>
        /// The phone number box is built once; the caller sets the title and, when editing, calls
        /// InitWith before navigating.
        /// </summary>
        public AddSmsNotificationDialogViewModel(IDataContext context)
        {
            _context = context;
            _phoneNumber = new PhoneNumberListItemModel(15) { Text = Resource.PhoneNumber, Hint = Resource.EnterPhoneNumber };
            AddButtonText = Resource.Add;
        }

        public override void Prepare(ISmsNotification parameter)
        {
            Prepare();
        }
        public override void Prepare()
        {
            // The helper is rebuilt and EventsGroup replaced on each call, so calling Prepare
            // again discards any earlier ticks.
            _monitoringHelper = new MonitoringHelper(_context.ObservableDevice);
            EventsGroup = new List<ListItemModel>();
            foreach (var monitoringEventGroup in _context.ObservableDevice.MonitoringEventGroups)
            {
                var mainGroup = new MonitoringGroupListItemModel
                {
                    Id = (int)monitoringEventGroup.Id,
                    Text = monitoringEventGroup.Name,
                    Info = monitoringEventGroup.Description,
                };
                AddSubGroupsAndEvents(mainGroup, monitoringEventGroup);
                // Top-level groups without any SMS-capable subgroup or event are left out
                // entirely; UpdateGroupInfo then sets the group's toggle text once its children
                // are in place.
                if (mainGroup.Items.Count > 0)
                {
                    EventsGroup.Add(mainGroup);
                    UpdateGroupInfo(mainGroup);
                }
            }
        }
        public void InitWith(ISmsNotification parameter)
        {
            _basedOn = parameter;
            _phoneNumber.Value = parameter.PhoneNumber;
            // IsValid is set here as well because the change action that normally revalidates it
            // is only wired in Initialize.
            IsValid = Functions.IsPhoneNumber(_phoneNumber.Value);
            AddButtonText = Resource.Save;
        }
        public override Task Initialize()
        {
            InitializeGroups();
            AddActions();
            return base.Initialize();
        }
        private void InitializeGroups()
        {
            PhoneNumberGroup = new List<ListItemModel>
                {
                    _phoneNumber
                };
        }
        private void AddActions()
        {
            _phoneNumber.ChangeStateAction = () =>
            {
                IsValid = Functions.IsPhoneNumber(_phoneNumber.Value);
            };
        }
        /// <summary>
        /// Only top-level MonitoringGroupListItemModel entries are walked here; SetEventsState
        /// recurses from each of them, and the collected selection is handed to CloseCommand
        /// together with the typed phone number.
        /// </summary>
        public async void AddCommand()
        {
            var eventsSelection = new DeviceEventsSelectionList();
            foreach (var mainGroup in EventsGroup.OfType<MonitoringGroupListItemModel>())
            {
                SetEventsState(mainGroup, ref eventsSelection);
            }
            await CloseCommand(new SmsNotificationModel
            {
                PhoneNumber = _phoneNumber.Value,
                EventsState = eventsSelection
            });
        }
        /// <summary>
        /// Writes the group's tick state to every event in its ExtraData first, then each visible
        /// checkable child's state to that child's own events, then recurses into visible child
        /// groups. Items whose IsVisibleExpanded is false are skipped, so their events receive only
        /// what an enclosing group wrote, if anything.
        /// </summary>
        public void SetEventsState(MonitoringGroupListItemModel group, ref DeviceEventsSelectionList eventsSelection)
        {
            var monitoringEvents = group.ExtraData as IEnumerable<MonitoringEventBase>;
            if (monitoringEvents != null)
            {
                var state = group.CheckedObservable;
                foreach (MonitoringEventBase e in monitoringEvents)
                {
                    eventsSelection.SetEvent(e, state);
                }
            }
            if (group.Items != null)
            {
                foreach (var subGroup in group.Items.OfType<CheckableListItemModel>().Where(c => c.IsVisibleExpanded))
                {
                    var monitoringSubEvents = subGroup.ExtraData as IEnumerable<MonitoringEventBase>;
                    if (monitoringSubEvents != null)
                    {
                        var state = subGroup.CheckedObservable;
                        foreach (MonitoringEventBase e in monitoringSubEvents)
                        {
                            eventsSelection.SetEvent(e, state);
                        }
                    }
                }
                foreach (var mainGroup in group.Items.OfType<MonitoringGroupListItemModel>().Where(c => c.IsVisibleExpanded))
                {
                    SetEventsState(mainGroup, ref eventsSelection);
                }
            }
        }
        private void AddSubGroupsAndEvents(ListItemModel mainGroup, MonitoringEventGroupModel monitoringEventGroup)
        {
            foreach (MonitoringEventGroupModel subMonitoringEventGroup in monitoringEventGroup.SubGroups)
            {
                // A subgroup is only shown when its own direct events include an SMS-notification
                // event; events nested deeper in its subgroups do not count for this test.
                if (subMonitoringEventGroup.MonitoringEvents.Where(e => e.IsSmsNotificationEvent).Count() > 0)
                {
                    // With SMS auto-numbering the subgroup collapses to one checkable row covering
                    // all of its device events, pre-ticked when any of them is selected in
                    // _basedOn; without it the subgroup becomes a nested group built recursively.
                    if (_context.CurrentContext.Properties.Support.SmsMessageAutoNumber)
                    {
                        var mainGroupItem = new CheckableListItemModel
                        {
                            Id = (int)subMonitoringEventGroup.Id,
                            Text = subMonitoringEventGroup.Name,
                            Parent = mainGroup,
                            ExtraData = subMonitoringEventGroup.GetDeviceEvents()
                        };
                        if (_basedOn != null)
                            mainGroupItem.CheckedState = _basedOn.EventsState.AnySelected(mainGroupItem.ExtraData);
                        UpdateGroupInfoLabel(mainGroupItem);
                        mainGroup.Items.Add(mainGroupItem);
                        mainGroupItem.ChangeStateActionWithCaller = UpdateParentInfo;
                        // Calling the handler once by hand refreshes the toggle text of every
                        // group above the new row.
                        mainGroupItem.ChangeStateActionWithCaller(mainGroupItem);
                    }
                    else
                    {
                        var mainGroupItem = new MonitoringGroupListItemModel
                        {
                            Id = (int)subMonitoringEventGroup.Id,
                            Text = subMonitoringEventGroup.Name,
                            Parent = mainGroup,
                            ExtraData = subMonitoringEventGroup.GetDeviceEvents()
                        };
                        AddSubGroupsAndEvents(mainGroupItem, subMonitoringEventGroup);
                        // Recursively built subgroups that end up with no items are dropped rather
                        // than attached.
                        if (mainGroupItem.Items.Count > 0)
                        {
                            mainGroupItem.ChangeStateActionWithCaller = UpdateParentInfo;
                            mainGroup.Items.Add(mainGroupItem);
                            if (_basedOn != null)
                                mainGroupItem.CheckedState = _basedOn.EventsState.AnySelected(mainGroupItem.ExtraData);
                            UpdateGroupInfoLabel(mainGroupItem);
                            mainGroupItem.ChangeStateActionWithCaller(mainGroupItem);
                        }
                    }
                }
            }
            foreach (MonitoringEventModelBase monitoringEvent in monitoringEventGroup.MonitoringEvents)
            {
                if (monitoringEvent.IsSmsNotificationEvent)
                {
                    ushort deviceEventId = monitoringEvent.DeviceEvent.Id;
                    var eventItem = new CheckableListItemModel
                    {
                        Id = deviceEventId,
                        Text = monitoringEvent.Name,
                        Parent = mainGroup,
                        ExtraData = new List<MonitoringEventBase> { monitoringEvent.DeviceEvent }
                    };
                    eventItem.ChangeStateActionWithCaller = UpdateParentInfo;
                    if (_basedOn != null)
                        eventItem.Checked = _basedOn.EventsState[monitoringEvent.DeviceEvent.Id];
                    if (_context.CurrentContext.Properties.Support.SmsMessageAutoNumber)
                    {
                        // In auto-numbering mode a transient input row also carries the first low
                        // input event of the same event type in this group, so one tick sets both;
                        // First throws if the group holds no such low input event.
                        if (monitoringEvent.MonitoringGroupType == MonitoringGroupType.TransientInput)
                        {
                            var eventList = monitoringEventGroup.MonitoringEvents.ToList();
                            int index = eventList.IndexOf(monitoringEvent);
                            var lowEvent = eventList.First(e => e.DeviceEvent.EventType == monitoringEvent.DeviceEvent.EventType && e.MonitoringGroupType == MonitoringGroupType.LowInput);
                            eventItem.ExtraData = new List<MonitoringEventBase> { monitoringEvent.DeviceEvent, lowEvent.DeviceEvent };
                        }
                        // Only High and TransientInput events get a row in this mode, shown with
                        // NameGrouped; other event types get no row, so a paired low input event
                        // is selected only through its transient row.
                        if (monitoringEvent.MonitoringGroupType == MonitoringGroupType.High || monitoringEvent.MonitoringGroupType == MonitoringGroupType.TransientInput)
                        {
                            eventItem.Text = monitoringEvent.NameGrouped;
                            mainGroup.Items.Add(eventItem);
                        }
                    }
                    else
                    {
                        bool isVisibleExpanded;
                        // Without auto-numbering every SMS event gets a row, and the helper's
                        // visibility flag decides whether SetEventsState reads that row later.
                        string eventName = _monitoringHelper.GetMonitoringEventControlName(monitoringEvent, false, out isVisibleExpanded);
                        eventItem.Text = eventName;
                        eventItem.IsVisibleExpanded = isVisibleExpanded;
                        mainGroup.Items.Add(eventItem);
                    }
                    deviceEventId++;
                }
            }
        }
        /// <summary>
        /// Walks up the Parent chain refreshing each MonitoringGroupListItemModel's toggle text and
        /// stops at the first parent that is not one. For an event under a subgroup under a
        /// top-level group, the subgroup is refreshed first, then the top-level group.
        /// </summary>
        private void UpdateParentInfo(ListItemModel sender)
        {
            if (sender != null)
            {
                if (sender.Parent is MonitoringGroupListItemModel parent)
                {
                    parent.UpdateToggleText();
                    UpdateParentInfo(sender.Parent);
                }
            }
        }
        /// <summary>
        /// Refreshes the group itself, then every group ancestor; an item that is not a group is
        /// ignored.
        /// </summary>
        private void UpdateGroupInfo(ListItemModel sender)
        {
            if (sender != null)
            {
                if (sender is MonitoringGroupListItemModel item)
                {
                    item.UpdateToggleText();
                    UpdateParentInfo(sender);
                }
            }
        }
        /// <summary>
        /// Recurses to the topmost group ancestor before refreshing, so texts are updated from the
        /// root down to this group, the reverse of UpdateParentInfo; an item that is not a group
        /// does nothing.
        /// </summary>
        private void UpdateGroupInfoLabel(ListItemModel group)
        {
            if (group != null)
            {
                if (group is MonitoringGroupListItemModel item)
                {
                    UpdateGroupInfoLabel(group.Parent);
                    item.UpdateToggleText();
                }
            }
        }
    }
}
