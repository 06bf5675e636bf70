/*
 * Edits one partition of a TALROLOR device and lists the inputs and outputs assigned to it. After
 * construction, Initialize loads the partition's values into list item models, and
 * ChangeStateAction callbacks copy each edit back to the partition observable. ViewAppearing
 * rebuilds the partition number choices and the connected device list each time the view is shown.
 * A device belongs to the partition when its Partitions dictionary maps the partition Id to true;
 * the add and remove commands change those flags and publish PartitionsChangedMessage.
 * UpdateContext writes the edited values into the device config through the memory map service and
 * adds a TalrolorPartition to the device.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Application.Core.DataContext;
using Application.Core.Domain;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.Outputs;
using Application.Core.Domain.Partitions;
using Application.Core.Factories;
using Application.Core.Interfaces;
using Application.Core.Models;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Models.MenuModels;
using Application.Core.MvvmApp.Services;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Messages.RemoveMessages;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.Utils;
using MvvmCross;
using MvvmCross.Commands;
using static Application.Core.Models.TimeValue;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class PartitionViewModel : BaseViewModel, IContextUpdater, IHasConnectedDevicesViewModel
    {
        /// <summary>
        /// Search matches against this group only, so items in the sound signalling group are not
        /// found by search.
        /// </summary>
        private GroupListItemModel _generalOptionsGroup = new GroupListItemModel { Text = Resource.Details };
        private GroupListItemModel _soundSignallingGroup = new GroupListItemModel { Text = Resource.SignalWithSound };

        private TalrolorPartitionObservable _partition;

        private ObservableCollection<object> _connectedDevicesViewModels;

        /// <summary>
        /// Name field; its hint shows the partition's default name, set in Initialize and again
        /// whenever the partition number changes.
        /// </summary>
        private readonly TextListItemModel _name = new TextListItemModel(15) { Text = Resource.Name };
        /// <summary>
        /// Offers 1-based partition numbers built by UpdatePartitionNumberList; choosing one sets
        /// Partition.Id to the chosen number minus one.
        /// </summary>
        private readonly ComboBoxListItemModel _partitionNumber = new ComboBoxListItemModel { Text = Resource.PartitionNumber };
        private readonly CheckableListItemModel _default = new CheckableListItemModel { Text = Resource.ForNewDevicesAndUsers };

        private readonly CheckableListItemModel _soundSignallingOfTimeForEntry = new CheckableListItemModel { Text = Resource.TimeToDisarm };
        private readonly CheckableListItemModel _soundSignallingOfTimeForExit = new CheckableListItemModel { Text = Resource.ArmingDelayTimeForExitCount };
        /// <summary>
        /// Exit delay: a fixed set of times plus CUSTOM, whose value is typed in seconds within 0
        /// to 1000 through CustomValueSelector. The chosen value is read back in seconds because
        /// CustomValueType is SEC.
        /// </summary>
        private readonly ComboBoxTimeItemModel _timeForExit = new ComboBoxTimeItemModel
        {
            Text = Resource.ArmingDelayTimeForExit,
            ComboBoxItems = new List<object>
            {
                TimeElement.SEC_10,
                TimeElement.SEC_30,
                TimeElement.SEC_45,
                TimeElement.MIN_1,
                TimeElement.MIN_1_SEC_30,
                TimeElement.MIN_2,
                TimeElement.MIN_2_SEC_30,
                TimeElement.MIN_3,
                TimeElement.MIN_4,
                TimeElement.MIN_5,
                TimeElement.MIN_6,
                TimeElement.MIN_7,
                TimeElement.MIN_8,
                TimeElement.CUSTOM
            },
            CustomValueSelector = new NumericListItemModel { Min = 0, Max = 1000, Text = Resource.ArmingDelayTimeForExit, Sufix = Resource.UnitSecondSufix },
            CustomValueType = TimeType.SEC,
        };
        /// <summary>
        /// Alarm duration has no CUSTOM entry and no CustomValueSelector, so only the listed times
        /// can be chosen; it is also read back in seconds.
        /// </summary>
        private readonly ComboBoxTimeItemModel _alarmTime = new ComboBoxTimeItemModel
        {
            Text = Resource.AlarmDuration,
            ComboBoxItems = new List<object>
            {
                TimeElement.SEC_10,
                TimeElement.SEC_20,
                TimeElement.SEC_30,
                TimeElement.SEC_45,
                TimeElement.MIN_1,
                TimeElement.MIN_1_SEC_30,
                TimeElement.MIN_2,
                TimeElement.MIN_3,
                TimeElement.MIN_4,
                TimeElement.MIN_5,
                TimeElement.MIN_8,
                TimeElement.MIN_15
            },
            CustomValueType = TimeType.SEC
        };

        /// <summary>
        /// Checkbox whose only child is _autoArming (see InitializeGroups); Initialize shows or
        /// hides it from Support.PartitionAutoArming.
        /// </summary>
        private readonly CheckableListItemModel _isAutoArming = new CheckableListItemModel { Text = Resource.AutoArming };
        /// <summary>
        /// Holds today's date plus the partition's time of day; UpdateContext writes only its
        /// TimeOfDay.
        /// </summary>
        private readonly TimeListItemModel _autoArming = new TimeListItemModel { Text = Resource.AutoArmingTime, IsVisible = false };
        private readonly CheckableListItemModel _isAutoDisarming = new CheckableListItemModel { Text = Resource.AutoDisarming };
        private readonly TimeListItemModel _autoDisarming = new TimeListItemModel { Text = Resource.AutoDisarmingTime, IsVisible = false };

        /// <summary>
        /// Set in Initialize. UpdateConnectedDevicesDisplay and AddDeviceCommand read
        /// WirelessSirenWithZones from it, so Initialize must run before either.
        /// </summary>
        private DeviceSupportedProperties _support;
        private readonly IMemoryMapService _memoryMapService;
        private readonly IDataContext _context;

        /// <summary>
        /// Cached by UpdateConnectedDevicesDisplay and reused by AddDeviceCommand, so the add
        /// command depends on ViewAppearing having run first.
        /// </summary>
        private IEnumerable<IInput> _inputDevices;
        private IEnumerable<IOutput> _outputDevices;

        /// <summary>
        /// Deferred LINQ queries: they read Partition.Id and the Partitions flags each time they
        /// are enumerated, not when they are built, so AddDeviceCommand sees the devices flagged at
        /// the moment it loops.
        /// </summary>
        private IEnumerable<IInput> _connectedInputs;
        private IEnumerable<IOutput> _connectedOutputs;

        public GroupListItemModel GeneralOptionsGroup { get => _generalOptionsGroup; set => SetProperty(ref _generalOptionsGroup, value); }
        public GroupListItemModel SoundSignallingGroup { get => _soundSignallingGroup; set => SetProperty(ref _soundSignallingGroup, value); }

        public TalrolorPartitionObservable Partition
        {
            get => _partition;
            set
            {
                // The row shown in the partitions list binds this view model, so the partition's
                // own change events are passed on under the same names.
                if (_partition != null)
                {
                    // Unsubscribing stops events from a replaced partition reaching this view
                    // model.
                    _partition.PropertyChanged -= Partition_PropertyChanged;
                }
                // The new partition is stored before subscribing, so the forwarded events and the
                // raises below see the new value.
                SetProperty(ref _partition, value);
                if (_partition != null)
                {
                    _partition.PropertyChanged += Partition_PropertyChanged;
                }
                RaisePropertyChanged(() => IconResourceName);
                RaisePropertyChanged(() => DisplayNameFull);
                RaisePropertyChanged(() => ArmingInputName);
                RaisePropertyChanged(() => IsDefault);
                RaisePropertyChanged(() => PartitionInfo);
            }
        }

        public string IconResourceName => Partition?.IconResourceName;
        public string DisplayNameFull => Partition?.DisplayNameFull;
        /// <summary>
        /// False while no partition is set.
        /// </summary>
        public bool IsDefault => Partition?.IsDefault ?? false;
        public IList<VALNOTEC.Config.Two.Core.Models.ListModels.ListItemPartitionModel> PartitionInfo => Partition?.PartitionInfo;

        /// <summary>
        /// A TALROLOR partition is armed through an input of this partition whose response type is
        /// arming/disarming by violation; the first such input is named, else "no arming input".
        /// </summary>
        public string ArmingInputName
        {
            get
            {
                IObservableDevice observableDevice = _context?.ObservableDevice;
                if (Partition == null || observableDevice == null)
                {
                    return Resource.NoArmingInput;
                }
                // Wired inputs come first in the concatenation, so a wired arming input wins over
                // a wireless one. The Id key must exist and map to true; a key mapped to false
                // does not count.
                IInput armingInput = observableDevice.WiredInputs.Concat(observableDevice.WirelessInputs)
                    .FirstOrDefault(i => i is ITalrolorInput ti && ti.ResponseType == InputResponseType.ArmingDisarming
                        && i.Partitions.ContainsKey(Partition.Id) && i.Partitions[Partition.Id]);
                return armingInput?.ToString() ?? Resource.NoArmingInput;
            }
        }

        public ObservableCollection<object> ConnectedDevicesViewModels { get => _connectedDevicesViewModels; set => SetProperty(ref _connectedDevicesViewModels, value); }

        /// <summary>
        /// Needs Partition to be set; the constructor assigns a fresh partition, so one exists
        /// before Initialize is called.
        /// </summary>
        public override string Title => Partition.DisplayNameFull;
        public DeviceSupportedProperties Support { get => _support; set => SetProperty(ref _support, value); }

        /// <summary>
        /// Groups and callbacks are set up before Partition is assigned; the callbacks read
        /// Partition only when they fire, so they always target the current partition.
        /// </summary>
        public PartitionViewModel(IMemoryMapService memoryMapService, IDataContext context)
        {
            _memoryMapService = memoryMapService;
            _context = context;

            InitializeGroups();
            AddActions();

            // The setter subscribes to this placeholder's changes until Initialize replaces it.
            Partition = new TalrolorPartitionObservable();

            // UpdateConnectedDevicesDisplay later replaces this collection and subscribes the same
            // handler to the new one.
            ConnectedDevicesViewModels = new ObservableCollection<object>();
            ConnectedDevicesViewModels.CollectionChanged += ConnectedDevicesViewModels_CollectionChanged;
        }

        /// <summary>
        /// Forwards only these four property names; other changes to the partition are ignored
        /// here.
        /// </summary>
        private void Partition_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(TalrolorPartitionObservable.DisplayNameFull):
                    RaisePropertyChanged(() => DisplayNameFull);
                    break;
                case nameof(TalrolorPartitionObservable.IsDefault):
                    RaisePropertyChanged(() => IsDefault);
                    break;
                case nameof(TalrolorPartitionObservable.PartitionInfo):
                    RaisePropertyChanged(() => PartitionInfo);
                    break;
                // A change of Id alters which inputs count as connected.
                case nameof(TalrolorPartitionObservable.Id):
                    // The arming input is looked up by the partition's Id.
                    RaisePropertyChanged(() => ArmingInputName);
                    break;
            }
        }

        /// <summary>
        /// Raising the property itself lets bindings that depend on the whole collection, rather
        /// than its items, update when items are added or removed.
        /// </summary>
        private void ConnectedDevicesViewModels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged(() => ConnectedDevicesViewModels);
        }

        public void Search(BaseViewModel sender, SearchMessage message, SearchedElementsGroup searchedElementGroup)
        {
            // The partition's full display name is passed as the group's label in the search
            // results.
            SearchAssistant.AddGroup(sender, _generalOptionsGroup, searchedElementGroup, message.SearchText, Partition.DisplayNameFull, this);
        }

        /// <summary>
        /// Runs each time the view is shown, so numbers taken by other partitions and device
        /// assignments changed elsewhere are picked up.
        /// </summary>
        public override void ViewAppearing()
        {
            UpdatePartitionNumberList();
            UpdateConnectedDevicesDisplay();
        }

        /// <summary>
        /// Rebuilds the connected device list: inputs sorted by key first, then outputs sorted by
        /// key, then group info is refreshed.
        /// </summary>
        private void UpdateConnectedDevicesDisplay()
        {
            // Clears the old collection, whose CollectionChanged fires once more before it is
            // replaced below.
            ConnectedDevicesViewModels.Clear();

            IObservableDevice observableDevice = _context.ObservableDevice;
            _inputDevices = observableDevice.WiredInputs.Concat(observableDevice.WirelessInputs);
            _outputDevices = observableDevice.WiredOutputs.Concat(observableDevice.WirelessOutputs);

            // A device is connected only if its Partitions dictionary has the Id as a key and that
            // key maps to true.
            _connectedInputs = _inputDevices.Where(wi => wi.Partitions.ContainsKey(Partition.Id)).Where(wi => wi.Partitions[Partition.Id]);
            _connectedOutputs = _outputDevices.Where(wi => wi.Partitions.ContainsKey(Partition.Id)).Where(wi => wi.Partitions[Partition.Id]);

            // SortedList orders items by key and throws ArgumentException on a duplicate key.
            var observableInputs = new SortedList<int, object>();
            var observableOutputs = new SortedList<int, object>();

            foreach (IInput wi in _connectedInputs)
            {
                // Inputs are keyed by Id with no try/catch, so two inputs with the same Id make
                // this method throw.
                observableInputs.Add(wi.Id, wi);
            }
            foreach (IOutput wo in _connectedOutputs)
            {
                // Each output is added inside its own try, so a failure, such as a duplicate key,
                // is logged and skips only that output.
                try
                {
                    if (wo is ITalrolorWirelessOutput talrolorWo)
                    {
                        // With sirens grouped with zones, wireless outputs are listed among the
                        // inputs, keyed by their wireless device number. For example, a siren
                        // numbered 3 sorts between inputs with Ids 2 and 4; if an input already
                        // has Id 3, Add throws and the siren is logged and left out.
                        if (_support.WirelessSirenWithZones)
                        {
                            observableInputs.Add((int)talrolorWo.WirelessDevice.Number, wo);
                        }
                        else
                        {
                            // Otherwise the key comes from the device's mapping of output Id to
                            // number; when the current context is not an ITalrolorDevice, the
                            // output is left out of the list.
                            if (_context.CurrentContext is ITalrolorDevice talrolorDevice)
                            {
                                observableOutputs.Add(talrolorDevice.WirelessOutputIdToNumber(talrolorWo.Id), wo);
                            }
                        }
                    }
                    else
                    {
                        observableOutputs.Add(wo.Id, wo);
                    }
                }
                catch (Exception x)
                {
                    _logger.Error(x, "Cannot add output: " + wo);
                }
            }

            // Input-side items come first in key order, followed by outputs in key order.
            var numbers = observableInputs.Values.Concat(observableOutputs.Values);

            // A new collection replaces the old one, so the change handler must be subscribed
            // again or the property would stop raising on later edits.
            ConnectedDevicesViewModels = new ObservableCollection<object>(numbers);
            ConnectedDevicesViewModels.CollectionChanged += ConnectedDevicesViewModels_CollectionChanged;

            UpdateConnectedDevicesGroups();
            // Connected inputs may have changed, and with them the partition's arming input.
            RaisePropertyChanged(() => ArmingInputName);
        }

        private void UpdateConnectedDevicesGroups()
        {
            // Every item must implement IGroupedModel; Cast throws InvalidCastException otherwise.
            var displayedGroups = ConnectedDevicesViewModels.Cast<IGroupedModel>().Select(d => { return d.Group.GroupId;}).Distinct();
            for (int i = 0; i < ConnectedDevicesViewModels.Count; i++)
            {
                IGroupedModel d = ConnectedDevicesViewModels[i] as IGroupedModel;
                // Each item gets a new ModelGroup with its own id and title plus the set of group
                // ids now shown. For example, items in groups 1, 1 and 5 each receive {1, 5}.
                d.Group = new ModelGroup(d.Group.GroupId, d.Group.GroupTitle, displayedGroups);
            }
        }

        /// <summary>
        /// Offers every input and output of the device, not only those already connected, for
        /// selection. The answer is taken as the complete new set: every previously connected
        /// device is detached from this partition and each returned item is attached.
        /// </summary>
        public async void AddDeviceCommand()
        {
            var observableInputs = new SortedList<int, object>();
            var observableOutputs = new SortedList<int, object>();
            foreach (IInput wi in _inputDevices)
            {
                observableInputs.Add(wi.Id, wi);
            }
            foreach (IOutput wo in _outputDevices)
            {
                // Here wireless outputs are keyed by their wireless device number in both
                // branches, while UpdateConnectedDevicesDisplay keys the non-siren case by
                // WirelessOutputIdToNumber.
                if (wo is ITalrolorWirelessOutput talrolorWo)
                {
                    if (_support.WirelessSirenWithZones)
                    {
                        observableInputs.Add((int)talrolorWo.WirelessDevice.Number, wo);
                    }
                    else
                    {
                        observableOutputs.Add((int)talrolorWo.WirelessDevice.Number, wo);
                    }
                }
                else
                {
                    observableOutputs.Add(wo.Id, wo);
                }
            }
            var numbers = observableInputs.Values.Concat(observableOutputs.Values);

            // With no inputs or outputs at all, only an alert is shown and no page is opened.
            if (!numbers.Any())
            {
                _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.NoDevicesToAdd)));
                return;
            }

            var viewModel = Mvx.IoCProvider.IoCConstruct<AddDeviceToPartitionViewModel>();
            viewModel.CallerPartition = Partition;

            // The page receives the candidates and returns the selected items; null means it was
            // left without a choice, and nothing is changed.
            var answer = await _navigationService.Navigate<IEnumerable<object>, IEnumerable<object>>(viewModel, numbers);
            if (answer == null)
            {
                return;
            }

            // Enumerating the deferred query now yields the devices flagged at this moment.
            // Keypads that are detached also get Resync set to 255, the same value
            // RemoveDeviceCommand uses.
            foreach (IInput wi in _connectedInputs)
            {
                wi.Partitions[Partition.Id] = false;
                if (wi is IWirelessKeypad wk)
                {
                    (wi as IWirelessInput).WirelessDevice.KeeloqCounter.Resync = 255;
                }
            }
            foreach (IOutput wo in _connectedOutputs)
            {
                wo.Partitions[Partition.Id] = false;
            }
            foreach (object item in answer)
            {
                if (item is IInput input)
                {
                    // A keypad is detached from all its partitions before joining this one, and
                    // its Resync is set to this partition's Id. For example, a keypad in
                    // partitions 0 and 2 added to partition 1 ends with only partition 1 true and
                    // Resync 1.
                    if (input is IWirelessKeypad)
                    {
                        foreach (var partition in input.Partitions.Keys.ToArray())
                        {
                            input.Partitions[partition] = false;
                        }

                        (input as IWirelessInput).WirelessDevice.KeeloqCounter.Resync = (ushort)Partition.Id;
                    }
                    // The indexer adds the key if it is missing, so devices with no entry for this
                    // partition are attached too.
                    input.Partitions[Partition.Id] = true;
                    if (input is IPartitionDisplayer pd)
                    {
                        // Rebuilds the per-device partition summary from the updated flags so list
                        // rows stay current.
                        pd.PartitionInfo = PartitionHelper.CreatePartitionInfo(input.Partitions);
                    }
                }
                if (item is IOutput output)
                {
                    output.Partitions[Partition.Id] = true;
                    if (output is IPartitionDisplayer pd)
                    {
                        pd.PartitionInfo = PartitionHelper.CreatePartitionInfo(output.Partitions);
                    }
                }
            }

            // The list is rebuilt from the new flags before other views are told that partitions
            // changed.
            UpdateConnectedDevicesDisplay();
            ConnectedDevicesGroupsChanged();
        }

        /// <summary>
        /// Takes a snapshot of the shown group ids, asks for confirmation with the number of
        /// selected items, removes them, and then compares group ids. If nothing is selected, no
        /// dialog is shown and only the comparison runs.
        /// </summary>
        public async void RemoveDevicesCommand(object elements)
        {
            var modelsCollection = ((IEnumerable)elements).Cast<object>().ToArray();
            long[] previousUsedGroupIds = ConnectedDevicesViewModels.Cast<IGroupedModel>().Select(d => d.Group.GroupId).Distinct().ToArray();
            if (modelsCollection.Length > 0)
            {
                var removeItemsDialogViewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();
                var remove = await _navigationService.Navigate<int, bool>(removeItemsDialogViewModel, modelsCollection.Length);
                if (!remove)
                {
                    return;
                }

                // RemoveDevices publishes PartitionsChangedMessage itself, so when the set of
                // group ids changes, the message below is sent a second time.
                RemoveDevices(modelsCollection);
            }

            long[] currentUsedGroupIds = ConnectedDevicesViewModels.Cast<IGroupedModel>().Select(d => d.Group.GroupId).Distinct().ToArray();
            var differences = previousUsedGroupIds.DifferenceWith(currentUsedGroupIds);
            if (differences.Any())
            {
                ConnectedDevicesGroupsChanged();
            }
        }

        /// <summary>
        /// Removes without asking for confirmation and publishes the change once, after all items
        /// have been handled.
        /// </summary>
        public void RemoveDevices(object[] modelsCollection)
        {
            foreach (object item in modelsCollection)
            {
                RemoveDeviceCommand(item);
            }
            ConnectedDevicesGroupsChanged();
        }

        /// <summary>
        /// Each type test is separate, not else-if, so an object that matches several types is
        /// handled by each matching branch; setting the same flag to false more than once gives the
        /// same result. Keypads also get Resync set to 255. Items of any other type are only taken
        /// off the shown list.
        /// </summary>
        public void RemoveDeviceCommand(object deviceViewModel)
        {
            short partitionId = Partition.Id;
            if (deviceViewModel is TalrolorWiredInputObservable talrolorWi)
            {
                talrolorWi.Partitions[partitionId] = false;
            }
            if (deviceViewModel is TalrolorWiredOutputObservable talrolorWo)
            {
                talrolorWo.Partitions[partitionId] = false;
            }
            if (deviceViewModel is WirelessInputObservable wi)
            {
                wi.Partitions[partitionId] = false;
            }
            if (deviceViewModel is TalrolorWirelessOutputObservable talrolorWo2)
            {
                talrolorWo2.Partitions[partitionId] = false;
            }
            if (deviceViewModel is WirelessKeypadObservable wk)
            {
                wk.Partitions[partitionId] = false;
                wk.WirelessDevice.KeeloqCounter.Resync = 255;
            }

            // Removing from the shown collection raises CollectionChanged, and through it
            // ConnectedDevicesViewModels.
            ConnectedDevicesViewModels.Remove(deviceViewModel);
        }

        public void Remove()
        {
            // The receiver of the message handles the removal; the callback it gets closes this
            // view when it is invoked.
            _messenger.Publish(new RemovePartitionMessage(this, Partition, async () =>
            {
                await CloseCommand();
            }));
        }

        private void InitializeGroups()
        {
            // The time pickers are children of their checkboxes rather than members of the group
            // list itself.
            _isAutoArming.Items = new List<ListItemModel> { _autoArming };
            _isAutoDisarming.Items = new List<ListItemModel> { _autoDisarming };
            // The order of these lists sets the order of the rows in each group.
            GeneralOptionsGroup.Items = new List<ListItemModel> { _name, _partitionNumber, _default, _timeForExit, _alarmTime, _isAutoArming, _isAutoDisarming };
            SoundSignallingGroup.Items = new List<ListItemModel> { _soundSignallingOfTimeForEntry, _soundSignallingOfTimeForExit };
        }

        public void NavigateConnectedDeviceCommand(object element)
        {
            // A null selection is ignored; otherwise the left menu switches to zones and devices
            // with the chosen device selected.
            if (element == null)
            {
                return;
            }

            _messenger.Publish(new LeftMenuSelectMessage(this, MenuItemType.ZonesAndDevices, element));
        }

        /// <summary>
        /// Raised only when the chosen number actually changes the partition's Id.
        /// </summary>
        public event Action PartitionNumberUpdated;

        private void UpdatePartitionNumber()
        {
            // Does nothing while the list is empty or nothing is selected.
            if (!_partitionNumber.ComboBoxItems.Any() || _partitionNumber.SelectedItem == null)
            {
                return;
            }

            // Items are 1-based numbers: choosing 3 gives Id 2, and the name hint becomes the
            // default name for Id 2.
            short newId = (short)((int)_partitionNumber.SelectedItem - 1);

            if (Partition.Id != newId)
            {
                Partition.Id = newId;

                _name.Hint = TalrolorPartition.GetDefaultName(newId);
                PartitionNumberUpdated?.Invoke();
            }
        }

        /// <summary>
        /// Offers each number that is free or is this partition's own. For example, with 4
        /// partitions where Ids 0 and 2 are used and this partition has Id 2, the choices are 2, 3
        /// and 4 (Ids 1, 2 and 3).
        /// </summary>
        private void UpdatePartitionNumberList()
        {
            var deviceState = _context.ObservableDevice;
            int numberOfPartitions = deviceState.Counts.Partitions;
            var partitionNumbers = new List<object>(numberOfPartitions);
            for (int i = 0; i < numberOfPartitions; i++)
            {
                if (deviceState.Partitions.All(p => p.Id != i) || Partition.Id == i)
                {
                    partitionNumbers.Add(i + 1);
                }
            }

            // The callback is detached while the items are replaced and reattached before the
            // selection is restored. UpdatePartitionNumber writes the Id only when it differs from
            // the selected number minus one.
            _partitionNumber.ChangeStateAction -= UpdatePartitionNumber;

            _partitionNumber.ComboBoxItems = partitionNumbers;
            _partitionNumber.ChangeStateAction += UpdatePartitionNumber;
            // Left null when Partition.Number is not among the offered numbers.
            _partitionNumber.SelectedItem = partitionNumbers.FirstOrDefault(o => (int)o == Partition.Number);
        }

        /// <summary>
        /// Callbacks are assigned with =, so calling this again, as Initialize does, replaces them
        /// rather than adding duplicates. The auto arming and disarming items get no callback;
        /// their values reach only the device config through UpdateContext.
        /// </summary>
        private void AddActions()
        {
            _name.ChangeStateAction = () => { Partition.Name = _name.Value; };
            _default.ChangeStateAction = () => { Partition.IsDefault = _default.Checked; };

            // SelectedValueInCustomValueType is read in seconds, and .Value throws if it has no
            // value; the seconds are then cast to short.
            _timeForExit.ChangeStateAction = () => { Partition.TimeForExit = (short)_timeForExit.SelectedValueInCustomValueType.Value; };
            _alarmTime.ChangeStateAction = () => { Partition.AlarmTime = (short)_alarmTime.SelectedValueInCustomValueType.Value; };

            _soundSignallingOfTimeForExit.ChangeStateAction = () => { Partition.IsSoundSignallingOfTimeForExit = _soundSignallingOfTimeForExit.Checked; };
            _soundSignallingOfTimeForEntry.ChangeStateAction = () => { Partition.IsSoundSignallingOfTimeForEntry = _soundSignallingOfTimeForEntry.Checked; };
        }

        /// <summary>
        /// Support is read first because the connected device methods rely on it. Partition is
        /// assigned before the items are loaded, so any callback that fires during loading writes
        /// to this partition.
        /// </summary>
        public void Initialize(TalrolorPartitionObservable partition)
        {
            Support = _context.CurrentContext.Properties.Support;
            Partition = partition;

            _name.Value = partition.Name;
            _name.Hint = TalrolorPartition.GetDefaultName(partition.Id);
            _default.Checked = partition.IsDefault;

            _soundSignallingOfTimeForEntry.Checked = partition.IsSoundSignallingOfTimeForEntry;
            _soundSignallingOfTimeForExit.Checked = partition.IsSoundSignallingOfTimeForExit;

            var time = partition.TimeForExit;
            _timeForExit.LoadValueFrom(time, false);

            var alarmTime = partition.AlarmTime;
            _alarmTime.LoadValueFrom(alarmTime, true);

            // Assigns the callbacks again after the item values are loaded.
            AddActions();

            // Both checkboxes follow the single PartitionAutoArming support flag.
            _isAutoArming.IsVisible = Support.PartitionAutoArming;
            _isAutoDisarming.IsVisible = Support.PartitionAutoArming;
            _isAutoArming.Checked = partition.IsAutoArmingTime;
            // The stored TimeSpan is added to today's midnight to give the picker a DateTime.
            _autoArming.Time = DateTime.Today + partition.AutoArmingTime;
            _isAutoDisarming.Checked = partition.IsAutoDisarmingTime;
            _autoDisarming.Time = DateTime.Today + partition.AutoDisarmingTime;
        }

        public void UpdateContext(IDevice device, bool validates = true)
        {
            // Only TALROLOR panels are written. For any other device this method does nothing.
            if (!(device is ITalrolorDevice talrolorDevice))
            {
                return;
            }

            // Every parameter below is read and written at this partition's Id.
            short partitionId = _partition.Id;

            // Each parameter is read from the config, changed, and then written back with
            // SetParam.
            var talrolorPartitionNameParamX = _memoryMapService.GetParam<TalrolorPartitionName>(device.Config, partitionId);
            talrolorPartitionNameParamX.Value = _name.Value;
            _memoryMapService.SetParam(device.Config, talrolorPartitionNameParamX);

            var talrolorPartitionOptionsParam = _memoryMapService.GetParam<TalrolorPartitionOptions>(device.Config, partitionId);
            // The config stores inverted flags: a checked box is written as
            // IsNotSoundSignaling...=false.
            talrolorPartitionOptionsParam.IsNotSoundSignalingOfTimeForEntry = !_soundSignallingOfTimeForEntry.Checked;
            talrolorPartitionOptionsParam.IsNotSoundSignalingOfTimeForExit = !_soundSignallingOfTimeForExit.Checked;
            talrolorPartitionOptionsParam.IsDefault = _default.Checked;
            // Writing a partition always marks it as not disabled.
            talrolorPartitionOptionsParam.IsDisable = false;
            _memoryMapService.SetParam(device.Config, talrolorPartitionOptionsParam);

            // The seconds are converted by SecondsToTenMiliseconds and cast to uint before being
            // stored.
            double exitSeconds = _timeForExit.SelectedValueInCustomValueType.Value;
            var talrolorPartitionTimeForExitX = _memoryMapService.GetParam<TalrolorPartitionTimeForExit>(device.Config, partitionId);
            talrolorPartitionTimeForExitX.Value = (uint)exitSeconds.SecondsToTenMiliseconds();
            _memoryMapService.SetParam(device.Config, talrolorPartitionTimeForExitX);

            double alarmSeconds = _alarmTime.SelectedValueInCustomValueType.Value;
            var talrolorPartitionAlarmTimeX = _memoryMapService.GetParam<TalrolorPartitionAlarmTime>(device.Config, partitionId);
            talrolorPartitionAlarmTimeX.Value = (uint)alarmSeconds.SecondsToTenMiliseconds();
            _memoryMapService.SetParam(device.Config, talrolorPartitionAlarmTimeX);

            // When the device does not support auto arming, the timer parameters are not touched.
            if (Support.PartitionAutoArming)
            {
                var talrolorPartitionAutoArmTimeX = _memoryMapService.GetParam<TalrolorPartitionAutoArmimgTimer>(device.Config, partitionId);
                talrolorPartitionAutoArmTimeX.Time = _autoArming.Time.TimeOfDay;
                talrolorPartitionAutoArmTimeX.IsEnable = _isAutoArming.Checked;
                _memoryMapService.SetParam(device.Config, talrolorPartitionAutoArmTimeX);
                var talrolorPartitionAutoDisarmTimeX = _memoryMapService.GetParam<TalrolorPartitionAutoDisarmingTimer>(device.Config, partitionId);
                talrolorPartitionAutoDisarmTimeX.Time = _autoDisarming.Time.TimeOfDay;
                talrolorPartitionAutoDisarmTimeX.IsEnable = _isAutoDisarming.Checked;
                _memoryMapService.SetParam(device.Config, talrolorPartitionAutoDisarmTimeX);
            }

            // A TalrolorPartition is built from the observable and appended to the device's
            // partition list.
            TalrolorPartition partition = PartitionFactory.GetPartition(_partition);
            talrolorDevice.Partitions.Add(partition);
        }

        /// <summary>
        /// Tells subscribers that the partition's device assignment or its groups changed.
        /// </summary>
        public void ConnectedDevicesGroupsChanged()
        {
            _messenger.Publish(new PartitionsChangedMessage(this));
        }
    }
}
