/*
 * Edits one wired output of a device configuration and writes it back into the device memory map.
 * The constructor builds the edit fields and wires their change actions. Initialize copies a
 * TalrolorWiredOutputObservable into the fields, and most members read Output, so Initialize must
 * run first. Field edits flow through the ChangeStateActions into Output, and UpdateContext later
 * writes Output's id, name, duration, type and partition bits into the device config and section
 * list. The _noActions counter keeps RefreshOutputParams from running while fields are filled or
 * the duration list is rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Domain.SmartDevices;
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Domain.Outputs;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Factories;
using Application.Core.Interfaces;
using Application.Core.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Messages.RemoveMessages;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    /// <summary>
    /// Ordered by the output's zero-based Id, searchable through its general and partition groups,
    /// and able to write itself into a device through UpdateContext.
    /// </summary>
    public class WiredOutputViewModel : DeviceWithPartitionsViewModel,
        IOrderedViewModel<uint>,
        IInitializableViewModel<TalrolorWiredOutputObservable>, ISearchViewModel, IContextUpdater, IGroupedModel
    {
        /// <summary>
        /// Holds the name, output number, type, reaction time and remote reaction time fields, in
        /// that order.
        /// </summary>
        GroupListItemModel _generalOptionsGroup;

        /// <summary>
        /// Read through Output, so these are only usable after Initialize has set it.
        /// </summary>
        public override IDictionary<short, bool> Partitions => Output.Partitions;
        public override IList<Models.ListModels.ListItemPartitionModel> PartitionsInfo
        {
            get => Output.PartitionInfo;
            set => Output.PartitionInfo = value;
        }

        public GroupListItemModel GeneralOptionsGroup
        {
            get { return _generalOptionsGroup; }
            set { SetProperty(ref _generalOptionsGroup, value); }
        }

        GroupListItemModel _emergencyButtonsGroup;

        public GroupListItemModel EmergencyButtonsGroup
        {
            get { return _emergencyButtonsGroup; }
            set { SetProperty(ref _emergencyButtonsGroup, value); }
        }

        /// <summary>
        /// Set only by the type change action; false for Unused and Remote types or when the device
        /// lacks emergency button support.
        /// </summary>
        bool _emergencyButtonsGroupIsVisible;

        public bool EmergencyButtonsGroupIsVisible
        {
            get => _emergencyButtonsGroupIsVisible;
            set => SetProperty(ref _emergencyButtonsGroupIsVisible, value);
        }

        TalrolorWiredOutputObservable _output;

        public TalrolorWiredOutputObservable Output
        {
            get { return _output; }
            set { SetProperty(ref _output, value); }
        }

        /// <summary>
        /// Zero-based, while the output number combo shows Id + 1.
        /// </summary>
        public uint OrderKey => Output.Id;
        public ModelGroup Group { get; set; }

        /// <summary>
        /// The list depends on Support and the selected type, so it must be rebuilt after either
        /// changes. Index 0 is plain ALWAYS here, and UpdateOutputDurationList later swaps it for
        /// the type-specific ALWAYS variant.
        /// </summary>
        IList<object> GetDurationItems()
        {
            var list = new List<object>
            {
                TimeElement.ALWAYS,
                TimeElement.SEC_1,
                TimeElement.SEC_3,
                TimeElement.SEC_4,
                TimeElement.SEC_5,
                TimeElement.SEC_6,
                TimeElement.SEC_7,
                TimeElement.SEC_8,
                TimeElement.SEC_9,
                TimeElement.SEC_10,
                TimeElement.SEC_11,
                TimeElement.SEC_12,
                TimeElement.SEC_15,
                TimeElement.SEC_17,
                TimeElement.SEC_19,
                TimeElement.SEC_20,
                TimeElement.CUSTOM
            };

            // MEMORY is offered only for Alarm and Fire outputs on devices with alarm memory. A
            // null or non-OutputType selection adds nothing.
            if (Support.AlarmMemory && _type.SelectedItem is OutputType outputType &&
                (outputType == OutputType.Alarm || outputType == OutputType.Fire))
            {
                list.Add(TimeElement.MEMORY);
            }

            return list;
        }

        public DeviceSupportedProperties Support { get; set; }

        /// <summary>
        /// The title always follows the output's numbered display name, and assignments are
        /// ignored.
        /// </summary>
        public override string Title
        {
            get => Output.DisplayNameWithNumber;
            set { }
        }

        bool IsRemote => (OutputType) _type.SelectedItemObservable == OutputType.Remote;
        bool IsUnused => (OutputType) _type.SelectedItemObservable == OutputType.Unused;

        readonly TextListItemModel _name;
        readonly ComboBoxListItemModel _outputNumber;
        readonly ComboBoxListItemModel _type;
        readonly ComboBoxTimeItemModel _remoteReactionTime;
        readonly ComboBoxTimeItemModel _reactionTime;
        readonly CheckableWithIconListItemModel _isEmergencyButtonFire;
        readonly CheckableWithIconListItemModel _isEmergencyButtonHelp;
        readonly CheckableWithIconListItemModel _isEmergencyButtonPanic;
        readonly IMemoryMapService _memoryMapService;
        /// <summary>
        /// Raised when the output number, and therefore OrderKey, changes, so the owning list can
        /// re-sort.
        /// </summary>
        public event Action Reorder;

        /// <summary>
        /// Writes the new partition bits into the current context's config as soon as the base
        /// class has handled the change.
        /// </summary>
        protected override void PartitionsChanged(PartitionsChangedMessage obj)
        {
            base.PartitionsChanged(obj);
            UpdatePartitionContext(_context.CurrentContext, Output.Id);
        }

        /// <summary>
        /// Builds the edit fields once; Initialize fills them from the output being edited and the
        /// duration list is set there, because it depends on the output type.
        /// </summary>
        public WiredOutputViewModel(IDataContext context, IMemoryMapService memoryMapService) : base(context)
        {
            _memoryMapService = memoryMapService;

            _generalOptionsGroup = new GroupListItemModel { Text = Resource.Details };
            _emergencyButtonsGroup = new GroupListItemModel { Text = Resource.EmergencyButtons };

            _name = new TextListItemModel(15) { Text = Resource.Name };
            _outputNumber = new ComboBoxListItemModel { Text = Resource.OutputNumber };
            _type = new ComboBoxListItemModel
            {
                Text = Resource.Type,
                ComboBoxItems = Enum.GetValues(typeof(OutputType)).Cast<object>().ToList()
            };
            _reactionTime = new ComboBoxTimeItemModel
            {
                Text = Resource.OutputReactionTime,
                CustomValueSelector = new NumericListItemModel { Min = 1, Max = 65535, Text = Resource.OutputReactionTime, Sufix = Resource.UnitSecondSufix },
                CustomValueType = TimeValue.TimeType.SEC
            };
            _remoteReactionTime = new ComboBoxTimeItemModel
            {
                Text = Resource.OutputReactionTime,
                ComboBoxItems = new List<object>
                {
                    TimeElement.SEC_1,
                    TimeElement.SEC_3,
                    TimeElement.SEC_5,
                    TimeElement.SEC_7,
                    TimeElement.SEC_10,
                    TimeElement.SEC_15,
                    TimeElement.SEC_20,
                    TimeElement.CUSTOM
                },
                CustomValueSelector = new NumericListItemModel { Min = 1, Max = 65535, Text = Resource.OutputReactionTime, Sufix = Resource.UnitSecondSufix },
                CustomValueType = TimeValue.TimeType.SEC,
                IsVisible = false
            };
            _isEmergencyButtonFire = new CheckableWithIconListItemModel { Text = Resource.Fire };
            _isEmergencyButtonHelp = new CheckableWithIconListItemModel { Text = Resource.Help };
            _isEmergencyButtonPanic = new CheckableWithIconListItemModel { Text = Resource.Panic1 };

            Group = new ModelGroup { GroupId = (long)GroupType.WiredOutput, GroupTitle = Functions.EnumDescriptionToString(GroupType.WiredOutput) };
            CheckIfDoesntContainZoneNumber();

            InitializeGroups();
            AddActions();
        }

        public void Search(BaseViewModel sender, Application.Core.MvvmApp.Messages.SearchMessage message, Application.Core.MvvmApp.Models.SearchedElementsGroup searchedElementGroup)
        {
            SearchAssistant.AddGroup(sender, _generalOptionsGroup, searchedElementGroup, message.SearchText, Output.DisplayName, this);
            SearchAssistant.AddGroup(sender, _partitionsGroup, searchedElementGroup, message.SearchText, Output.DisplayName, this);
        }

        /// <summary>
        /// Nesting counter. While it is above zero, RefreshOutputParams returns at once, so
        /// programmatic field updates do not feed back into Output.
        /// </summary>
        int _noActions;

        public void Initialize(TalrolorWiredOutputObservable output)
        {
            // A null output leaves the view model unchanged, with Output still unset.
            if (output == null)
            {
                return;
            }

            // Support is read before the duration list is built, because GetDurationItems reads
            // it.
            Support = _context.CurrentContext.Properties.Support;
            Output = output;
            _name.Value = output.Name;
            _name.Hint = output.DisplayName;

            _noActions++;

            _reactionTime.ComboBoxItems = GetDurationItems();
            // The combo holds every OutputType value, so this picks the one equal to output.Type,
            // or null if none matches.
            _type.SelectedItem = _type.ComboBoxItems.SingleOrDefault(e => (OutputType) e == output.Type);
            // Rebuilt now that the type is selected, so MEMORY appears for Alarm and Fire outputs.
            _reactionTime.ComboBoxItems = GetDurationItems();

            // Runs while the counter is raised, so selecting the stored duration does not rewrite
            // Output.Duration or IsBistable.
            LoadOutputDurationWith(output.Duration);
            InitializeEmergencyButtons(output);

            _noActions--;

            // Runs after the counter is back to zero, so it sets field visibility and syncs
            // IsBistable and Duration from the loaded selection.
            RefreshPartitions();
            RefreshOutputParams();
        }

        /// <summary>
        /// On devices with wireless sirens without zones, the model is filed under group 3 with the
        /// generic Output title instead of the wired output group.
        /// </summary>
        void CheckIfDoesntContainZoneNumber()
        {
            if (_context.CurrentContext.Properties.Support.WirelessSirenWithoutZones)
            {
                Group.GroupId = 3;
                Group.GroupTitle = Functions.EnumDescriptionToString(GroupType.Output);
            }
        }


        void InitializeEmergencyButtons(TalrolorWiredOutputObservable output)
        {
            _isEmergencyButtonFire.Checked = output.IsEmergencyButtonFire;
            // Each button icon is picked by the KP32 support flag, e.g. "KP32FireButton" versus
            // "KPFireButton".
            _isEmergencyButtonFire.IconResourceName = Support.KP32 ? "KP32FireButton" : "KPFireButton";
            _isEmergencyButtonHelp.Checked = output.IsEmergencyButtonHelp;
            _isEmergencyButtonHelp.IconResourceName = Support.KP32 ? "KP32HelpButton" : "KPHelpButton";
            _isEmergencyButtonPanic.Checked = output.IsEmergencyButtonPanic;
            _isEmergencyButtonPanic.IconResourceName = Support.KP32 ? "KP32PanicButton" : "KPPanicButton";
        }

        /// <summary>
        /// Rebuilds the free output numbers on each appearance, since other outputs may have taken
        /// or released numbers. It then makes sure the first duration entry matches the current
        /// type's ALWAYS variant.
        /// </summary>
        public override void ViewAppearing()
        {
            RefreshPartitions();
            UpdateOutputNumberList();

            if (_reactionTime.ComboBoxItems.Count == 0)
            {
                _reactionTime.ComboBoxItems = GetDurationItems();
            }

            UpdateOutputDurationList();
        }

        /// <summary>
        /// Durations here are in seconds. A bistable output shows the type's ALWAYS variant, and
        /// any other output loads the stored duration into both the normal and remote selectors. A
        /// zero duration on a non-bistable output first selects SEC_1 before the stored value is
        /// loaded.
        /// </summary>
        void LoadOutputDurationWith(uint duration)
        {
            if (duration == 0 && !Output.IsBistable)
            {
                _reactionTime.SelectedItem = TimeElement.SEC_1;
                _remoteReactionTime.SelectedItem = TimeElement.SEC_1;
            }

            if (Output.IsBistable)
            {
                _reactionTime.SelectedItem = GetAlwaysElementValue();
            }
            else
            {
                _reactionTime.LoadValueFrom(TimeValue.TimeType.SEC, duration);
                _remoteReactionTime.LoadValueFrom(TimeValue.TimeType.SEC, duration);
            }
        }

        /// <summary>
        /// Replaces index 0 of the reaction time list with the ALWAYS variant for the current type,
        /// while keeping the user's choice. Example: with ALWAYS_Alarm selected and the type
        /// changed to Fire, index 0 becomes ALWAYS_Fire, and that entry is selected again.
        /// </summary>
        void UpdateOutputDurationList()
        {
            // Checked by name prefix, so ALWAYS and every ALWAYS_* variant count as an "always"
            // selection.
            bool wasAlwaysYes = Enum.GetName(typeof(TimeElement), (TimeElement) _reactionTime.SelectedItem).StartsWith("ALWAYS");
            object oldCustomValue = _reactionTime.CustomValue;
            bool customValueWasSet = _reactionTime.CustomValue != null;
            object newItem = _reactionTime.SelectedItem;
            TimeElement always = GetAlwaysElementValue();

            TimeElement firstItemFromCombobox = (TimeElement)_reactionTime.ComboBoxItems.First();

            // Keeps RefreshOutputParams inert while the list and selection are swapped.
            _noActions++;
            if (firstItemFromCombobox != always)
            {
                var elements = _reactionTime.ComboBoxItems.ToArray();
                elements[0] = GetAlwaysElementValue();
                _reactionTime.ComboBoxItems[0] = GetAlwaysElementValue();
                _reactionTime.ComboBoxItems = _reactionTime.ComboBoxItems;

                // Binding an empty list and a null selection before the new array means the combo
                // box sees a change of list and selection.
                _reactionTime.ComboBoxItems = new List<object>();
                _reactionTime.SelectedItem = null;

                _reactionTime.ComboBoxItems = elements;

                // An earlier ALWAYS-type choice maps to the new first entry, and any other preset
                // keeps its previous item.
                if (!customValueWasSet)
                {
                    _reactionTime.SelectedItem = wasAlwaysYes ? _reactionTime.ComboBoxItems.First() : newItem;
                }
                else
                {
                    // A custom seconds value is restored as it was, instead of selecting a preset.
                    _reactionTime.CustomValue = oldCustomValue;
                }
            }
            _noActions--;
        }

        /// <summary>
        /// Alarm, ArmedStatus, Disarm, Fault, Fire and Suspend have their own ALWAYS variant. Any
        /// other type, or no OutputType selection, gets plain ALWAYS.
        /// </summary>
        TimeElement GetAlwaysElementValue()
        {
            if (!(_type.SelectedItem is OutputType outputType))
            {
                return TimeElement.ALWAYS;
            }

            switch (outputType)
            {
                case OutputType.Alarm:
                    return TimeElement.ALWAYS_Alarm;
                case OutputType.ArmedStatus:
                    return TimeElement.ALWAYS_ArmedStatus;
                case OutputType.Disarm:
                    return TimeElement.ALWAYS_Disarm;
                case OutputType.Fault:
                    return TimeElement.ALWAYS_Fault;
                case OutputType.Fire:
                    return TimeElement.ALWAYS_Fire;
                case OutputType.Suspend:
                    return TimeElement.ALWAYS_Suspend;
                default:
                    return TimeElement.ALWAYS;
            }
        }

        void InitializeGroups()
        {
            GeneralOptionsGroup.Items = new List<ListItemModel>
            {
                _name,
                _outputNumber,
                _type,
                _reactionTime,
                _remoteReactionTime
            };
            EmergencyButtonsGroup.Items = new List<ListItemModel>
            {
                _isEmergencyButtonFire,
                _isEmergencyButtonHelp,
                _isEmergencyButtonPanic
            };
            InitializePartitions();
        }

        /// <summary>
        /// The output number action is not attached here. UpdateOutputNumberList attaches it once
        /// the number list exists.
        /// </summary>
        void AddActions()
        {
            _name.ChangeStateAction = () => { Output.Name = _name.Value; };

            // Runs for user changes and for the programmatic selection in Initialize. A selection
            // that is not an OutputType is ignored.
            _type.ChangeStateAction = () =>
            {
                if (!(_type.SelectedItemObservable is OutputType))
                {
                    return;
                }

                // Unused and Remote outputs have no partitions or emergency buttons to edit.
                PartitionGroupIsVisible = !IsUnused && !IsRemote;
                EmergencyButtonsGroupIsVisible = Support.EmergencyButtons && !IsUnused && !IsRemote;

                // Output.Type is set before RefreshOutputParams, which reads the type for field
                // visibility.
                Output.Type = (OutputType)_type.SelectedItem;
                RefreshOutputParams();
                UpdateOutputDurationList();
            };

            // Each reaction time change recomputes IsBistable and Duration.
            _reactionTime.ChangeStateAction = RefreshOutputParams;
        }

        /// <summary>
        /// Converts the 1-based combo value back to a zero-based Id. For example, choosing 3 sets
        /// Id 2. Nothing happens when the Id is unchanged or no number is selected.
        /// </summary>
        void UpdateOutputNumber()
        {
            if (_outputNumber.ComboBoxItems.Count == 0 || _outputNumber.SelectedItemObservable == null)
            {
                return;
            }

            var id = (short)((int)_outputNumber.SelectedItemObservable - 1);
            if (Output.Id != id)
            {
                Output.Id = (ushort) id;
                _name.Hint = Output.DisplayName;
                // The display name hint and ordering depend on the Id, so both are refreshed when
                // it moves.
                Reorder?.Invoke();
            }
        }

        /// <summary>
        /// Offers each number from 1 to the device's wired output count whose zero-based index is
        /// not taken by another wired output or by a smart device's LineOut. This output's own
        /// number is always offered.
        /// </summary>
        void UpdateOutputNumberList()
        {
            var max = _context.ObservableDevice.Counts.WiredOutputs;
            var list = new List<object>(max);
            for (var i = 0; i < max; i++)
            {
                // Because && binds tighter than ||, this reads as free-on-both-counts OR own id.
                // Example: with a count of 4, ids 0 and 2 taken, and this output at id 2, the list
                // is 2, 3, 4.
                if (!_context.ObservableDevice.WiredOutputs.Any(el => el.Id == i) && !_context
                        .ObservableDevice.SmartDevices.OfType<ISmartDeviceOutput>()
                        .Any(el => el.LineOut == i) || Output.Id == i)
                {
                    list.Add(i + 1);
                }
            }

            // Detached while the list is replaced, so rebinding the combo cannot run
            // UpdateOutputNumber against a half-built selection.
            _outputNumber.ChangeStateAction -= UpdateOutputNumber;
            _outputNumber.ComboBoxItems = list;
            _outputNumber.ChangeStateAction += UpdateOutputNumber;
            // Reselects this output's own number, which is always in the list.
            _outputNumber.SelectedItem = _outputNumber.ComboBoxItems.FirstOrDefault(o => (int)o == Output.Id + 1);
        }

        /// <summary>
        /// Syncs Output from the reaction time fields and updates visibility. The counter check
        /// skips nested calls coming from UpdateOutputDurationList or from field loading.
        /// </summary>
        void RefreshOutputParams()
        {
            if (_noActions != 0)
            {
                return;
            }

            _noActions++;

            // Any ALWAYS variant selected makes the output bistable.
            var wasAlwaysYes = Enum.GetName(typeof(TimeElement), (TimeElement)_reactionTime.SelectedItem).StartsWith("ALWAYS");
            Output.IsBistable = wasAlwaysYes;

            var type = (OutputType)_type.SelectedItemObservable;

            // Unused, Remote and Thermostat outputs hide the normal reaction time, and only Remote
            // outputs show the remote one.
            _reactionTime.IsVisible = !IsUnused && !IsRemote && type != OutputType.Thermostat;
            _remoteReactionTime.IsVisible = IsRemote;

            // Stored in seconds, the custom value type of both selectors. It comes from the remote
            // selector for Remote outputs and from the normal one otherwise.
            Output.Duration = IsRemote
                ? (uint)_remoteReactionTime.SelectedValueObservableInCustomValueType.Value
                : (uint)_reactionTime.SelectedValueObservableInCustomValueType.Value;

            UpdateOutputDurationList();

            _noActions--;

            // A bistable output hides the Help and Panic buttons, while Fire stays visible.
            _isEmergencyButtonHelp.IsVisible = !Output.IsBistable;
            _isEmergencyButtonPanic.IsVisible = !Output.IsBistable;
        }

        /// <summary>
        /// Publishes a removal request carrying a callback that closes this view.
        /// </summary>
        public void Remove()
        {
            _messenger.Publish(new RemoveDeviceMessage(this, this, async () => await CloseCommand()));
        }

        /// <summary>
        /// Rebuilds the output's section list from scratch and writes its params into device.Config
        /// at index Id, then adds a new domain output carrying those sections to
        /// device.WiredOutputs.
        /// </summary>
        public void UpdateContext(IDevice device, bool validates = true)
        {
            var index = Output.Id;
            Output.SnapLSections.Clear();
            Output.AddOrUpdateSection(new SectionValue(SectionType.Number, 2000 + index));
            Output.AddOrUpdateSection(new SectionValue(SectionType.LineOut, 1, index + 1));

            var optionsParam = _memoryMapService.GetParam<TalrolorOutputOptions>(device.Config, index);
            // Marks the output slot as enabled. The options section is written again by
            // UpdatePartitionContext after the partition bits are set.
            optionsParam.IsDisabled = false;
            _memoryMapService.SetParam(device.Config, optionsParam);
            Output.AddOrUpdateSection(new SectionValue(SectionType.OutputData_Options, optionsParam.Value));

            UpdatePartitionContext(device, index);

            var outputNameParam = _memoryMapService.GetParam<TalrolorOutputName>(device.Config, index);
            outputNameParam.Value = _name.Value;
            _memoryMapService.SetParam(device.Config, outputNameParam);
            Output.AddOrUpdateSection(new SectionValue(SectionType.NameOutputWired, outputNameParam.Value));

            var durParam = _memoryMapService.GetParam<TalrolorOutputDuration>(device.Config, index);
            var durationTimeSec = IsRemote ? _remoteReactionTime.SelectedValueInCustomValueType.Value : _reactionTime.SelectedValueInCustomValueType.Value;
            // Seconds are converted to the device's ten-millisecond units, so 5 seconds is stored
            // as 500.
            durParam.Value = (uint)Converters.SecondsToTenMiliseconds(durationTimeSec);
            _memoryMapService.SetParam(device.Config, durParam);
            Output.AddOrUpdateSection(new SectionValue(SectionType.OutputData_Duration, durParam.Value));

            var typeParam = _memoryMapService.GetParam<TalrolorOutputType>(device.Config, index);
            // A negative enum value is stored as 0, and other values are truncated to a byte.
            typeParam.Value = (byte)((int) _type.SelectedItemObservable < 0 ? 0 : (int) _type.SelectedItemObservable);
            _memoryMapService.SetParam(device.Config, typeParam);
            Output.AddOrUpdateSection(new SectionValue(SectionType.OutputData_Type, typeParam.Value));

            // The factory's output gets the same section list that was just filled on Output.
            var output = OutputFactory.GetTalrolorWiredOutput(Output);
            output.SnapLSections = Output.SnapLSections;

            device.WiredOutputs.Add(output);
        }

        /// <summary>
        /// Sets one option bit for each partition index below the device's partition count. A
        /// missing key in Output.Partitions counts as false. Example: with {0: true, 2: false} and
        /// four partitions, only bit 0 is set.
        /// </summary>
        void UpdatePartitionContext(IDevice device, int id)
        {
            var optionsParam = _memoryMapService.GetParam<TalrolorOutputOptions>(device.Config, id);

            for (short i = 0; i < device.Counts.Partitions; i++)
            {
                var check = Output.Partitions.ContainsKey(i) && Output.Partitions[i];
                optionsParam.SetPartition(i, check);
            }

            _memoryMapService.SetParam(device.Config, optionsParam);
            // Both the options value and a partitions mask built from the same dictionary are
            // recorded as sections.
            Output.AddOrUpdateSection(new SectionValue(SectionType.OutputData_Options, optionsParam.Value));
            Output.AddOrUpdateSection(new SectionValue(SectionType.Partitions, Functions.GetPartitionsMask(Output.Partitions)));
        }
    }
}
