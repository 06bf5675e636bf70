/*
 * Holds the editable state of one smart-home rule (its name, triggers and actions) and writes it
 * back into a device configuration. Initialize loads a SmartHomeRuleObservable. The name goes into
 * a text item that copies edits back to Rule. Actions are wrapped with display text and their
 * linked smart device. Stored events become trigger entries, labelled with texts looked up in a
 * SmartHomeEditTriggersViewModel. Edits go through navigation to the edit-triggers and add-action
 * view models, and new actions return asynchronously as an AddSmartActionMessage. UpdateContext
 * later builds a fresh Rule from the current Triggers and Actions and appends it to the device's
 * rules.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Messages.RemoveMessages;
using VALNOTEC.Config.Two.Core.ObservableDevice;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.Utils;
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.SmartDevices;
using Application.Core.Models.MonitoringEvent;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Models.ListModels.Wrappers;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Tcl.Domain.Actions;
using Application.Core.Tcl.Domain.Actions.Types.ZWaveAction;
using Application.Core.Tcl.Domain.Events;
using Application.Core.Tcl.Domain.Events.Types.Talrolor;
using Application.Core.Tcl.Domain.Events.Types.Zone;
using Application.Core.Tcl.Domain.Events.Types.Time;
using Application.Core.Tcl.Domain.Events.Types.Zw;
using Application.Core.Tcl.Domain.Events.Types.Zw.Types;
using Application.Core.Tcl.Domain.Rules;
using Application.Core.Utils;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    /// <summary>
    /// Edits one smart-home rule and, through UpdateContext, writes it into a TALROLOR panel
    /// configuration.
    /// </summary>
    public class SmartHomeRuleViewModel : BaseViewModel, IContextUpdater
    {
        /// <summary>
        /// Group shown under the details heading; InitializeGroups makes the name field its single
        /// item.
        /// </summary>
        private GroupListItemModel _generalOptionsGroup;

        /// <summary>
        /// Name input field; its ChangeStateAction, set in AddActions, copies every change into
        /// Rule.Name.
        /// </summary>
        private readonly TextListItemModel _name;

        private ObservableCollection<SmartHomeActionObservable> _actions;

        /// <summary>
        /// Mixed-type list holding TalrolorEvent and ZoneEvent instances,
        /// SmartDeviceTriggerObservable and TimetableTriggerObservable entries, and whatever the
        /// edit dialog returns as control-panel events; UpdateContext tells them apart only by
        /// runtime type.
        /// </summary>
        private ObservableCollection<object> _triggers;

        private int _selectedTriggerIndex;

        private SmartHomeRuleObservable _rule;

        private readonly IDataContext _context;

        protected MonitoringHelper _monitoringHelper;

        private readonly ISmartHomeService _smartHomeService;

        /// <summary>
        /// Replaced on each AddActionCommand; AddAction compares message senders with it so that
        /// only the dialog opened by this rule adds actions here.
        /// </summary>
        private SmartHomeAddActionViewModel _smartHomeAddActionViewModel;

        /// <summary>
        /// Built lazily by InitializeTriggers, which uses it only as a source of event labels, and
        /// replaced by a new instance on every EditTriggersCommand.
        /// </summary>
        private SmartHomeEditTriggersViewModel _smartHomeEditTriggersViewModel;

        /// <summary>
        /// Keeps the control-panel events from the last accepted edit-triggers result.
        /// </summary>
        private ICollection<Event> _controlPanelEvents;

        public GroupListItemModel GeneralOptionsGroup
        {
            get => _generalOptionsGroup;
            set => SetProperty(ref _generalOptionsGroup, value);
        }

        public ObservableCollection<SmartHomeActionObservable> Actions
        {
            get => _actions;
            set => SetProperty(ref _actions, value);
        }

        public ObservableCollection<object> Triggers
        {
            get => _triggers;
            set => SetProperty(ref _triggers, value);
        }

        public int SelectedTriggerIndex
        {
            get => _selectedTriggerIndex;
            set => SetProperty(ref _selectedTriggerIndex, value);
        }

        public SmartHomeRuleObservable Rule
        {
            get => _rule;
            set => SetProperty(ref _rule, value);
        }

        /// <summary>
        /// Reads Rule.DisplayName, so Rule must never be null; the constructor assigns an empty
        /// SmartHomeRuleObservable before the search subscription can call Search.
        /// </summary>
        public override string Title => Rule.DisplayName;

        /// <summary>
        /// The order matters: the group and the name field exist before InitializeGroups links
        /// them. The name action only reads Rule when it runs, so it can be set before Rule is
        /// assigned.
        /// </summary>
        public SmartHomeRuleViewModel(
            IDataContext context,
            ISmartHomeService smartHomeService)
        {
            _generalOptionsGroup = new GroupListItemModel{ Text = Resource.Details };
            _name = new TextListItemModel(15) { Text = Resource.Name, Hint = Resource.EnterName };
            _monitoringHelper = new MonitoringHelper(context.ObservableDevice);
            _smartHomeService = smartHomeService;
            _context = context;

            InitializeGroups();
            InitializeCollections();
            AddActions();

            Rule = new SmartHomeRuleObservable();

            // Strong references keep both handlers alive however else this view model is
            // referenced; the tokens are kept in _subscriptionTokens.
            _subscriptionTokens.Add(
                _messenger.Subscribe<SearchMessage>(
                    Search,
                    MvxReference.Strong,
                    null)
            );
            _subscriptionTokens.Add(
                _messenger.Subscribe<AddSmartActionMessage>(
                    AddAction,
                    MvxReference.Strong,
                    null)
            );
        }

        private void InitializeCollections()
        {
            Actions = new ObservableCollection<SmartHomeActionObservable>();
            // Any add, remove or clear raises a property change for the whole collection, so views
            // bound to Actions or Triggers refresh without replacing the collection.
            Actions.CollectionChanged += (sender, e) => RaisePropertyChanged(() => Actions);
            Triggers = new ObservableCollection<object>();
            Triggers.CollectionChanged += (sender, e) => RaisePropertyChanged(() => Triggers);
        }

        /// <summary>
        /// Publishes a removal request that carries this instance and a callback that closes the
        /// view; the receiver decides whether and when to invoke it.
        /// </summary>
        public void Remove()
        {
            _messenger.Publish(new RemoveSmartHomeRuleMessage(this, async () => await CloseCommand()));
        }

        /// <summary>
        /// Rule is taken by reference, so later name edits go straight into the passed observable.
        /// Triggers is cleared before reloading; Actions is only appended to.
        /// </summary>
        public void Initialize(SmartHomeRuleObservable rule)
        {
            Rule = rule;
            _name.Value = rule.Name;
            InitializeActions(rule);
            InitializeTriggers(rule);
        }

        /// <summary>
        /// Adds one group, headed with the rule's display name, to the shared search message; the
        /// search text itself is not consulted here.
        /// </summary>
        private void Search(SearchMessage message)
        {
            var ruleNameSearchedElement = new SearchedElementsGroup
            {
                Header = Title
            };
            message.SearchElementsGroups.Add(ruleNameSearchedElement);
        }

        private void InitializeGroups()
        {
            GeneralOptionsGroup.Items = new List<ListItemModel> { _name };
        }

        private void AddActions()
        {
            // Rule is read when the action runs, not when it is created, so edits go into
            // whichever rule Initialize assigned last.
            _name.ChangeStateAction = () => Rule.Name = _name.Value;
        }

        public void UpdateContext(IDevice device, bool validates = true)
        {
            // Only TALROLOR devices hold a smart-home configuration; any other device is left
            // unchanged.
            if (!(device is ITalrolorDevice talrolorDevice))
            {
                return;
            }

            var rule = new Rule { Name = Rule.Name };

            // Keeps the panel and zone events from the object list and casts them to their common
            // Event base.
            var talrolorEvents = Triggers.Where(e => e is TalrolorEvent || e is ZoneEvent)
                .Select(e => e as Event);
            foreach (var talrolorEvent in talrolorEvents)
            {
                rule.Events.Add(talrolorEvent);
            }

            var smartDeviceEvents = Triggers.Where(trigger =>
                    trigger is SmartDeviceTriggerObservable)
                .Select(trigger => trigger as SmartDeviceTriggerObservable);
            foreach (var smartDeviceEvent in smartDeviceEvents)
            {
                // The explicit cast throws InvalidCastException if the stored Z-Wave event is not
                // an Event.
                rule.Events.Add((Event)smartDeviceEvent.ZwEvent);
            }

            // Each wrapper contributes its underlying action, in the order shown in Actions.
            foreach (SmartHomeActionObservable action in Actions)
            {
                rule.Actions.Add(action.Action);
            }

            var timetableEvents = Triggers.Where(trigger => trigger is TimetableTriggerObservable)
                .Select(trigger => trigger as TimetableTriggerObservable);
            foreach (var timetable in timetableEvents)
            {
                // Each timetable becomes a TimeEvent named "MINUTE_TICK" carrying the same days
                // and time; InitializeTriggers turns TimeEvents back into
                // TimetableTriggerObservable entries, so a timetable round-trips through these two
                // conversions.
                var timeEvent = new TimeEvent { Name = "MINUTE_TICK", DaysOfWeek = timetable.DaysOfWeek, Time = timetable.Time };
                rule.Events.Add(timeEvent);
            }

            // Appends unconditionally; calling UpdateContext twice adds two rules with the same
            // name.
            talrolorDevice.SmartHomeConfiguration.Rules.Add(rule);
        }

        /// <summary>
        /// Rebuilds Triggers from rule.Events in three passes: panel and zone events first, then
        /// time events, then Z-Wave events, so the displayed order need not match the stored order.
        /// With null Events, Triggers stays empty.
        /// </summary>
        private void InitializeTriggers(SmartHomeRuleObservable rule)
        {
            Triggers.Clear();

            if (rule.Events != null)
            {
                var talrolorEvents = rule.Events.Where(e => e is TalrolorEvent || e is ZoneEvent);
                // Constructed only to read its EventsGroup items as label sources; an existing
                // instance from an earlier edit is reused.
                if (_smartHomeEditTriggersViewModel == null)
                {
                    _smartHomeEditTriggersViewModel = Mvx.IoCProvider.IoCConstruct<SmartHomeEditTriggersViewModel>();
                }
                foreach (var talrolorEvent in talrolorEvents)
                {
                    var eventName = string.Empty;
                    // Searches the top-level items one at a time, each recursively, and stops at
                    // the first non-empty name; if none matches, eventName stays empty and the
                    // label starts with " - ".
                    foreach (var listItemModel in _smartHomeEditTriggersViewModel.EventsGroup.Items)
                    {
                        eventName = GetEventName(talrolorEvent, listItemModel);
                        if (!string.IsNullOrEmpty(eventName))
                        {
                            break;
                        }
                    }
                    // TalrolorEvent triggers are labelled as firing while the zone is monitored;
                    // ZoneEvent triggers are labelled as firing always.
                    talrolorEvent.Text = $"{eventName} - {(talrolorEvent is TalrolorEvent ? Resource.WhenZoneIsMonitored : Resource.Always)}";
                    Triggers.Add(talrolorEvent);
                }

                var timeEvents = rule.Events.Where(e => e is TimeEvent).Select(e => e as TimeEvent);
                foreach (var timeEvent in timeEvents)
                {
                    var timetableTriggerObservable = new TimetableTriggerObservable { DaysOfWeek = timeEvent.DaysOfWeek, Time = timeEvent.Time };
                    Triggers.Add(timetableTriggerObservable);
                }

                var zwEvents = rule.Events.Where(e => e is ZwEvent)
                    .Select(e => e as ZwEvent);
                foreach (var zwEvent in zwEvents)
                {
                    // Detail holds the node number as text, and int.Parse throws if it is not
                    // numeric. If no SmartDeviceObservable sits at that node, the event gets no
                    // trigger and is dropped by the next UpdateContext. If two share the node,
                    // SingleOrDefault throws.
                    var nodeId = int.Parse(zwEvent.Detail);
                    var device =
                        _context.TalrolorObservableDevice.SmartDevices.SingleOrDefault(e =>
                            e.Node == nodeId && e is SmartDeviceObservable) as SmartDeviceObservable;
                    if (device != null)
                    {
                        SmartDeviceTriggerObservable trigger = null;
                        // Each case builds text as lambdas, so the labels are computed when
                        // displayed and follow later changes to the device name or event values.
                        switch (zwEvent.Name)
                        {
                            case "BATTERY_LEVEL":
                                {
                                    var batteryLevelEvent = zwEvent as BatteryLevelEvent;
                                    trigger = new SmartDeviceTriggerObservable
                                    {
                                        ZwEvent = zwEvent,
                                        TextFunc = () => device.DisplayNameFull,
                                        DetailTextFunc = () => $"Stan baterii od {batteryLevelEvent.LowerValue}% do {batteryLevelEvent.UpperValue}%",
                                        ListItemModel = new CheckableListItemWrapper(new CheckableListItemModel())
                                    };
                                    break;
                                }

                            case "THERMOSTAT_MODE":
                                {
                                    var thermostatModeEvent = zwEvent as ThermostatModeEvent;
                                    trigger = new SmartDeviceTriggerObservable
                                    {
                                        ZwEvent = zwEvent,
                                        TextFunc = () => device.DisplayNameFull,
                                        DetailTextFunc = () => $"{Resource.Mode} - {(ThermostatModeEvent.Mode)thermostatModeEvent.Value}",
                                        ListItemModel = new CheckableListItemWrapper(new CheckableListItemModel())
                                    };
                                    break;
                                }

                            case "TEMPERATURE":
                                {
                                    var temperatureEvent = zwEvent as TemperatureEvent;
                                    trigger = new SmartDeviceTriggerObservable
                                    {
                                        ZwEvent = zwEvent,
                                        TextFunc = () => device.DisplayNameFull,
                                        DetailTextFunc = () => $"Zmieniła się temperatura w czujniku temperatury {temperatureEvent.LowerValue}°C do {temperatureEvent.UpperValue}°C",
                                        ListItemModel = new CheckableListItemWrapper(new CheckableListItemModel())
                                    };
                                    break;
                                }

                            case "SWITCH":
                                {
                                    var switchEvent = zwEvent as SwitchEvent;
                                    trigger = new SmartDeviceTriggerObservable
                                    {
                                        ZwEvent = zwEvent,
                                        TextFunc = () => device.DisplayNameFull,
                                        DetailTextFunc = () => switchEvent.Value == 0 ? Resource.Off2 : Resource.On3,
                                        ListItemModel = new CheckableListItemWrapper(new CheckableListItemModel())
                                    };
                                    break;
                                }

                            case "SETPOINT":
                                {
                                    var setpointEvent = zwEvent as SetpointEvent;
                                    trigger = new SmartDeviceTriggerObservable
                                    {
                                        ZwEvent = zwEvent,
                                        TextFunc = () => device.DisplayNameFull,
                                        DetailTextFunc = () => $"Zmieniła się ustawiona temperatura na termostacie {setpointEvent.LowerValue}°C do {setpointEvent.UpperValue}°C",
                                        ListItemModel = new CheckableListItemWrapper(new CheckableListItemModel())
                                    };
                                    break;
                                }

                            case "POWER_LEVEL":
                                {
                                    var powerEvent = zwEvent as PowerLevelEvent;
                                    trigger = new SmartDeviceTriggerObservable
                                    {
                                        ZwEvent = zwEvent,
                                        TextFunc = () => device.DisplayNameFull,
                                        DetailTextFunc = () => $"Pobór mocy od {powerEvent.LowerValue}dW do {powerEvent.UpperValue}dW",
                                        ListItemModel = new CheckableListItemWrapper(new CheckableListItemModel())
                                    };
                                    break;
                                }

                            case "MULTISWITCH":
                                {
                                    var multiswitchEvent = zwEvent as MultiswitchEvent;
                                    trigger = new SmartDeviceTriggerObservable
                                    {
                                        ZwEvent = zwEvent,
                                        TextFunc = () => device.DisplayNameFull,
                                        DetailTextFunc = () => $"Poziom jasności od {multiswitchEvent.LowerValue}% do {multiswitchEvent.UpperValue}%",
                                        ListItemModel = new CheckableListItemWrapper(new CheckableListItemModel())
                                    };
                                    break;
                                }

                            // Any Z-Wave event name not listed above stops the whole load with an
                            // exception.
                            default: throw new System.Exception("Add Event to SmartHomeRuleViewModel!!!");
                        }
                        if (trigger != null)
                        {
                            Triggers.Add(trigger);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first search that checks an item before its children and returns the Text of the
        /// first item whose stored event equals the searched one, or an empty string when nothing
        /// in the subtree matches.
        /// </summary>
        private string GetEventName(Event talrolorEvent, ListItemModel listItemModel)
        {
            var name = string.Empty;

            // An item matches when its stored zone event or its stored TALROLOR event is equal to the
            // searched event. Either field may be null.
            if (listItemModel is CheckableListItemModel item && item.ExtraData is MonitoringEventModelBase modelBase)
            {
                // The null checks come first so Equals is called only on events that are present;
                // && binds tighter than ||, so each pair is tested on its own.
                if (modelBase.SmartHomeZoneEvent != null && modelBase.SmartHomeZoneEvent.Equals(talrolorEvent) ||
                    modelBase.SmartHomeTalrolorEvent != null && modelBase.SmartHomeTalrolorEvent.Equals(talrolorEvent))
                {
                    return item.Text;
                }
            }

            foreach (ListItemModel subItemModel in listItemModel.Items)
            {
                var subName = GetEventName(talrolorEvent, subItemModel);
                if (!string.IsNullOrEmpty(subName))
                {
                    return subName;
                }
            }
            return name;
        }

        /// <summary>
        /// elements must be enumerable or the cast throws. The items are copied to an array first,
        /// so removing them from Triggers cannot disturb the enumeration when elements is a live
        /// view such as a selection over Triggers.
        /// </summary>
        public void RemoveTriggersCommand(object elements)
        {
            var triggers = ((IEnumerable)elements).Cast<object>().ToArray();
            if (triggers.Length == 0)
            {
                return;
            }
            foreach (var trigger in triggers)
            {
                // Remove matches by Equals and ignores items not present; each removal raises
                // CollectionChanged once.
                Triggers.Remove(trigger);
            }
        }

        /// <summary>
        /// A null result, as on cancel, leaves Triggers untouched. Otherwise the list is fully
        /// replaced, in this order: selected smart-device triggers, then control-panel events, then
        /// timetables.
        /// </summary>
        public async void EditTriggersCommand()
        {
            // A new dialog is built each time, which also replaces the instance InitializeTriggers
            // uses for labels.
            _smartHomeEditTriggersViewModel = Mvx.IoCProvider.IoCConstruct<SmartHomeEditTriggersViewModel>();
            var result = await _navigationService.Navigate<SmartHomeEditTriggersViewModelResult>(_smartHomeEditTriggersViewModel);
            if (result == null)
            {
                return;
            }
            
            Triggers.Clear();
            foreach (var device in result.SmartDevices)
            {
                foreach (var trigger in device.Triggers)
                {
                    // Unselected triggers of each device are left out, so deselecting in the
                    // dialog removes them from the rule.
                    if (trigger.ListItemModel.IsSelected)
                    {
                        Triggers.Add(trigger);
                    }
                }
            }
            _controlPanelEvents = result.ControlPanelEvents;
            foreach (var controlPanelEvent in result.ControlPanelEvents)
            {
                Triggers.Add(controlPanelEvent);
            }

            foreach (var timetableTriggerObservable in result.Timetables)
            {
                Triggers.Add(timetableTriggerObservable);
            }
        }

        /// <summary>
        /// Wraps each stored action with its display text from ISmartHomeService.
        /// </summary>
        private void InitializeActions(SmartHomeRuleObservable rule)
        {
            foreach (var action in rule.Actions)
            {
                var actionObservable = new SmartHomeActionObservable
                {
                    Name = _smartHomeService.GetActionText(action),
                    Action = action
                };

                // Z-Wave actions are linked to their smart device by node number. If
                // TalrolorObservableDevice is null, SmartDevice stays null. If two devices share the
                // node, SingleOrDefault throws.
                if (action is ZWaveAction zWaveAction)
                {
                    var smartDevice =
                        _context.TalrolorObservableDevice?.SmartDevices.SingleOrDefault(e =>
                            e.Node == zWaveAction.Node);
                    actionObservable.SmartDevice = smartDevice;
                }

                Actions.Add(actionObservable);
            }
        }

        /// <summary>
        /// Every element must be a SmartHomeActionObservable, or Cast throws InvalidCastException
        /// during ToArray, before anything is removed.
        /// </summary>
        public void RemoveActionsCommand(object elements)
        {
            var actions = ((IEnumerable)elements).Cast<SmartHomeActionObservable>().ToArray();
            if (actions.Length == 0)
            {
                return;
            }
            foreach (var action in actions)
            {
                Actions.Remove(action);
            }
        }

        /// <summary>
        /// The integer navigation result is not used; chosen actions arrive through
        /// AddSmartActionMessage and are handled by AddAction.
        /// </summary>
        public async void AddActionCommand()
        {
            _smartHomeAddActionViewModel = Mvx.IoCProvider.IoCConstruct<SmartHomeAddActionViewModel>();
            await _navigationService.Navigate<int>(_smartHomeAddActionViewModel);
        }

        /// <summary>
        /// Every open rule view receives each AddSmartActionMessage, so the sender check routes
        /// actions only to the rule that opened the dialog. Before any dialog is opened, only a
        /// message with a null Sender passes.
        /// </summary>
        private void AddAction(AddSmartActionMessage message)
        {
            if (message.Sender != _smartHomeAddActionViewModel)
            {
                return;
            }

            foreach (SmartHomeActionObservable action in message.Actions)
            {
                Actions.Add(action);
            }
        }
    }
}
