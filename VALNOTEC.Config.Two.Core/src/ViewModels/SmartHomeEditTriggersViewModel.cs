/*
 * Edits smart-home triggers in a dialog with three mutually exclusive tabs: panel events,
 * timetables and smart-device states. The constructor builds a tree of checkable items from the
 * device's monitoring event groups and opens the events tab. ViewAppearing rebuilds the
 * collections, filling SmartDevices with clones of the device's smart devices. Timetable rows are
 * added and removed through commands. SaveCommand closes the dialog with a result holding the
 * device clones, the checked events turned into zone or TALROLOR events, and every timetable row
 * that has at least one day selected.
 */
using Application.Core.DataContext;
using Application.Core.Domain.SmartDevices;
using Application.Core.Models;
using Application.Core.Models.MonitoringEvent;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Tcl.Domain.Events;
using Application.Core.Tcl.Domain.Events.Types.Talrolor;
using Application.Core.Tcl.Domain.Events.Types.Time;
using Application.Core.Tcl.Domain.Events.Types.Zone;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.Utils;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    /// <summary>
    /// Takes an int parameter that Prepare ignores and returns a
    /// SmartHomeEditTriggersViewModelResult.
    /// </summary>
    public class SmartHomeEditTriggersViewModel : BaseDialogViewModel<int, SmartHomeEditTriggersViewModelResult>
    {
        /// <summary>
        /// These three flags act as the tab selection; each of the selection methods sets exactly
        /// one of them true and the other two false.
        /// </summary>
        private bool _isTimetableSelected;
        private bool _isDeviceEventSelected;
        private bool _isSmartDevicesStateSelected;
        /// <summary>
        /// Root of the event tree; InitializeEvents clears and refills its Items once, from the
        /// constructor.
        /// </summary>
        private GroupListItemModel _eventsGroup = new GroupListItemModel { Text = Resource.ReactToEvents };
        private ObservableCollection<TimetableTriggerViewModel> _timetableViewModels;
        private ObservableCollection<SmartDeviceObservable> _smartDevices;
        private IDataContext _context;
        private MonitoringHelper _monitoringHelper;

        public override string Title => Resource.EditTriggers;

        public bool IsTimetableSelected
        {
            get => _isTimetableSelected;
            set => SetProperty(ref _isTimetableSelected, value);
        }

        public bool IsDeviceEventSelected
        {
            get => _isDeviceEventSelected;
            set => SetProperty(ref _isDeviceEventSelected, value);
        }

        public bool IsSmartDevicesStateSelected
        {
            get => _isSmartDevicesStateSelected;
            set => SetProperty(ref _isSmartDevicesStateSelected, value);
        }

        public GroupListItemModel EventsGroup
        {
            get => _eventsGroup;
            set => SetProperty(ref _eventsGroup, value);
        }

        public ObservableCollection<TimetableTriggerViewModel> TimetableViewModels
        {
            get => _timetableViewModels;
            set => SetProperty(ref _timetableViewModels, value);
        }

        public ObservableCollection<SmartDeviceObservable> SmartDevices
        {
            get => _smartDevices;
            set => SetProperty(ref _smartDevices, value);
        }

        /// <summary>
        /// The event tree and the opening tab are set up first. The collections made here are
        /// replaced again each time the view appears, so edits to them before ViewAppearing do not
        /// survive.
        /// </summary>
        public SmartHomeEditTriggersViewModel(IDataContext context)
             : base()
        {
            _context = context;
            _monitoringHelper = new MonitoringHelper(context.ObservableDevice);
            InitializeEvents();
            DeviceEventSelectedCommand();
            CreateObservableCollections();
        }

        private void CreateObservableCollections()
        {
            SmartDevices = new ObservableCollection<SmartDeviceObservable>();
            TimetableViewModels = new ObservableCollection<TimetableTriggerViewModel>();
            // The handler re-raises the property change on every add or remove, so views bound to
            // the property itself, not only to the collection, refresh.
            TimetableViewModels.CollectionChanged += (sender, e) =>
            {
                RaisePropertyChanged(() => TimetableViewModels);
            };
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            InitializeCollection();
        }

        private void InitializeCollection()
        {
            // Clear swaps in new empty collections, so timetable rows added during an earlier
            // appearance are dropped, and the handler above is wired to the new timetable
            // collection.
            Clear();
            foreach (var smartDevice in _context.ObservableDevice.SmartDevices)
            {
                // The dialog edits clones rather than the device's own objects; a clone that is
                // not a SmartDeviceObservable is skipped.
                if (smartDevice.Clone() is SmartDeviceObservable clone)
                {
                    clone.ShowTriggers = true;
                    SmartDevices.Add(clone);
                }
            }
            // SmartDevices was already replaced by Clear, so this extra notice makes sure bindings
            // see it after the clones were added.
            RaisePropertyChanged(() => SmartDevices);
        }

        public void Clear()
        {
            CreateObservableCollections();
        }

        public override void Prepare(int parameter)
        {
        }

        /// <summary>
        /// Declared async void, so callers cannot await it. The result holds this collection of
        /// clones itself, while events and timetables are gathered at this moment from the current
        /// item state.
        /// </summary>
        public async void SaveCommand()
        {
            await CloseCommand(new SmartHomeEditTriggersViewModelResult
            {
                SmartDevices = SmartDevices,
                ControlPanelEvents = GetAllSelectedEvents(),
                Timetables = GetAllTimetables()
            });
        }

        /// <summary>
        /// Each row's checked days are mapped to TclDayOfWeek, and a row with no checked day is
        /// dropped. Example: a row at 07:30 with Monday and Friday checked gives one timetable with
        /// two days, and a row with none checked gives nothing.
        /// </summary>
        private ICollection<TimetableTriggerObservable> GetAllTimetables()
        {
            var timetables = new List<TimetableTriggerObservable>();
            foreach (var viewModel in TimetableViewModels)
            {
                var tclDaysOfWeek = viewModel.DaysOfWeekListItem.DaysOfWeek.Where(e => e.IsSelected == true).Select(e => GetTclDayOfWeek(e.DayOfWeek)).ToList();
                if (tclDaysOfWeek.Count > 0)
                {
                    var timetable = new TimetableTriggerObservable
                    {
                        Time = viewModel.Time.Time,
                        DaysOfWeek = tclDaysOfWeek
                    };
                    timetables.Add(timetable);
                }
            }
            return timetables;
        }

        /// <summary>
        /// Maps each System.DayOfWeek by name. Only a value outside the seven defined days reaches
        /// the default branch and returns default(TclDayOfWeek).
        /// </summary>
        private TclDayOfWeek GetTclDayOfWeek(System.DayOfWeek dayOfWeek)
        {
            TclDayOfWeek output = default;
            switch (dayOfWeek)
            {
                case System.DayOfWeek.Monday:
                    output = TclDayOfWeek.Monday;
                    break;
                case System.DayOfWeek.Tuesday:
                    output = TclDayOfWeek.Tuesday;
                    break;
                case System.DayOfWeek.Wednesday:
                    output = TclDayOfWeek.Wednesday;
                    break;
                case System.DayOfWeek.Thursday:
                    output = TclDayOfWeek.Thursday;
                    break;
                case System.DayOfWeek.Friday:
                    output = TclDayOfWeek.Friday;
                    break;
                case System.DayOfWeek.Saturday:
                    output = TclDayOfWeek.Saturday;
                    break;
                case System.DayOfWeek.Sunday:
                    output = TclDayOfWeek.Sunday;
                    break;
                default:
                    break;
            }
            return output;
        }

        /// <summary>
        /// Public command entry points delegate to private methods; the constructor calls this one
        /// so the events tab starts selected.
        /// </summary>
        public void DeviceEventSelectedCommand()
        {
            DeviceEventSelect();
        }

        private void DeviceEventSelect()
        {
            IsDeviceEventSelected = true;
            IsTimetableSelected = false;
            IsSmartDevicesStateSelected = false;
        }

        public void TimetablesSelectedCommand()
        {
            TimetablesSelected();
        }

        private void TimetablesSelected()
        {
            IsTimetableSelected = true;
            IsDeviceEventSelected = false;
            IsSmartDevicesStateSelected = false;
        }

        public void SmartDevicesStateSelectedCommand()
        {
            SmartDevicesStateSelected();
        }

        private void SmartDevicesStateSelected()
        {
            IsTimetableSelected = false;
            IsDeviceEventSelected = false;
            IsSmartDevicesStateSelected = true;
        }

        /// <summary>
        /// A top-level group is kept only if AddSubGroupsAndEvents gave it at least one item, so
        /// groups with no smart-home TALROLOR event anywhere below them do not appear. For kept
        /// groups, sub-item actions are wired before each sub-group refreshes its toggle text.
        /// </summary>
        private void InitializeEvents()
        {
            EventsGroup.Items.Clear();
            foreach (var group in _context.ObservableDevice.MonitoringEventGroups)
            {
                var mainGroup = new MonitoringGroupListItemModel
                {
                    Id = group.Id,
                    Text = group.Name,
                    Info = group.Description
                };
                AddSubGroupsAndEvents(mainGroup, group);
                if (mainGroup.Items.Count > 0)
                {
                    mainGroup.CreateSubItemsActions();
                    foreach (var subItem in mainGroup.GetAllSubGroups())
                    {
                        subItem.UpdateToggleText();
                    }
                    EventsGroup.Items.Add(mainGroup);
                }
            }
        }

        /// <summary>
        /// Each new row starts from the TimetableTriggerViewModel defaults; the CollectionChanged
        /// handler then raises the property change.
        /// </summary>
        public void AddTimetableCommand()
        {
            TimetableViewModels.Add(new TimetableTriggerViewModel());
        }

        public void RemoveTimetablesCommand(object elements)
        {
            // Cast throws if any element is not a TimetableTriggerViewModel. ToArray takes a
            // snapshot before anything is removed.
            var tts = ((IEnumerable)elements).Cast<TimetableTriggerViewModel>().ToArray();
            if (tts.Length > 0)
            {
                foreach (var tt in tts)
                {
                    TimetableViewModels.Remove(tt);
                }
            }
        }

        /// <summary>
        /// Walks the tree depth first and stops at the first checkable item whose zone or TALROLOR
        /// event equals e. It checks that item and its matching radio button, then returns true. A
        /// non-matching item keeps its existing Checked value, and a leaf with null ExtraData
        /// returns false.
        /// </summary>
        private bool SelectEvent(ListItemModel listItem, Event e)
        {
            if (listItem is MonitoringGroupListItemModel)
            {
                foreach (var item in listItem.Items)
                {
                    if (SelectEvent(item, e))
                    {
                        return true;
                    }
                }
            }
            else
            {
                if (listItem is CheckableListItemModel cli)
                {
                    // This is a direct cast, so ExtraData that is not a MonitoringEventModelBase
                    // throws, while null ExtraData skips the item.
                    var mgMonitoringEvent = (MonitoringEventModelBase)cli.ExtraData;
                    if (mgMonitoringEvent != null)
                    {
                        var eqSe = mgMonitoringEvent.SmartHomeZoneEvent != null && mgMonitoringEvent.SmartHomeZoneEvent.Equals(e);
                        var eqCe = mgMonitoringEvent.SmartHomeTalrolorEvent != null && mgMonitoringEvent.SmartHomeTalrolorEvent.Equals(e);
                        var output = eqSe || eqCe;
                        cli.Checked = output ? output : cli.Checked;
                        if (eqSe)
                        {
                            // The zone match wins when both the zone and the TALROLOR event equal e.
                            var radioButtetItemModel = cli.Items.FirstOrDefault(t => t is RadioButtonItemModel r && r.ExtraData != null && (EventSource)r.ExtraData == EventSource.ZONE) as RadioButtonItemModel;
                            if (radioButtetItemModel != null)
                            {
                                radioButtetItemModel.Checked = true;
                            }
                        }
                        else
                        {
                            if (eqCe)
                            {
                                var radioButtetItemModel = cli.Items.FirstOrDefault(v => v is RadioButtonItemModel r && r.ExtraData != null && (EventSource)r.ExtraData == EventSource.TALROLOR) as RadioButtonItemModel;
                                if (radioButtetItemModel != null)
                                {
                                    radioButtetItemModel.Checked = true;
                                }
                            }
                        }
                        return output;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Recursively mirrors the model's group tree. A sub-group is attached only if it ends up
        /// with at least one item, so empty branches are pruned at every depth. Events are appended
        /// after all sub-groups.
        /// </summary>
        private void AddSubGroupsAndEvents(ListItemModel mainGroup, MonitoringEventGroupModel monitoringEventGroup)
        {
            foreach (var group in monitoringEventGroup.SubGroups)
            {
                var subGroup = new MonitoringGroupListItemModel
                {
                    Id = group.Id,
                    Text = group.Name,
                    Parent = mainGroup
                };
                // If the new sub-group reports checked, its parent is marked checked without
                // running the parent's actions.
                if (subGroup.CheckedObservable)
                {
                    (subGroup.Parent as MonitoringGroupListItemModel)?.SetCheckedWithNoActions(subGroup.CheckedObservable);
                }

                AddSubGroupsAndEvents(subGroup, group);
                if (subGroup.Items.Count > 0)
                {
                    mainGroup.Items.Add(subGroup);
                }
            }
            foreach (var monitoringEvent in monitoringEventGroup.MonitoringEvents)
            {
                // Only TALROLOR events flagged as smart-home events become selectable items.
                if (monitoringEvent is TalrolorMonitoringEventModel && monitoringEvent.IsSmartHomeEvent)
                {
                    var checkBoxItemModel = new CheckableListItemModel
                    {
                        Id = monitoringEvent.DeviceEvent.Id,
                        Text = monitoringEvent.Name,
                        Parent = mainGroup,
                        ExtraData = monitoringEvent,
                        CheckedObservable = false
                    };

                    // Radio buttons are added only when the event exists both as a zone event and
                    // as a TALROLOR event. The inner checks are then always true, so both buttons are
                    // created and linked as one exclusive pair, with zone checked by default.
                    if (monitoringEvent.IsSmartHomeZoneEvent && monitoringEvent.IsSmartHomeTalrolorEvent)
                    {
                        RadioButtonItemModel radioButtetItemModelZoneEvent = null;
                        if (monitoringEvent.IsSmartHomeZoneEvent)
                        {
                            radioButtetItemModelZoneEvent = new RadioButtonItemModel
                            {
                                ExtraData = EventSource.ZONE,
                                Text = Resource.Always,
                                Checked = true,
                                IsVisible = false
                            };
                            checkBoxItemModel.Items.Add(radioButtetItemModelZoneEvent);
                        }
                        if (monitoringEvent.IsSmartHomeTalrolorEvent)
                        {
                            var radioButtetItemModelTalrolorEvent = new RadioButtonItemModel
                            {
                                ExtraData = EventSource.TALROLOR,
                                Text = Resource.WhenZoneIsMonitored,
                                Checked = false,
                                IsVisible = false
                            };
                            if (radioButtetItemModelZoneEvent != null)
                            {
                                radioButtetItemModelTalrolorEvent.OthersRadioButtons.Add(radioButtetItemModelZoneEvent);
                                radioButtetItemModelZoneEvent.OthersRadioButtons.Add(radioButtetItemModelTalrolorEvent);
                            }
                            checkBoxItemModel.Items.Add(radioButtetItemModelTalrolorEvent);
                        }
                    }

                    // As for sub-groups, a checked item marks its parent checked without running
                    // actions.
                    if (checkBoxItemModel.CheckedObservable)
                    {
                        (checkBoxItemModel.Parent as MonitoringGroupListItemModel)?.SetCheckedWithNoActions(checkBoxItemModel.CheckedObservable);
                    }
                    // The helper's control name replaces the Text taken from monitoringEvent.Name.
                    // isVisibleExpanded later decides in AddGroup whether a checked item is
                    // exported at all.
                    var controlName = _monitoringHelper.GetMonitoringEventControlName(monitoringEvent, false, out bool isVisibleExpanded);
                    checkBoxItemModel.Text = controlName;
                    checkBoxItemModel.IsVisibleExpanded = isVisibleExpanded;
                    mainGroup.Items.Add(checkBoxItemModel);
                }
            }
        }

        /// <summary>
        /// Top-level items that are not MonitoringGroupListItemModel become null through the as
        /// cast and are skipped by AddGroup.
        /// </summary>
        private ICollection<Event> GetAllSelectedEvents()
        {
            var events = new List<Event>();
            foreach (var item in EventsGroup.Items)
            {
                AddGroup(events, item as MonitoringGroupListItemModel);
            }
            return events;
        }

        private void AddGroup(ICollection<Event> events, MonitoringGroupListItemModel group)
        {
            if (group == null)
            {
                return;
            }

            // Recurses into nested groups, so checked leaves at any depth are collected in tree
            // order.
            foreach (var listItem in group.Items)
            {
                if (listItem is MonitoringGroupListItemModel mglli)
                {
                    AddGroup(events, mglli);
                }
                else
                {
                    // Only items that are both checked and visible-expanded contribute an event; a
                    // checked but hidden item is ignored.
                    if (listItem is CheckableListItemModel cli && cli.CheckedObservable && cli.IsVisibleExpanded)
                    {
                        // This is a direct cast like in SelectEvent, so ExtraData that is not a
                        // MonitoringEventModelBase throws.
                        var monitoringEvent = (MonitoringEventModelBase)cli.ExtraData;
                        if (monitoringEvent != null)
                        {
                            // The first checked radio button picks the event source; for items
                            // created without radio buttons, selectedEventType is null.
                            var selectedEventType = cli.Items
                                                    .FirstOrDefault(e => e is RadioButtonItemModel rbutem && rbutem.Checked);
                            // With no checked radio button the cast falls back to
                            // default(EventSource); whether that yields a zone event, a TALROLOR event
                            // or nothing depends on which member has value zero.
                            switch ((EventSource)(selectedEventType?.ExtraData ?? default(EventSource)))
                            {
                                case EventSource.ZONE:
                                    // The text joins the item text and the chosen button text.
                                    // Example: item text A with a checked button whose text is B
                                    // gives "A - B". Without a button it stays A.
                                    events.Add(new ZoneEvent
                                    {
                                        Name = monitoringEvent.SmartHomeZoneEvent.Name,
                                        Detail = monitoringEvent.SmartHomeZoneEvent.Detail,
                                        Text = cli.Text + (selectedEventType == null ? string.Empty : " - " + selectedEventType.Text)
                                    });
                                    break;
                                case EventSource.TALROLOR:
                                    // This branch reads SmartHomeTalrolorEvent, which only items
                                    // created with both radio buttons are known from the flags to
                                    // have.
                                    events.Add(new TalrolorEvent
                                    {
                                        Name = monitoringEvent.SmartHomeTalrolorEvent.Name,
                                        Detail = monitoringEvent.SmartHomeTalrolorEvent.Detail,
                                        Text = cli.Text + (selectedEventType == null ? string.Empty : " - " + selectedEventType.Text)
                                    });
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Carries the dialog's outcome back to the caller. The constructor starts each collection
    /// empty, so none is null even if a result is built without SaveCommand filling it.
    /// </summary>
    public class SmartHomeEditTriggersViewModelResult
    {
        public ICollection<SmartDeviceObservable> SmartDevices { get; set; }
        public ICollection<Event> ControlPanelEvents { get; set; }
        public ICollection<TimetableTriggerObservable> Timetables { get; set; }

        public SmartHomeEditTriggersViewModelResult()
        {
            SmartDevices = new List<SmartDeviceObservable>();
            ControlPanelEvents = new List<Event>();
            Timetables = new List<TimetableTriggerObservable>();
        }
    }
}
