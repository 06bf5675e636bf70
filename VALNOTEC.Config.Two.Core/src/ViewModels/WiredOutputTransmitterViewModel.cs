/*
 * Edits the settings of one wired transmitter output. The constructor builds list-item models in
 * four groups, and Initialize loads them from a WiredOutputTransmitterObservable. Most controls
 * copy their value into that observable through change actions, and UpdateContext later packs
 * those values into memory-map parameters of a device config, at the slot given by the output id.
 * The time of output activation is the exception: it is written to the current config as soon as
 * it changes. The event-control group is a tree of expanders that mirrors the device's monitoring
 * event groups, and each of its combo boxes is tagged with its device event so that UpdateContext
 * can find it again. Initialize must run with a non-null output before the actions, Search,
 * UpdateContext or the Output-based properties are used.
 */
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.MemoryMap.Parameters.Transmitter;
using Application.Core.Domain.MemoryMap.Parameters.Transmitter.DtaParams;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Domain.Monitoring.MonitoringEvent;
using Application.Core.Domain.Outputs;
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
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class WiredOutputTransmitterViewModel : BaseViewModel, IOrderedViewModel<uint>, ISearchViewModel, IInitializableViewModel<WiredOutputTransmitterObservable>, IContextUpdater, Application.Core.Interfaces.IGroupedModel
    {
        #region Private members

        /// <summary>
        /// Created in Initialize from the observable device, and used only while the event-control
        /// combo boxes are built.
        /// </summary>
        protected MonitoringHelper _monitoringHelper;
        private readonly IDataContext _context;
        private readonly IMemoryMapService _memoryMapService;
        /// <summary>
        /// Set for the whole of Initialize. Only the transition checkbox action and the input combo
        /// actions read it, so loading values into those controls does not overwrite
        /// Output.ActiveOutputByInputStates while it is still being read.
        /// </summary>
        private bool _isInitializing = false;

        private GroupListItemModel _generalOptionsGroup;
        private GroupListItemModel _additionalActivationConditionsGroup;
        private GroupListItemModel _advancedSettingsGroup;
        private GroupListItemModel _eventsControlGroup;

        private readonly ComboBoxTimeItemModel _reactionTime;
        private readonly CheckableListItemModel _isWhenMobileNetworkWatchdog;
        private readonly CheckableListItemModel _isWhenMobileDataWatchdog;
        private readonly CheckableListItemModel _isWhenEthernetWatchdog;
        private readonly CheckableListItemModel _isNoConnectionToServer;
        private readonly CheckableListItemModel _isNoGsmSignal;
        private readonly CheckableListItemModel _isWhenIncomingCallDetectedFromNumber;
        private readonly PhoneNumberListItemModel _incomingPhoneNumber;
        private readonly CheckableListItemModel _isDepententOnStateTransitions;
        /// <summary>
        /// One hidden combo box per wired input, in input order, so index j matches entry j of
        /// Output.ActiveOutputByInputStates. It is created in InitializeGroups and must exist
        /// before AddActions runs.
        /// </summary>
        private IList<ListItemModel> _inputsStates;
        private readonly ComboBoxTimeItemModel _timeOfOutputActivation;

        private WiredOutputTransmitterObservable _output;
        /// <summary>
        /// Event combo boxes whose loaded action is not DoNothing. Initialize refreshes their
        /// parents' summary once the whole tree has been built.
        /// </summary>
        private List<ComboBoxListItemModel> _comboBoxesWithActions;

        #endregion

        #region Public properties

        public GroupListItemModel GeneralOptionsGroup
        {
            get => _generalOptionsGroup;
            set => SetProperty(ref _generalOptionsGroup, value);
        }

        public GroupListItemModel AdditionalActivationConditionsGroup
        {
            get => _additionalActivationConditionsGroup;
            set => SetProperty(ref _additionalActivationConditionsGroup, value);
        }

        public GroupListItemModel AdvancedSettingsGroup
        {
            get => _advancedSettingsGroup;
            set => SetProperty(ref _advancedSettingsGroup, value);
        }

        public GroupListItemModel EventsControlGroup
        {
            get => _eventsControlGroup;
            set => SetProperty(ref _eventsControlGroup, value);
        }

        #endregion

        #region Methods

        public WiredOutputTransmitterViewModel()
        {
            // Both services are taken from the MvvmCross IoC container, so they must be registered
            // before this view model is constructed.
            _context = MvvmCross.Mvx.IoCProvider.Resolve<IDataContext>();
            _memoryMapService = MvvmCross.Mvx.IoCProvider.Resolve<IMemoryMapService>();

            // Both times are stored in tens of milliseconds and handled here in milliseconds.
            _reactionTime = new ComboBoxTimeItemModel
            {
                Text = Resource.OutputReactionTime,
                ComboBoxItems = new List<object> { TimeElement.IMMEDIATELY, TimeElement.MS_100, TimeElement.MS_500, TimeElement.SEC_1, TimeElement.SEC_5, TimeElement.CUSTOM },
                CustomValueSelector = new NumericListItemModel { Min = 10, Max = 655350, Text = Resource.OutputReactionTime, Sufix = Resource.UnitMilisecondSufix },
                CustomValueType = TimeValue.TimeType.MS
            };

            _isWhenMobileDataWatchdog = new CheckableListItemModel { Text = Resource.WhenMobileDataWatchdog };
            _isWhenMobileNetworkWatchdog = new CheckableListItemModel { Text = Resource.WhenMobileNetworkWatchdog };
            _isWhenEthernetWatchdog = new CheckableListItemModel { Text = Resource.WhenEthernetWatchdog };

            _isNoGsmSignal = new CheckableListItemModel { Text = Resource.NoGsmSignal };
            _isNoConnectionToServer = new CheckableListItemModel { Text = Resource.NoConectionToServer };

            _isWhenIncomingCallDetectedFromNumber = new CheckableListItemModel { Text = Resource.WhenIncomingCallDetectedFromNumber };
            _incomingPhoneNumber = new PhoneNumberListItemModel(15) { Hint = Resource.EnterPhoneNumber, IsVisible = false };
            _isDepententOnStateTransitions = new CheckableListItemModel { Text = Resource.DependentOnStateTransitions };

            _timeOfOutputActivation = new ComboBoxTimeItemModel
            {
                Text = Resource.TimeOfOutputActivation,
                ComboBoxItems = new List<object> { TimeElement.MS_500, TimeElement.SEC_1, TimeElement.SEC_5, TimeElement.SEC_10, TimeElement.MIN_1, TimeElement.CUSTOM },
                CustomValueSelector = new NumericListItemModel { Min = 10, Max = 655350, Text = Resource.TimeOfOutputActivation, Sufix = Resource.UnitMilisecondSufix },
                CustomValueType = TimeValue.TimeType.MS
            };

            _comboBoxesWithActions = new List<ComboBoxListItemModel>();

            GeneralOptionsGroup = new GroupListItemModel();
            AdditionalActivationConditionsGroup = new GroupListItemModel();
            AdvancedSettingsGroup = new GroupListItemModel();
            EventsControlGroup = new GroupListItemModel();

            // The group id is the numeric value of GroupType.WiredOutput, and the title comes from
            // that enum member's description.
            Group = new ModelGroup { GroupId = (long)GroupType.WiredOutput, GroupTitle = Functions.EnumDescriptionToString(GroupType.WiredOutput) };

            // InitializeGroups has to come first, because AddActions loops over _inputsStates,
            // which InitializeGroups creates.
            InitializeGroups();
            AddActions();
        }

        private void InitializeGroups()
        {
            GeneralOptionsGroup.Items = new List<ListItemModel> { _reactionTime };
            AdvancedSettingsGroup.Items = new List<ListItemModel> { _timeOfOutputActivation };
            _isWhenIncomingCallDetectedFromNumber.Items = new List<ListItemModel> { _incomingPhoneNumber };

            _inputsStates = new List<ListItemModel>();
            // The number of input combo boxes comes from the current context when this view model
            // is constructed; a later change of device does not rebuild them.
            for (int i = 0; i < _context.CurrentContext.Counts.WiredInputs; i++)
            {
                _inputsStates.Add(new ComboBoxListItemModel()
                {
                    Text = Resource.InputDefaultNameTemplate.Replace(@"{0}", (i + 1).ToString()),
                    IsVisible = false,
                    ComboBoxItems = Enum.GetValues(typeof(ActiveOutputByInputStates)).Cast<object>().ToList()
                });
            }

            // The input combo boxes become the child items of the transition checkbox rather than
            // direct members of a group.
            _isDepententOnStateTransitions.Items = _inputsStates;

            AdditionalActivationConditionsGroup.Items = new List<ListItemModel>
            {
                _isWhenMobileNetworkWatchdog,
                _isWhenMobileDataWatchdog,
                _isWhenEthernetWatchdog,
                _isNoConnectionToServer,
                _isNoGsmSignal,
                _isWhenIncomingCallDetectedFromNumber,
                _isDepententOnStateTransitions,
            };

            // The ethernet watchdog option is still created and wired, but it is taken off the
            // list when the current device does not report ethernet support.
            if (!_context.CurrentContext.Properties.Support.Ethernet)
            {
                AdditionalActivationConditionsGroup.Items.Remove(_isWhenEthernetWatchdog);
            }
        }

        public void Search(BaseViewModel sender, SearchMessage message, SearchedElementsGroup searchedElementGroup)
        {
            // Only the general, activation-condition and advanced groups are searched; the
            // event-control group is not offered to the search.
            SearchAssistant.AddGroup(sender, _generalOptionsGroup, searchedElementGroup, message.SearchText, Output.DisplayName, this);
            SearchAssistant.AddGroup(sender, _additionalActivationConditionsGroup, searchedElementGroup, message.SearchText, Output.DisplayName, this);
            SearchAssistant.AddGroup(sender, _advancedSettingsGroup, searchedElementGroup, message.SearchText, Output.DisplayName, this);
        }

        public override void ViewAppearing()
        {
            base.ViewAppearing();
            
            var config = _context.CurrentContext.Config;
            // No output id is passed, so this reads the same parameter whichever output this view
            // model shows. It is reloaded each time the view appears, which picks up changes made
            // from another output's view.
            DwordParam timeOfOutputActivation = _memoryMapService.GetParam<TransmitterTimeOfOutputActivation>(config);
            _timeOfOutputActivation.LoadValueFrom(Converters.TenMilisecondsToMiliseconds(timeOfOutputActivation.Value));
        }

        /// <summary>
        /// Wires each control to its target. Most controls only update Output, and the memory map
        /// is changed later by UpdateContext.
        /// </summary>
        private void AddActions()
        {
            // global options
            _isWhenMobileDataWatchdog.ChangeStateAction =  () => { Output.ActivateWhenMobileDataWatchdog = _isWhenMobileDataWatchdog.Checked; };
            _isWhenEthernetWatchdog.ChangeStateAction = () => { Output.ActivateWhenEthernetWatchdog = _isWhenEthernetWatchdog.Checked; };
            _isWhenMobileNetworkWatchdog.ChangeStateAction = () => { Output.ActivateWhenMobileNetworkWatchdog = _isWhenMobileNetworkWatchdog.Checked; };
            _isNoGsmSignal.ChangeStateAction = () => { Output.ActivateWhenNoGsmSignal = _isNoGsmSignal.Checked; };
            _isNoConnectionToServer.ChangeStateAction = () => { Output.ActivateWhenNoConnectionToServer = _isNoConnectionToServer.Checked; };

            // event control sections
            _reactionTime.ChangeStateAction =
                () => { Output.ReactionTime = ((TimeElement)_reactionTime.SelectedItem == TimeElement.IMMEDIATELY) ? 0 : (uint)Converters.MilisecondsToTenMiliseconds(_reactionTime.SelectedValueInCustomValueType.Value); };

            _isWhenIncomingCallDetectedFromNumber.ChangeStateAction =
                () => { Output.ActivatePhoneNumber = _isWhenIncomingCallDetectedFromNumber.Checked ? _incomingPhoneNumber.Value : null; };

            _incomingPhoneNumber.ChangeStateAction =
                () => { Output.ActivatePhoneNumber = _incomingPhoneNumber.Value; };

            _isDepententOnStateTransitions.ChangeStateAction =
                () =>
                {
                    // Checking the box changes nothing by itself; the states come from the input
                    // combo boxes. Unchecking it outside Initialize resets every input state to
                    // the enum default.
                    if (_isInitializing || _isDepententOnStateTransitions.Checked) return;
                    for (int j = 0; j < Output.ActiveOutputByInputStates.Count; j++)
                    {
                        Output.ActiveOutputByInputStates[j] = default;
                    }
                };

            for (int i = 0; i < _inputsStates.Count; i++)
            {
                // Every input combo box gets the same action, since the lambda uses j and not i. A
                // change to any one of them copies all selections into Output. This assumes
                // Output.ActiveOutputByInputStates has no more entries than there are combo boxes.
                _inputsStates[i].ChangeStateAction =
                    () =>
                    {
                        if (_isInitializing) return;
                        for (int j = 0; j < Output.ActiveOutputByInputStates.Count; j++)
                        {
                            // A combo box with no selection is stored as the enum default.
                            Output.ActiveOutputByInputStates[j] = (ActiveOutputByInputStates)((object)(_inputsStates[j] as ComboBoxListItemModel).SelectedItem ?? default(ActiveOutputByInputStates));
                        }
                    };
            }

            // Unlike the other controls, this one writes straight into the current config, in tens
            // of milliseconds, instead of going through Output and UpdateContext.
            _timeOfOutputActivation.ChangeStateAction =
                () =>
                {
                    var config = _context.CurrentContext.Config;
                    TransmitterTimeOfOutputActivation timeOfOutputActivation = _memoryMapService.GetParam<TransmitterTimeOfOutputActivation>(config);
                    timeOfOutputActivation.Value = (uint)Converters.MilisecondsToTenMiliseconds(_timeOfOutputActivation.SelectedValueInCustomValueType.Value);
                    _memoryMapService.SetParam(config, timeOfOutputActivation);
                };
        }

        /// <summary>
        /// Packs the values held in Output into the given device's config. Each parameter is read,
        /// changed only at the slot for Output.Id, and written back, so other outputs' slots are
        /// kept.
        /// </summary>
        public void UpdateContext(IDevice device, bool validates = true)
        {
            var config = device.Config;

            TransmitterOutputsReactionTime outputsReactionTime = _memoryMapService.GetDtaParam<TransmitterOutputsReactionTime>(config);
            outputsReactionTime.Values[(int)Output.Id] = Output.ReactionTime;
            _memoryMapService.SetDtaParam(config, outputsReactionTime, true);

            // The three watchdog option records are read with indexes 2, 1 and 0. Ethernet uses
            // the first, mobile data and no server connection use the second, and mobile network
            // and no GSM signal use the third.
            TransmitterWatchdogOptionsParam globalOption = _memoryMapService.GetParam<TransmitterWatchdogOptionsParam>(config, 2);
            TransmitterWatchdogOptionsParam critical = _memoryMapService.GetParam<TransmitterWatchdogOptionsParam>(config, 1);
            TransmitterWatchdogOptionsParam notCritical = _memoryMapService.GetParam<TransmitterWatchdogOptionsParam>(config, 0);
            globalOption.SetActivateOutput((int)Output.Id, Output.ActivateWhenEthernetWatchdog);
            critical.SetActivateOutput((int)Output.Id, Output.ActivateWhenMobileDataWatchdog);
            notCritical.SetActivateOutput((int)Output.Id, Output.ActivateWhenMobileNetworkWatchdog);
            critical.SetImmediatelyActivateOutput((int)Output.Id, Output.ActivateWhenNoConnectionToServer);
            notCritical.SetImmediatelyActivateOutput((int)Output.Id, Output.ActivateWhenNoGsmSignal);
            _memoryMapService.SetParam(config, globalOption);
            _memoryMapService.SetParam(config, critical);
            _memoryMapService.SetParam(config, notCritical);

            TransmitterActiveOutputByInputAndNetworkAvailable active = _memoryMapService.GetDtaParam<TransmitterActiveOutputByInputAndNetworkAvailable>(config);
            TransmitterActivationOutputByInputAndNetworkNotAvailable notActive = _memoryMapService.GetDtaParam<TransmitterActivationOutputByInputAndNetworkNotAvailable>(config);

            // Input j maps to bit j + 1 (2U << j), so bit 0 of each value is never touched. For
            // example, input 0 uses mask 2 and input 2 uses mask 8.
            for (int j = 0; j < Output.ActiveOutputByInputStates.Count; j++)
            {
                // ActiveOutput sets the bit in both values. ActiveOnOutput sets it only in the
                // network-available value, ActiveOffOutput only in the not-available value, and
                // any other state clears it in both.
                active.Values[(int)Output.Id] = (Output.ActiveOutputByInputStates[j] == ActiveOutputByInputStates.ActiveOutput || Output.ActiveOutputByInputStates[j] == ActiveOutputByInputStates.ActiveOnOutput)
                    ? active.Values[(int)Output.Id] | (2U << j)
                    : active.Values[(int)Output.Id] & ~(2U << j);
                notActive.Values[(int)Output.Id] = (Output.ActiveOutputByInputStates[j] == ActiveOutputByInputStates.ActiveOutput || Output.ActiveOutputByInputStates[j] == ActiveOutputByInputStates.ActiveOffOutput)
                    ? notActive.Values[(int)Output.Id] | (2U << j)
                    : notActive.Values[(int)Output.Id] & ~(2U << j);
            }
            _memoryMapService.SetDtaParam(config, active, true);
            _memoryMapService.SetDtaParam(config, notActive, true);

            UpdateContextEventControlGroups(config);
        }

        /// <summary>
        /// The event combo boxes are found in EventsControlGroup, so this relies on Initialize
        /// having built that tree. Both lists are written back after all groups have been walked.
        /// </summary>
        private void UpdateContextEventControlGroups(Application.Core.Domain.MemoryMap.Config config)
        {
            var eventGroups = _context.TransmitterObservableDevice.MonitoringEventGroups;

            TransmitterOutputsAdvancedControl controlParam = _memoryMapService.GetDtaParam<TransmitterOutputsAdvancedControl>(config);
            TransmitterEventList eventsParam = _memoryMapService.GetDtaParam<TransmitterEventList>(config);

            foreach (var group in eventGroups)
            {
                UpdateContextEventControlGroup(group, eventsParam.Events, controlParam.Events);
            }

            _memoryMapService.SetDtaParam(config, controlParam);
            _memoryMapService.SetDtaParam(config, eventsParam);
        }

        /// <summary>
        /// Walks a group and its subgroups depth first. An event gets its selected action written
        /// at Output.Id only when it is in the device event list and has a combo box; events that
        /// were filtered out when the tree was built are skipped.
        /// </summary>
        private void UpdateContextEventControlGroup(MonitoringEventGroupModel eventGroup, IList<MonitoringEventBase> events, IList<TransmitterOutputsAdvancedControl.OutputsAdvancedControl> outputsAdvancedControl)
        {
            foreach (var item in eventGroup.MonitoringEvents)
            {
                int index = events.IndexOf(item.DeviceEvent);
                ComboBoxListItemModel cb = GetComboboxListItem(item.DeviceEvent);

                if (cb == null || index < 0) continue;

                outputsAdvancedControl[index].Outputs[(int)Output.Id] = (AdvancedOutputControlAction)cb.SelectedItem;
            }
            foreach (var group in eventGroup.SubGroups)
            {
                UpdateContextEventControlGroup(group, events, outputsAdvancedControl);
            }
        }

        /// <summary>
        /// Depth-first search over the expanders in EventsControlGroup. It returns the first combo
        /// box whose ExtraData equals the event, or null when none does.
        /// </summary>
        private ComboBoxListItemModel GetComboboxListItem(MonitoringEventBase e)
        {
            foreach (ListItemModel group in EventsControlGroup.Items)
            {
                if (group is GroupExpanderListItemModel g)
                {
                    ComboBoxListItemModel cb = GetComboboxListItem(g, e);
                    if (cb != null) return cb;
                }
            }
            return null;
        }

        private ComboBoxListItemModel GetComboboxListItem(GroupExpanderListItemModel groupItem, MonitoringEventBase e)
        {
            foreach (ListItemModel item in groupItem.Items)
            {
                if (item is GroupExpanderListItemModel group)
                {
                    ComboBoxListItemModel cb = GetComboboxListItem(group, e);
                    if (cb != null) return cb;
                }
                else if (item is ComboBoxListItemModel comboboxItem && comboboxItem.ExtraData.Equals(e)) return comboboxItem;
            }
            return null;
        }

        public void Initialize(WiredOutputTransmitterObservable output)
        {
            // A null output is ignored and the previous state is kept.
            if (output == null) return;

            _isInitializing = true;
            var config = _context.CurrentContext.Config;
            // A new helper is created on every call, so it always reflects the current observable
            // device.
            _monitoringHelper = new MonitoringHelper(_context.ObservableDevice);

            Output = output;
            Support = _context.CurrentContext.Properties.Support;

            _reactionTime.LoadValueFrom(Converters.TenMilisecondsToMiliseconds(output.ReactionTime));

            _isWhenMobileDataWatchdog.Checked = output.ActivateWhenMobileDataWatchdog;
            _isWhenMobileNetworkWatchdog.Checked = output.ActivateWhenMobileNetworkWatchdog;
            _isWhenEthernetWatchdog.Checked = output.ActivateWhenEthernetWatchdog;

            _isNoGsmSignal.Checked = output.ActivateWhenNoGsmSignal;
            _isNoConnectionToServer.Checked = output.ActivateWhenNoConnectionToServer;

            // The number field is filled only when an activation number is active; otherwise it
            // keeps its previous text.
            if (Output.IsActivePhoneNumber)
            {
                _incomingPhoneNumber.Value = Output.ActivatePhoneNumber;
            }
            _isWhenIncomingCallDetectedFromNumber.Checked = Output.IsActivePhoneNumber;

            // The transition box is checked when any input state is non-zero.
            _isDepententOnStateTransitions.Checked = output.ActiveOutputByInputStates.Any(e => (uint)e != 0);

			// The combo boxes are set only when the box is checked, so an unchecked box leaves the
			// selections from any earlier Initialize in place.
			if (_isDepententOnStateTransitions.Checked)
			{
                for(int i = 0; i < output.ActiveOutputByInputStates.Count; i++)
                {
                    (_inputsStates[i] as ComboBoxListItemModel).SelectedItem = (_inputsStates[i] as ComboBoxListItemModel).ComboBoxItems.SingleOrDefault(e => (ActiveOutputByInputStates)e == output.ActiveOutputByInputStates[i]);
                }
            }

            TransmitterOutputsAdvancedControl outputsAdvancedControl = _memoryMapService.GetDtaParam<TransmitterOutputsAdvancedControl>(config);
            TransmitterEventList transmitterEventList = _memoryMapService.GetDtaParam<TransmitterEventList>(config);

            // Initialize can run more than once, so the event groups and the list of loaded
            // actions are cleared before they are rebuilt.
            EventsControlGroup.Items.Clear();
            _comboBoxesWithActions.Clear();
            InitializeEventControlGroups(transmitterEventList.Events, outputsAdvancedControl.Events);

            // Parent summaries are refreshed only after the whole tree exists, because each group
            // is attached to its parent only once all its subgroups have been built.
            foreach (ComboBoxListItemModel item in _comboBoxesWithActions)
            {
                UpdateParentExtraInfo(item);
            }

            // If this is never reached, the transition and input actions stay disabled.
            _isInitializing = false;
        }

        /// <summary>
        /// Builds one top-level expander per monitoring event group of the transmitter device.
        /// </summary>
        private void InitializeEventControlGroups(IList<MonitoringEventBase> events, IList<TransmitterOutputsAdvancedControl.OutputsAdvancedControl> outputsAdvancedControl)
        {
            var eventGroups = _context.TransmitterObservableDevice.MonitoringEventGroups;

            foreach (var group in eventGroups)
            {
                InitializeEventControlGroup(EventsControlGroup, group, events, outputsAdvancedControl);
            }
        }

        /// <summary>
        /// Builds an expander for eventGroup with one combo box per output-control event, nests
        /// expanders for its subgroups, and attaches it to mainGroup only if it ended up with at
        /// least one item.
        /// </summary>
        private void InitializeEventControlGroup(ListItemModel mainGroup, MonitoringEventGroupModel eventGroup, IList<MonitoringEventBase> events, IList<TransmitterOutputsAdvancedControl.OutputsAdvancedControl> outputsAdvancedControl)
        {
            var group = new GroupExpanderListItemModel()
                {
                    Text = eventGroup.Name,
                    IsVisible = true,
                    IsVisibleExpanded = true,
                    Info = eventGroup.Description,
                    Parent = mainGroup
                };

            foreach (var eventModel in eventGroup.MonitoringEvents)
            {
                // SingleOrDefault throws if more than one device event equals the model's event,
                // and gives null if none does.
                MonitoringEventBase domainEvent = events.SingleOrDefault(ev => ev.Equals(eventModel.DeviceEvent));

                // Transmitter events that are not output-control events get no combo box at all.
                if (eventModel is TransmitterMonitoringEventModel transmitterEvent && !transmitterEvent.IsOutputControlEvent) continue;

                // An event missing from the device list is shown as the default action. Otherwise
                // the action comes from the same index in the advanced-control list, at this
                // output's slot.
                AdvancedOutputControlAction outputControlAction = domainEvent != null ? outputsAdvancedControl[events.IndexOf(domainEvent)].Outputs[(int)Output.Id] : default;
                string monitoringEventControlName = _monitoringHelper.GetMonitoringEventControlName(eventModel, false, out bool isVisible);
                var extraInfo = new ComboBoxListItemModel()
                {
                    Text = monitoringEventControlName,
                    ComboBoxItems = Enum.GetValues(typeof(AdvancedOutputControlAction)).Cast<object>().ToList(),
                    SelectedItem = outputControlAction,
                    IsVisible = isVisible,
                    IsVisibleExpanded = isVisible,
                    ExtraData = eventModel.DeviceEvent,
                    Parent = group
                };

                // Changing the selection refreshes the parent expanders' summary, with this combo
                // box as the caller.
                extraInfo.ChangeStateActionWithCaller += UpdateParentExtraInfo;
                group.Items.Add(extraInfo);

                if (outputControlAction != AdvancedOutputControlAction.DoNothing)
                {
                    _comboBoxesWithActions.Add(extraInfo);
                }
            }

            // Subgroups are added before the item count is checked, so a group that holds only
            // non-empty subgroups is still kept.
            foreach (var subGroup in eventGroup.SubGroups)
            {
                InitializeEventControlGroup(group, subGroup, events, outputsAdvancedControl);
            }

            // Groups left with no combo boxes and no non-empty subgroups are dropped.
            if (group.Items.Count > 0)
            {
                mainGroup.Items.Add(group);
            }
        }

        private void UpdateParentExtraInfo(ListItemModel sender)
        {
            // For the summary shown on the parent expanders, a combo box counts as set when its
            // selection is anything other than DoNothing.
            WindowHelper.Expander.UpdateParentExtraInfo(sender, cb => (AdvancedOutputControlAction)cb.SelectedItemObservable != AdvancedOutputControlAction.DoNothing);
        }

        #endregion

        #region Public properties

        public ModelGroup Group { get; set; }

        public WiredOutputTransmitterObservable Output
        {
            get => _output;
            set => SetProperty(ref _output, value);
        }

        /// <summary>
        /// Reads Output.Id, so this throws a NullReferenceException before Initialize has set a
        /// non-null output. The same holds for Title.
        /// </summary>
        public uint OrderKey => Output.Id;

        public DeviceSupportedProperties Support { get; set; }

        public override string Title => Output.DisplayName;

        #endregion

        #region Events

        public event System.Action Reorder;

        #endregion
    }
}
