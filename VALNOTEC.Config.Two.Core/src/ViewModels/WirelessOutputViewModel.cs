/*
 * Edits a single wireless output of a panel and writes it back into the panel configuration. The
 * constructor builds fixed list items for name, zone number, output number, type, duration and
 * three emergency buttons, and wires their change actions to copy edits into the Output
 * observable. Initialize loads an output into those items and must run before anything that reads
 * Output or Support. ViewAppearing rebuilds the zone and output number lists from the slots not
 * taken by other devices. The _noActions counter stops RefreshOutputParams while the code itself
 * changes items. UpdateContext writes memory-map parameters and packet sections, then adds the
 * output to the device's WirelessOutputs.
 */
using System.Collections.Generic;
using System.Linq;
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.Outputs;
using Application.Core.Domain.SmartDevices;
using Application.Core.Interfaces;
using Application.Core.Models;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Messages.RemoveMessages;
using VALNOTEC.Config.Two.Core.Models.ListModels;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class WirelessOutputViewModel : DeviceWithPartitionsViewModel, IOrderedViewModel<uint>, IOrderedViewModel,
        IGroupedModel, IInitializableViewModel<TalrolorWirelessOutputObservable>, ISearchViewModel, IContextUpdater
    {
        /// <summary>
        /// Set once in the constructor. When false, the zone item is removed, the zone number
        /// follows the output number, OrderKey uses the output Id, and the model is moved to the
        /// outputs group.
        /// </summary>
        private bool _zonesAvailable { get; set; }
        private GroupListItemModel _generalOptionsGroup;
        private TalrolorWirelessOutputObservable _output;
        private readonly TextListItemModel _name;
        private readonly ComboBoxListItemModel _zoneNumber;
        private readonly ComboBoxListItemModel _outputNumber;
        private readonly ComboBoxListItemModel _type;
        private readonly ComboBoxTimeItemModel _duration;

        private GroupListItemModel _emergencyButtonsGroup;
        private readonly CheckableWithIconListItemModel _isEmergencyButtonFire;
        private readonly CheckableWithIconListItemModel _isEmergencyButtonHelp;
        private readonly CheckableWithIconListItemModel _isEmergencyButtonPanic;
        private bool _emergencyButtonsGroupIsVisible;
        /// <summary>
        /// Reads and writes panel configuration parameters, most of them indexed by the output Id
        /// or the wireless device number.
        /// </summary>
        private readonly IMemoryMapService _memoryMapService;
        
        /// <summary>
        /// Partitions are read through Output, so they can only be used after Initialize has set
        /// it.
        /// </summary>
        public override IDictionary<short, bool> Partitions => Output.Partitions;
        public override IList<ListItemPartitionModel> PartitionsInfo
        {
            get => Output.PartitionInfo;
            set => Output.PartitionInfo = value;
        }

        /// <summary>
        /// Ordering
        /// </summary>
        public event System.Action Reorder;

        public GroupListItemModel GeneralOptionsGroup
        {
            get => _generalOptionsGroup;
            set => SetProperty(ref _generalOptionsGroup, value);
        }

        public TalrolorWirelessOutputObservable Output
        {
            get => _output;
            set => SetProperty(ref _output, value);
        }

        public override string Title => Output.DisplayNameWithNumber;

        public GroupListItemModel EmergencyButtonsGroup
        {
            get => _emergencyButtonsGroup;
            set => SetProperty(ref _emergencyButtonsGroup, value);
        }

        public bool EmergencyButtonsGroupIsVisible
        {
            get => _emergencyButtonsGroupIsVisible;
            set => SetProperty(ref _emergencyButtonsGroupIsVisible, value);
        }

        /// <summary>
        /// Copied from the current context in Initialize. The type change action and UpdateContext
        /// read it, so it is null until Initialize runs.
        /// </summary>
        public DeviceSupportedProperties Support { get; set; }

        /// <summary>
        /// Panels with zones sort by the wireless device number. Panels without zones offset the Id
        /// by 256: an output with Id 3 sorts under key 259.
        /// </summary>
        public uint OrderKey => _zonesAvailable ? Output.WirelessDevice.Number : (uint)(256 + Output.Id);

        public virtual ModelGroup Group { get; set; }

        /// <summary>
        /// Counter rather than flag, so nested guarded sections stay guarded until the outermost
        /// one decrements. RefreshOutputParams does nothing while it is above zero.
        /// </summary>
        private int _noActions = 0;

        /// <summary>
        /// After the base class applies the partition change, the partition bits for this output
        /// are written straight into the current context's configuration.
        /// </summary>
        protected override void PartitionsChanged(PartitionsChangedMessage obj)
        {
            base.PartitionsChanged(obj);
            var outputId = (int)Output.Id;
            UpdatePartitionContext(_context.CurrentContext, outputId);
        }

        /// <summary>
        /// Builds the edit fields once. Panels whose wireless sirens have no zones show no zone
        /// number, and the output is listed in the outputs group instead.
        /// </summary>
        public WirelessOutputViewModel(IDataContext context, IMemoryMapService memoryMapService) : base(context)
        {
            _memoryMapService = memoryMapService;
            // The support flag is negated: zones are available unless the panel reports wireless
            // sirens without zones.
            _zonesAvailable = !context.CurrentContext.Properties.Support.WirelessSirenWithoutZones;

            _generalOptionsGroup = new GroupListItemModel { Text = Resource.Details };
            _emergencyButtonsGroup = new GroupListItemModel { Text = Resource.EmergencyButtons };

            _name = new TextListItemModel(15) { Text = Resource.Name };
            _zoneNumber = new ComboBoxListItemModel { Text = Resource.ZoneNumber };
            _outputNumber = new ComboBoxListItemModel { Text = Resource.OutputNumber };
            // Every OutputType value is boxed as an object. Initialize and the change actions cast
            // the items back to OutputType.
            _type = new ComboBoxListItemModel
            {
                Text = Resource.Type,
                ComboBoxItems = System.Enum.GetValues(typeof(OutputType)).Cast<object>().ToList()
            };
            // A custom duration is entered in seconds, from 1 to 65535.
            _duration = new ComboBoxTimeItemModel
            {
                Text = Resource.Duration,
                CustomValueSelector = new NumericListItemModel { Min = 1, Max = 65535, Text = Resource.Duration, Sufix = Resource.UnitSecondSufix },
                CustomValueType = TimeValue.TimeType.SEC
            };
            _isEmergencyButtonFire = new CheckableWithIconListItemModel { Text = Resource.Fire };
            _isEmergencyButtonHelp = new CheckableWithIconListItemModel { Text = Resource.Help };
            _isEmergencyButtonPanic = new CheckableWithIconListItemModel { Text = Resource.Panic1 };

            // Defaults to the devices-with-zones group. InitializeGroups changes this when zones
            // are not available.
            Group = new ModelGroup { GroupId = (long)GroupType.DevicesWithZones, GroupTitle = Functions.EnumDescriptionToString(GroupType.DevicesWithZones) };

            // The groups are filled before the change actions are attached. The actions read
            // Output, which stays null until Initialize.
            InitializeGroups();
            AddActions();
        }

        /// <summary>
        /// Matches in the general options group, the partitions group and the serial number are all
        /// reported under this output's display name.
        /// </summary>
        public void Search(BaseViewModel sender, SearchMessage message, SearchedElementsGroup searchedElementGroup)
        {
            SearchAssistant.AddGroup(sender, _generalOptionsGroup, searchedElementGroup,
                message.SearchText, Output.DisplayName, this);
            SearchAssistant.AddGroup(sender, _partitionsGroup, searchedElementGroup,
                message.SearchText, Output.DisplayName, this);
            SearchAssistant.AddSearchElement(sender, Resource.Details, Resource.SerialNumber + ": " +
                                Output.WirelessDevice.SerialNumberReadable, searchedElementGroup, message.SearchText,
                Output.DisplayName, this);
        }

        /// <summary>
        /// Builds a new list on each call, so no two combo boxes share one instance. The first
        /// entry is plain ALWAYS, which UpdateOutputDurationList later swaps for the variant that
        /// fits the selected type.
        /// </summary>
        private IList<object> GetDurationItems()
        {
            return new List<object>
            {
                TimeElement.ALWAYS,
                TimeElement.MS_100,
                TimeElement.MS_500,
                TimeElement.SEC_1,
                TimeElement.SEC_2,
                TimeElement.SEC_5,
                TimeElement.SEC_10,
                TimeElement.SEC_30,
                TimeElement.MIN_1,
                TimeElement.MIN_3,
                TimeElement.MIN_5,
                TimeElement.CUSTOM
            };
        }

        /// <summary>
        /// The number lists are rebuilt every time the view appears, because other devices may have
        /// taken or released slots. The duration items are only filled when the list is still
        /// empty.
        /// </summary>
        public override void ViewAppearing()
        {
            UpdateZoneNumberList();
            UpdateOutputNumberList();

            if (_duration.ComboBoxItems.Count == 0)
            {
                _duration.ComboBoxItems = GetDurationItems();
            }

            RefreshPartitions();
            UpdateOutputDurationList();
        }

        /// <summary>
        /// Keeps the first duration entry equal to GetAlwaysElementValue for the current type and
        /// keeps the user's choice. For example, with type Fire and ALWAYS selected, the first
        /// entry becomes ALWAYS_Fire and is selected. A timed choice such as SEC_5 is selected
        /// again, and a custom value is restored as a custom value.
        /// </summary>
        private void UpdateOutputDurationList()
        {
            // Matching on the enum name prefix treats every ALWAYS variant as "always". The cast
            // needs a duration to be selected.
            var always = System.Enum.GetName(typeof(TimeElement), (TimeElement) _duration.SelectedItem).StartsWith("ALWAYS");
            var customVal = _duration.CustomValue;
            var customVisible = _duration.CustomValue != null;
            var oldSel = _duration.SelectedItem;

            var newAlways = GetAlwaysElementValue();
            var firstElem = (TimeElement) _duration.ComboBoxItems.First();

            // Guards the selection changes below, so RefreshOutputParams does not write a
            // half-rebuilt duration into Output.
            _noActions++;

            // Nothing is rebuilt when the first entry already matches the type's ALWAYS variant.
            if (firstElem != newAlways)
            {
                var arr = _duration.ComboBoxItems.ToArray();

                arr[0] = GetAlwaysElementValue();

                _duration.ComboBoxItems[0] = GetAlwaysElementValue();
                _duration.ComboBoxItems = _duration.ComboBoxItems;

                // The items are passed through an empty list with no selection before the rebuilt
                // array is assigned. The selection is then set again against the new items.
                _duration.ComboBoxItems = new List<object>();
                _duration.SelectedItem = null;

                _duration.ComboBoxItems = arr;
                // If a custom value was shown, it is restored. Otherwise the new first entry
                // replaces an old ALWAYS variant, or the old timed entry is selected again.
                if (!customVisible)
                {
                    _duration.SelectedItem = always ? _duration.ComboBoxItems.First() : oldSel;
                }
                else
                {
                    _duration.CustomValue = customVal;
                }
            }

            _noActions--;
        }

        /// <summary>
        /// Falls back to plain ALWAYS when no OutputType is selected, and for any type without its
        /// own variant, such as DryContact.
        /// </summary>
        private TimeElement GetAlwaysElementValue()
        {
            if (!(_type.SelectedItem is OutputType)) return TimeElement.ALWAYS;
            switch ((OutputType)_type.SelectedItem)
            {
                case OutputType.Alert:
                    return TimeElement.ALWAYS_Alert;
                case OutputType.Warning:
                    return TimeElement.ALWAYS_Warning;
                case OutputType.Fire:
                    return TimeElement.ALWAYS_Fire;
                case OutputType.Alarm:
                    return TimeElement.ALWAYS_Alarm;
                case OutputType.Evacuate:
                    return TimeElement.ALWAYS_Evacuate;
                case OutputType.MultipleEvacuate:
                    return TimeElement.ALWAYS_MultipleEvacuate;
                default:
                    return TimeElement.ALWAYS;
            }
        }

        /// <summary>
        /// A null output is ignored. Loading runs under _noActions, so filling the items does not
        /// write back into Output. One RefreshOutputParams call afterwards applies the derived
        /// visibility and values.
        /// </summary>
        public void Initialize(TalrolorWirelessOutputObservable output)
        {
            if (output == null) return;
            Support = _context.CurrentContext.Properties.Support;
            Output = output;
            _name.Value = output.Name;
            _name.Hint = output.WirelessDevice.ToString();

            _noActions++;
            _duration.ComboBoxItems = GetDurationItems();

            // Yields null when no enum value equals the output's type.
            _type.SelectedItem = _type.ComboBoxItems.SingleOrDefault(e => (OutputType)e == output.Type);

            var duration = output.Duration;
            // A zero duration on a non-bistable output first selects MS_100, before the seconds
            // value is loaded below.
            if (duration == 0 && !output.IsBistable)
            {
                _duration.SelectedItem = TimeElement.MS_100;
            }

            // The type must already be selected above, because the ALWAYS variant shown for a
            // bistable output depends on it.
            if (output.IsBistable)
            {
                _duration.SelectedItem = GetAlwaysElementValue();
            }
            else
            {
                _duration.LoadValueFrom(Application.Core.Models.TimeValue.TimeType.SEC, duration);
            }

            // Support must be set first, because it chooses the button icons.
            InitializeEmergencyButtons(output);

            _noActions--;

            // Runs after the counter is back to its earlier value, so when Initialize is not
            // nested the loaded selections are written into Output here.
            RefreshOutputParams();
            RefreshPartitions();
        }

        /// <summary>
        /// Each item's change action copies the edit into Output and refreshes whatever depends on
        /// it.
        /// </summary>
        private void AddActions()
        {
            _name.ChangeStateAction = () => Output.Name = _name.Value;
            _type.ChangeStateAction = () =>
            {
                // Ignores selections that are not an OutputType, such as null.
                if (!(_type.SelectedItemObservable is OutputType)) return;
                var val = (OutputType) _type.SelectedItemObservable;
                // Unused hides the partitions. The emergency buttons also need panel support.
                PartitionGroupIsVisible = val != OutputType.Unused;
                EmergencyButtonsGroupIsVisible = Support.EmergencyButtons && val != OutputType.Unused;
                Output.Type = val;

                // RefreshOutputParams writes the duration and bistable state.
                // UpdateOutputDurationList then swaps in the ALWAYS variant for the new type.
                RefreshOutputParams();
                UpdateOutputDurationList();
            };
            _duration.ChangeStateAction = RefreshOutputParams;
            _outputNumber.ChangeStateAction = () =>
            {
                // Without zones there is no separate zone choice, so the zone selection follows
                // the output number.
                if (_context.CurrentContext.Properties.Support.WirelessSirenWithoutZones)
                {
                    _zoneNumber.SelectedItem = _outputNumber.SelectedItem;
                }

                RefreshOutputParams();
            };
        }

        /// <summary>
        /// Derives the Output values from the duration and type items. For example, selecting
        /// ALWAYS_Fire makes the output bistable and hides the help and panic buttons. It does
        /// nothing while _noActions is above zero and raises the counter itself so that its own
        /// changes do not re-enter.
        /// </summary>
        private void RefreshOutputParams()
        {
            if (_noActions == 0)
            {
                _noActions++;

                var always = System.Enum.GetName(typeof(TimeElement), (TimeElement) _duration.SelectedItem).StartsWith("ALWAYS");
                Output.IsBistable = always;

                var tmp = (OutputType) _type.SelectedItemObservable;
                // Unused and DryContact outputs have no duration to edit.
                _duration.IsVisible = tmp != OutputType.Unused && tmp != OutputType.DryContact;
                // The duration is stored in seconds, the custom value unit set in the constructor.
                Output.Duration = (uint)_duration.SelectedValueObservableInCustomValueType.Value;
                UpdateOutputDurationList();

                _noActions--;

                // These run after the counter is lowered. Help and panic are hidden for bistable
                // outputs; fire stays visible.
                _isEmergencyButtonHelp.IsVisible = !Output.IsBistable;
                _isEmergencyButtonPanic.IsVisible = !Output.IsBistable;
            }
        }

        /// <summary>
        /// Zone numbers in the list are 1-based and wireless device numbers are 0-based. Choosing
        /// zone 5 stores Number 4, updates the name hint and raises Reorder, because OrderKey
        /// depends on Number.
        /// </summary>
        private void UpdateZoneNumber()
        {
            if (!_zonesAvailable)
            {
                return;
            }

            if (_zoneNumber.ComboBoxItems.Count == 0 || _zoneNumber.SelectedItemObservable == null)
            {
                return;
            }

            var selectedZoneNumber = _zoneNumber.SelectedItemObservable as int?;
            if (!selectedZoneNumber.HasValue)
            {
                return;
            }

            var newWirelessDeviceNumber = (short) (!selectedZoneNumber.HasValue ? 0 : selectedZoneNumber.Value - 1);

            if (Output.WirelessDevice.Number != newWirelessDeviceNumber)
            {
                Output.WirelessDevice.Number = (uint) newWirelessDeviceNumber;
                RaisePropertyChanged(() => Output);
                _name.Hint = Output.WirelessDevice.ToString();
                Reorder?.Invoke();
            }
        }

        /// <summary>
        /// Each checkbox gets its stored state and a KP32 or standard icon name, depending on panel
        /// support.
        /// </summary>
        private void InitializeEmergencyButtons(TalrolorWiredOutputObservable output)
        {
            _isEmergencyButtonFire.Checked = output.IsEmergencyButtonFire;
            _isEmergencyButtonFire.IconResourceName = Support.KP32 ? "KP32FireButton" : "KPFireButton";
            _isEmergencyButtonHelp.Checked = output.IsEmergencyButtonHelp;
            _isEmergencyButtonHelp.IconResourceName = Support.KP32 ? "KP32HelpButton" : "KPHelpButton";
            _isEmergencyButtonPanic.Checked = output.IsEmergencyButtonPanic;
            _isEmergencyButtonPanic.IconResourceName = Support.KP32 ? "KP32PanicButton" : "KPPanicButton";
        }

        /// <summary>
        /// Zone index i is offered only when no wireless input or wired input has Id i, no other
        /// wireless output uses device number i, and no smart input device uses line i. This
        /// output's current zone is always offered. For example, with 4 zones, a wired input with
        /// Id 0 and this output on number 2, the list is 2, 3 and 4.
        /// </summary>
        private void UpdateZoneNumberList()
        {
            if (!_zonesAvailable)
            {
                return;
            }

            var zones = _context.ObservableDevice.Counts.Zones;

            var list = new List<object>(zones);

            for (var i = 0; i < zones; i++)
            {
                var available = true;
                available &= !_context.ObservableDevice.WirelessInputs.Any(el => el.Id == i);
                available &= !_context.ObservableDevice.WirelessOutputs.Any(el => el.WirelessDevice.Number == i);
                available &= !_context.ObservableDevice.WiredInputs.Any(el => el.Id == i);
                available &= !_context.ObservableDevice.SmartDevices.OfType<ISmartDeviceInput>()
                    .Any(el => el.LineIn == i);
                available |= Output.WirelessDevice.Number == i;

                if (available)
                {
                    list.Add(i + 1);
                }
            }

            #region Postavljanje zone

            // The handler is detached while the items are replaced, so swapping the list does not
            // run UpdateZoneNumber. It is attached again before the selection is restored.
            _zoneNumber.ChangeStateAction -= UpdateZoneNumber;
            _zoneNumber.ComboBoxItems = list;
            _zoneNumber.ChangeStateAction += UpdateZoneNumber;
            // The selection is the item equal to Number + 1, or null if that zone is not in the
            // list.
            _zoneNumber.SelectedItem = _zoneNumber.ComboBoxItems.FirstOrDefault(o => (int) o == Output.WirelessDevice.Number + 1);

            #endregion
        }

        /// <summary>
        /// Turns the displayed output number into an Id through the panel. The resync counter
        /// becomes the number minus one, or 0 when the number is 0.
        /// </summary>
        private void UpdateOutputNumber()
        {
            if (!(_context.CurrentContext is ITalrolorDevice))
            {
                return;
            }

            // Lista je prazna ili selectedItem nije namješten (null)
            if (_outputNumber.ComboBoxItems.Count == 0 || _outputNumber.SelectedItemObservable == null)
            {
                return;
            }

            var num = (int)_outputNumber.SelectedItemObservable;

            var newOutputId = (ushort)((ITalrolorDevice)_context.CurrentContext).WirelessOutputNumberToId(num);

            Output.Id = newOutputId;
            Output.WirelessDevice.KeeloqCounter.Resync = (ushort)((num > 0) ? num - 1 : 0);
        }

        /// <summary>
        /// Index i is offered when no wireless output has Id i and no smart output device uses line
        /// out wired count + i. For example, with 8 wired outputs, index 2 is checked against line
        /// out 10. This output's own Id is always offered, and items are shown as panel output
        /// numbers.
        /// </summary>
        private void UpdateOutputNumberList()
        {
            if (!(_context.CurrentContext is ITalrolorDevice current))
            {
                return;
            }

            var observableDevice = _context.ObservableDevice;

            var wirelessOutputs = observableDevice.Counts.WirelessOutputs;
            var maxWiredOutputs = observableDevice.Counts.WiredOutputs;

            var list = new List<object>(wirelessOutputs);

            for (var i = 0; i < wirelessOutputs; i++)
            {
                var available = true;
                available &= !_context.ObservableDevice.WirelessOutputs.Any(el => el.Id == i);
                available &= !_context.ObservableDevice.SmartDevices.OfType<ISmartDeviceOutput>()
                    .Any(el => el.LineOut == (maxWiredOutputs + i));
                available |= Output.Id == i;

                if (available)
                {
                    var num = current.WirelessOutputIdToNumber(i);
                    list.Add(num);
                }
            }

            #region Postavljanje izlaza

            // Same detach and reattach pattern as the zone list, so replacing the items does not
            // change Output.Id.
            _outputNumber.ChangeStateAction -= UpdateOutputNumber;
            _outputNumber.ComboBoxItems = list;
            _outputNumber.ChangeStateAction += UpdateOutputNumber;
            _outputNumber.SelectedItem = _outputNumber.ComboBoxItems.FirstOrDefault(o => (int) o == current.WirelessOutputIdToNumber(Output.Id));

            #endregion
        }

        /// <summary>
        /// Panels without zones drop the zone item and list this output under the outputs group
        /// title.
        /// </summary>
        private void InitializeGroups()
        {
            GeneralOptionsGroup.Items = new List<ListItemModel> { _name, _zoneNumber , _outputNumber , _type, _duration};
            EmergencyButtonsGroup.Items = new List<ListItemModel>
            {
                _isEmergencyButtonFire,
                _isEmergencyButtonHelp,
                _isEmergencyButtonPanic
            };

            if (!_zonesAvailable)
            {
                GeneralOptionsGroup.Items.Remove(_zoneNumber);
                Group.GroupId = 3;
                Group.GroupTitle = Functions.EnumDescriptionToString(GroupType.Output);
            }

            InitializePartitions();
        }

        #region Close

        /// <summary>
        /// Only publishes a removal request. The view model closes through the callback when the
        /// message handler invokes it.
        /// </summary>
        public void Remove()
        {
            _messenger.Publish(new RemoveDeviceMessage(this, this, async () =>
            {
                await CloseCommand();
            }));
        }

        #endregion

        #region Context updater

        /// <summary>
        /// Writes this output into the panel configuration and packet sections, then appends it to
        /// talrolorDevice.WirelessOutputs. Devices that are not TALROLOR are ignored.
        /// </summary>
        public void UpdateContext(IDevice device, bool validates = true)
        {
            var talrolorDevice = device as ITalrolorDevice;
            if (talrolorDevice == null)
            {
                return;
            }

            // The Id is captured first and indexes the output parameters throughout.
            int outputId = Output.Id;

            #region S-sekcije
            // The sections are cleared so that every call rebuilds them from the current values,
            // and nothing from an earlier call is left.
            Output.SnapLSections.Clear();
            Output.AddOrUpdateSection(new Application.Core.Domain.Snap.Packets.SectionValue(Application.Core.Domain.Snap.Packets.SectionType.SerialNumber, new object[]
            {
                Functions.WirelessDeviceSerialNumberToString(Output.WirelessDevice.SerialNumber, true)
            }));

            // The line-out section pairs the constant 1 with the panel's displayed output number.
            Output.AddOrUpdateSection(new Application.Core.Domain.Snap.Packets.SectionValue(Application.Core.Domain.Snap.Packets.SectionType.LineOut, new object[]
            {
                1,
                talrolorDevice.WirelessOutputIdToNumber(Output.Id)
            }));

            // The radio number section is added only when the sync counter is nonzero.
            if (Output.WirelessDevice.KeeloqCounter.Sync != 0)
            {
                Output.AddOrUpdateSection(new Application.Core.Domain.Snap.Packets.SectionValue(Application.Core.Domain.Snap.Packets.SectionType.RadioNumber, new object[]
                {
                    Output.WirelessDevice.KeeloqCounter.Sync
                }));
            }

            // Writes the partition bits and their sections before the name, duration and type.
            UpdatePartitionContext(device, outputId);

            // The edited name goes both into the memory map and into the wireless output name
            // section.
            var talrolor_wouts_o12 = _memoryMapService.GetParam<Application.Core.Domain.MemoryMap.Parameters.TALROLOR.TalrolorWirelessOutputName>(device.Config, outputId);
            talrolor_wouts_o12.Value = _name.Value;
            _memoryMapService.SetParam(device.Config, talrolor_wouts_o12);
            Output.AddOrUpdateSection(new Application.Core.Domain.Snap.Packets.SectionValue(Application.Core.Domain.Snap.Packets.SectionType.NameOutputWireless, new object[]
            {
                    talrolor_wouts_o12.Value
            }));
            var talrolor_wouts_o09 = _memoryMapService.GetParam<Application.Core.Domain.MemoryMap.Parameters.TALROLOR.TalrolorWirelessOutputDuration>(device.Config, outputId);
            //UTILS: Ovdje je ostavljeno namjerno da se value samo sprema za razliku od uređaja sa wired outputima
            var val = Application.Core.Utils.Converters.SecondsToTenMiliseconds((uint)_duration.SelectedValueInCustomValueType.Value);
            talrolor_wouts_o09.Value = val;
            _memoryMapService.SetParam(device.Config, talrolor_wouts_o09);

            var talrolor_wouts_o06 = _memoryMapService.GetParam<Application.Core.Domain.MemoryMap.Parameters.TALROLOR.TalrolorWirelessOutputType>(device.Config, outputId);
            //UTILS: Na temelju OUTPUTTYPE enuma zapisuje se tip izlaza (buzzer, LED ...)
            talrolor_wouts_o06.Value = (byte)(int)_type.SelectedItemObservable;
            _memoryMapService.SetParam(device.Config, talrolor_wouts_o06);
            Output.AddOrUpdateSection(new Application.Core.Domain.Snap.Packets.SectionValue(Application.Core.Domain.Snap.Packets.SectionType.OutputData_Type, new object[]
            {
                talrolor_wouts_o06.Value
            }));

            // On panels with zoned sirens, the output also takes the input slot at its device
            // number. The input is set to zone-output mode, given the same name, and reported with
            // a 1-based line in.
            if (Support.WirelessSirenWithZones)
            {
                int output_device_number = (int) Output.WirelessDevice.Number;

                Output.AddOrUpdateSection(new Application.Core.Domain.Snap.Packets.SectionValue(Application.Core.Domain.Snap.Packets.SectionType.LineIn, new object[]
                {
                    1,
                    output_device_number + 1
                }));

                var talrolor_inps_i06 = _memoryMapService.GetParam<Application.Core.Domain.MemoryMap.Parameters.TALROLOR.TalrolorInputMode>(device.Config, output_device_number);
                talrolor_inps_i06.Mode = InputMode.ZoneOutput;
                _memoryMapService.SetParam(device.Config, talrolor_inps_i06);
                Output.AddOrUpdateSection(new Application.Core.Domain.Snap.Packets.SectionValue(Application.Core.Domain.Snap.Packets.SectionType.InputData_Mode, new object[]
                {
                    talrolor_inps_i06.Value
                }));

                var talrolor_inps_i12 = _memoryMapService.GetParam<Application.Core.Domain.MemoryMap.Parameters.TALROLOR.TalrolorInputName>(device.Config, output_device_number);
                talrolor_inps_i12.Value = _name.Value;
                _memoryMapService.SetParam(device.Config, talrolor_inps_i12);
                Output.AddOrUpdateSection(new Application.Core.Domain.Snap.Packets.SectionValue(Application.Core.Domain.Snap.Packets.SectionType.Name, new object[]
                {
                    talrolor_inps_i12.Value
                }));

                // The resync counter takes the output Id, and Number is written back unchanged.
                Output.WirelessDevice.KeeloqCounter.Resync = (ushort) Output.Id;
                Output.WirelessDevice.Number = (uint) output_device_number;
            }
            else
            {
                // Without zones, the device number mirrors the output Id.
                Output.WirelessDevice.Number = (uint) (ushort) outputId;
            }

            if (Support.EmergencyButtons)
            {
                // The emergency button bits index all outputs, with wireless ones after the wired
                // ones. With 8 wired outputs, Id 2 uses bit 10. The count comes from the current
                // context, not from the device argument.
                int tmpOutId = Output.Id + _context.CurrentContext.Counts.WiredOutputs;

                var talrolorEmergencyButtonFire = _memoryMapService.GetParam<Application.Core.Domain.MemoryMap.Parameters.TALROLOR.TalrolorEmergencyButtonFire>(device.Config);
                talrolorEmergencyButtonFire.SetButton(tmpOutId, _isEmergencyButtonFire.Checked);
                _memoryMapService.SetParam(device.Config, talrolorEmergencyButtonFire);

                var talrolorEmergencyButtonHelp = _memoryMapService.GetParam<Application.Core.Domain.MemoryMap.Parameters.TALROLOR.TalrolorEmergencyButtonHelp>(device.Config);
                talrolorEmergencyButtonHelp.SetButton(tmpOutId, _isEmergencyButtonHelp.Checked);
                _memoryMapService.SetParam(device.Config, talrolorEmergencyButtonHelp);

                var talrolorEmergencyButtonPanic = _memoryMapService.GetParam<Application.Core.Domain.MemoryMap.Parameters.TALROLOR.TalrolorEmergencyButtonPanic>(device.Config);
                talrolorEmergencyButtonPanic.SetButton(tmpOutId, _isEmergencyButtonPanic.Checked);
                _memoryMapService.SetParam(device.Config, talrolorEmergencyButtonPanic);
            }

            #endregion
            // The domain output is built from the observable and carries the sections gathered
            // above.
            var output = Application.Core.Factories.OutputFactory.GetWirelessOutput(Output);
            output.SnapLSections = Output.SnapLSections;

            talrolorDevice.WirelessOutputs.Add(output);
        }

        /// <summary>
        /// For each partition index below the device's partition count, the enabled bit is set from
        /// Output.Partitions, and a missing key counts as false. For example, with 4 partitions and
        /// entries 0 and 2 true, bits 0 and 2 are set. On zoned panels the same bits also go into
        /// the input options at the device number, the input is enabled, and a partitions mask
        /// section is added.
        /// </summary>
        private void UpdatePartitionContext(IDevice device, int outputId)
        {
            var talrolor_wouts_o02 = _memoryMapService.GetParam<Application.Core.Domain.MemoryMap.Parameters.TALROLOR.TalrolorWirelessOutputOptions>(device.Config, outputId);
            for (short partition = 0; partition < device.Counts.Partitions; partition++)
            {
                bool po = Output.Partitions.ContainsKey(partition) ? Output.Partitions[partition] : false;
                talrolor_wouts_o02.SetPartition(partition, po);
            }

            _memoryMapService.SetParam(device.Config, talrolor_wouts_o02);

            Output.AddOrUpdateSection(new Application.Core.Domain.Snap.Packets.SectionValue(Application.Core.Domain.Snap.Packets.SectionType.OutputData_Options, new object[]
            {
                talrolor_wouts_o02.Value
            }));

            if (Support.WirelessSirenWithZones)
            {
                int output_device_number = (int) Output.WirelessDevice.Number;

                var talrolor_inps_i02 = _memoryMapService.GetParam<Application.Core.Domain.MemoryMap.Parameters.TALROLOR.TalrolorInputOptions>(device.Config, output_device_number);
                for (short partition = 0; partition < device.Counts.Partitions; partition++)
                {
                    bool po = Output.Partitions.ContainsKey(partition) ? Output.Partitions[partition] : false;
                    talrolor_inps_i02.SetPartition(partition, po);
                }

                talrolor_inps_i02.IsDisabled = false;
                _memoryMapService.SetParam(device.Config, talrolor_inps_i02);
                Output.AddOrUpdateSection(new Application.Core.Domain.Snap.Packets.SectionValue(Application.Core.Domain.Snap.Packets.SectionType.InputData_Options, new object[]
                {
                    talrolor_inps_i02.Value
                }));

                Output.AddOrUpdateSection(new Application.Core.Domain.Snap.Packets.SectionValue(Application.Core.Domain.Snap.Packets.SectionType.Partitions, new object[]
                {
                    Functions.GetPartitionsMask(Output.Partitions)
                }));
            }
        }

        #endregion
    }
}
