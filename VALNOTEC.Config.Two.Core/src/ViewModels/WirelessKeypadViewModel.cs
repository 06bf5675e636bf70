/*
 * Edits one wireless keypad and writes it into a device's configuration. The constructor builds
 * five fields in one group and attaches their change actions, which write straight into the shared
 * WirelessKeypadObservable. Initialize loads the keypad into those fields, and ViewAppearing
 * rebuilds the partition list and the list of free zones. UpdateContext then reads the observable
 * and the fields, writes the options, mode, response type and name params for the keypad's index
 * into the memory map, records each one as a section, and appends a new wireless input to the
 * device. This view model keeps at most one partition flag set to true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Domain.SmartDevices;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.Partitions;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Interfaces;
using Application.Core.Models;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.Utils;
using MvvmCross.Plugin.Messenger;
using Application.Core.Domain.Device.TalrolorDevice;
using VALNOTEC.Config.Two.Core.Messages.RemoveMessages;
using Application.Core.Domain.Device;
using Application.Core.Factories;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.MemoryMap.Parameters;
using Application.Core.Domain.MemoryMap.Params;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    /// <summary>
    /// This is the view model for one wireless keypad. It edits the keypad's observable model and
    /// writes it into a TALROLOR device's memory map and its packet sections.
    /// </summary>
    public class WirelessKeypadViewModel : BaseViewModel, IOrderedViewModel<uint>, IGroupedModel,
    IInitializableViewModel<WirelessKeypadObservable>, ISearchViewModel, IContextUpdater
    {
        private GroupListItemModel _generalOptionsGroup;
        public GroupListItemModel GeneralOptionsGroup
        {
            get { return _generalOptionsGroup; }
            set { SetProperty(ref _generalOptionsGroup, value); }
        }

        private WirelessKeypadObservable _input;
        public WirelessKeypadObservable Input
        {
            get { return _input; }
            set { SetProperty(ref _input, value); }
        }

        private readonly TextListItemModel _name;
        private readonly ComboBoxListItemModel _zoneNumber;
        private readonly ComboBoxListItemModel _responseType;
        private readonly CheckableListItemModel _isLocked;
        private readonly ComboBoxListItemModel _partition;

        private readonly Application.Core.DataContext.IDataContext _context;
        private readonly IMemoryMapService _memoryMapService;

        /// <summary>
        /// The wireless device number is the zero-based zone index set by UpdateZoneNumber, so
        /// ordering by this key follows zone order.
        /// </summary>
        public uint OrderKey
        {
            get
            {
                return Input.WirelessDevice.Number;
            }
        }

        /// <summary>
        /// Raised only by UpdateZoneNumber, and only when the zone really changes, so listeners can
        /// sort again by OrderKey.
        /// </summary>
        public event Action Reorder;

        public ModelGroup Group { get; set; }

        public override string Title
        {
            get
            {
                return Input.DisplayNameWithNumber;
            }
            // The title is always derived from Input, so any value assigned here is dropped.
            set { }
        }
        /// <summary>
        /// Rebuilds the partition list from the device's current partitions. It then writes the
        /// keypad's partition flags into the current context's memory map at the keypad's index.
        /// </summary>
        private void PartitionsChanged(PartitionsChangedMessage obj)
        {
            RefreshPartitions();
            UpdatePartitionContext(_context.CurrentContext, Input.Id);
        }

        /// <summary>
        /// Builds the edit fields once; Initialize fills them from the keypad being edited and
        /// ViewAppearing fills the zone and partition lists.
        /// </summary>
        public WirelessKeypadViewModel(Application.Core.DataContext.IDataContext context, IMemoryMapService memoryMapService)
        {
            _context = context;
            _memoryMapService = memoryMapService;

            _generalOptionsGroup = new GroupListItemModel { Text = Resource.Details };
            _name = new TextListItemModel(15) { Text = Resource.Name };
            _zoneNumber = new ComboBoxListItemModel { Text = Resource.ZoneNumber };
            _responseType = new ComboBoxListItemModel
            {
                Text = Resource.ResponseType,
                ComboBoxItems = System.Enum.GetValues(typeof(InputResponseType)).Cast<int>().OrderBy(e => e).Cast<InputResponseType>().Cast<object>().ToList()
            };
            // The locked checkbox is shown only while Locked is the chosen response type.
            _isLocked = new CheckableListItemModel { Text = Resource.Locked, IsVisible = false };
            _partition = new ComboBoxListItemModel { Text = Resource.Partition };
            Group = new ModelGroup { GroupId = (long)GroupType.DevicesWithZones, GroupTitle = Functions.EnumDescriptionToString(GroupType.DevicesWithZones) };

            InitializeGroups();
            AddActions();
        }

        public void Search(BaseViewModel sender, Application.Core.MvvmApp.Messages.SearchMessage message, SearchedElementsGroup searchedElementGroup)
        {
            SearchAssistant.AddGroup(sender, GeneralOptionsGroup, searchedElementGroup, message.SearchText, Input.DisplayName, this);
            SearchAssistant.AddSearchElement(sender, Resource.Details, $"{Resource.SerialNumber}: {Input.WirelessDevice.SerialNumberReadable}",
                searchedElementGroup, message.SearchText, Input.DisplayName, this);
        }

        public override void ViewAppearing()
        {
            // The zone list leaves out zones taken by other inputs, outputs and smart devices, so
            // it is rebuilt each time the view appears to match the device's current state.
            RefreshPartitions();
            UpdateZoneNumberList();
        }

        public void Initialize(WirelessKeypadObservable input)
        {
            if (input == null)
                return;
            Input = input;
            Input.ResponseType = input.ResponseType;
            // A permanently interlocking keypad shows Locked whatever its stored ResponseType is.
            // Otherwise the matching enum value is picked, or null when none matches.
            _responseType.SelectedItem = input.IsInterlockingPermanent ? InputResponseType.Locked : _responseType.ComboBoxItems.SingleOrDefault(e => (InputResponseType)e == input.ResponseType);
            _name.Value = input.Name;
            _name.Hint = input.WirelessDevice.ToString();
            // Restores the saved partition choice in the freshly built partition list.
            RefreshPartitions();
        }

        private void InitializeGroups()
        {
            GeneralOptionsGroup.Items = new List<ListItemModel>
            {
                _name,
                _zoneNumber,
                _responseType,
                _isLocked,
                _partition
            };
        }

        /// <summary>
        /// Combo entries are one-based and Id is zero-based. For example, picking zone 5 (plain or
        /// as a NamedLine with Index 5) gives Id 4 and device number 4. The early returns skip an
        /// empty list, a null selection and an unchanged zone, so Reorder fires only on a real
        /// move.
        /// </summary>
        private void UpdateZoneNumber()
        {
            if (_zoneNumber.ComboBoxItems.Count == 0 || _zoneNumber.SelectedItemObservable == null)
                return;
            short id = (short)(_zoneNumber.SelectedItemObservable is NamedLine ? ((NamedLine)_zoneNumber.SelectedItemObservable).Index - 1 : (int)_zoneNumber.SelectedItemObservable - 1);
            if (Input.Id == id)
                return;
            Input.Id = id;
            Input.WirelessDevice.Number = (uint)id;
            _name.Hint = Input.WirelessDevice.ToString();
            Reorder?.Invoke();
        }

        private void UpdateZoneNumberList()
        {
            // Offers zone i+1 when no wireless input, wireless output, wired input or smart-device
            // input uses index i, or when i is this keypad's own Id. The && chain binds before ||.
            // For example, with 8 zones, index 2 used by a wired input and this keypad at Id 5,
            // the list is 1, 2, 4, 5, 6, 7, 8.
            int zoneNumbers = _context.ObservableDevice.Counts.Zones;
            var zl = new List<object>(zoneNumbers);
            for (int i = 0; i < zoneNumbers; i++)
            {
                if (!_context.ObservableDevice.WirelessInputs.Any(el => el.Id == i)
                    && !_context.ObservableDevice.WirelessOutputs.Any(el => el.WirelessDevice.Number == i)
                    && !_context.ObservableDevice.WiredInputs.Any(el => el.Id == i)
                    && !_context.ObservableDevice.SmartDevices.OfType<ISmartDeviceInput>().Any(el => el.LineIn == i)
                    || Input.Id == i)
                {
                    // Entries are NamedLine or int depending on device support. UpdateZoneNumber
                    // and the selection below handle both forms.
                    if (_context.CurrentContext.Properties.Support.NamedLines)
                        zl.Add((NamedLine)(i + 1));
                    else
                        zl.Add(i + 1);
                }
            }
            // The handler is detached while the item list is swapped, so any notification from the
            // swap does not reach UpdateZoneNumber. It is attached again before the current zone
            // is selected, and that selection changes nothing because Id already matches.
            _zoneNumber.ChangeStateAction -= UpdateZoneNumber;
            _zoneNumber.ComboBoxItems = zl;
            _zoneNumber.ChangeStateAction += UpdateZoneNumber;
            // If the keypad's own zone is not in the list, this gives null, and UpdateZoneNumber
            // ignores a null selection.
            _zoneNumber.SelectedItem = _zoneNumber.ComboBoxItems.FirstOrDefault(o => o is NamedLine ? ((NamedLine)o).Index == Input.Id + 1 : (int)o == Input.Id + 1);
        }

        private void AddActions()
        {
            _name.ChangeStateAction = () =>
            {
                Input.Name = _name.Value;
            };

            // Refreshes the display and the flags first. Resync then takes the chosen partition's
            // Id, or 255 when "None" is selected.
            _partition.ChangeStateAction = () =>
            {
                UpdatePartitionDisplay();
                UpdatePartitionContext();

                if (_partition.SelectedItemObservable is ITalrolorPartition talrolorPartition)
                    Input.WirelessDevice.KeeloqCounter.Resync = (ushort)talrolorPartition.Id;
                else
                    Input.WirelessDevice.KeeloqCounter.Resync = 255;
            };

            _isLocked.ChangeStateAction = () =>
            {
                if (!_isLocked.Checked)
                {
                    // Unchecking puts the stored ResponseType back as the combo selection. That
                    // type was kept while Locked was chosen, so the keypad returns to a normal
                    // response type.
                    _responseType.SelectedItem = Input.ResponseType;
                }
            };

            _responseType.ChangeStateAction = () =>
            {
                // Ignores any selection that is not an InputResponseType, such as null.
                if (!(_responseType.SelectedItemObservable is InputResponseType))
                    return;

                var type = (InputResponseType)_responseType.SelectedItem;
                if (type == InputResponseType.Locked)
                {
                    // Input.ResponseType is left unchanged here, so the earlier type can be
                    // restored when the keypad is unlocked.
                    Input.IsInterlockingPermanent = true;
                    _isLocked.IsVisible = true;
                    _isLocked.Checked = true;
                    _responseType.IsVisible = false;
                    _partition.IsVisible = false;
                }
                else
                {
                    Input.ResponseType = type;
                    Input.IsInterlockingPermanent = false;
                    _responseType.IsVisible = true;
                    _isLocked.IsVisible = false;
                    _partition.IsVisible = true;
                }
                // IsLocked always mirrors IsInterlockingPermanent after either branch.
                Input.IsLocked = Input.IsInterlockingPermanent;
            };
        }

        private void UpdatePartitionContext()
        {
            // Keys are copied first so the dictionary is not being enumerated while its values are
            // written. Every flag is cleared, so choosing "None" leaves all of them false.
            foreach (var key in Input.Partitions.Keys.ToArray())
            {
                Input.Partitions[key] = false;
            }

            if (_partition.SelectedItemObservable is ITalrolorPartition partition)
                Input.Partitions[partition.Id] = true;
        }

        private void RefreshPartitions()
        {
            // SingleOrDefault expects at most one true flag. When none is true, the default key 0
            // is read but not used, because isPartitionSelected is false.
            bool isPartitionSelected = Input.Partitions.Count(e => e.Value) > 0;
            short savedPartition = Input.Partitions.SingleOrDefault(e => e.Value).Key;

            // Flags are rebuilt from the device's partitions, all set to false, so partitions the
            // device no longer has are dropped. For example, a saved partition 2 on a device with
            // partitions 0 to 3 gives {0..3: false}, and partition 2 is selected again below. If
            // that partition is gone, the selection becomes null.
            var convolution = _context.ObservableDevice.Partitions.Select(pt => new { key = pt.Id, val = false }).ToDictionary(k => k.key, k => k.val);
            Input.Partitions = convolution;

            var pc = _context.ObservableDevice.Partitions.OrderBy(e => e.Id).Select(e => (object)e).ToList();
            // Index 0 is the "None" entry. It is not an ITalrolorPartition, so choosing it sets no
            // partition flag.
            pc.Insert(0, Resource.None);

            _partition.ComboBoxItems = pc;
            _partition.SelectedItem = isPartitionSelected ?
                _context.ObservableDevice.Partitions.SingleOrDefault(e => e.Id == savedPartition) : _partition.ComboBoxItems.First();
            UpdatePartitionDisplay();
        }

        private void UpdatePartitionDisplay()
        {
            // Builds one flag for each Id from 0 up to the highest partition Id, true only at the
            // selected one. For example, highest Id 3 with partition 1 chosen gives [false, true,
            // false, false]. "None" gives -1, so every flag is false. A device with no partitions
            // gives empty info.
            var lastPartition = _context.ObservableDevice.Partitions.OrderByDescending(e => e.Id).FirstOrDefault();
            if (lastPartition == null)
            {
                Input.PartitionInfo = new List<VALNOTEC.Config.Two.Core.Models.ListModels.ListItemPartitionModel>();
                return;
            }

            short numOfPartition = lastPartition.Id;
            int selected = (_partition.SelectedItemObservable as ITalrolorPartition)?.Id ?? -1;
            var list = new List<bool>();
            for (short c = 0; c <= numOfPartition; c++)
            {
                list.Add(c == selected);
            }
            Input.PartitionInfo = PartitionHelper.CreatePartitionInfo(list);
        }

        public void Remove()
        {
            // The removal message carries a callback that closes this view model.
            _messenger.Publish(new RemoveDeviceMessage(this, this, async () => await CloseCommand()));
        }

        public void UpdateContext(IDevice device, bool validates = true)
        {
            // Only TALROLOR devices are written to. Any other device leaves both the sections and the
            // memory map untouched.
            if (!(device is ITalrolorDevice talrolor))
            {
                return;
            }

            // The zero-based Id indexes every memory-map param, while the LineIn section records
            // the one-based zone Id + 1.
            short id = Input.Id;

            // Sections are rebuilt from scratch on each call, so none are left over from an
            // earlier state.
            Input.SnapLSections.Clear();

            Input.AddOrUpdateSection(new SectionValue(SectionType.SerialNumber,
                Functions.WirelessDeviceSerialNumberToString(Input.WirelessDevice.SerialNumber, true)));
            Input.AddOrUpdateSection(new SectionValue(SectionType.LineIn,
                1, Input.Id + 1));
            Input.AddOrUpdateSection(new SectionValue(SectionType.SignalLED,
                Input.SignalAlarmWithLED ? 1 : 0));

            if (Input.IsInterlockingPermanent)
            {
                Input.AddOrUpdateSection(new SectionValue(SectionType.Locked));
            }

            // The SyncNumber section is added only when the counter's Sync value is non-zero.
            if (Input.WirelessDevice.KeeloqCounter.Sync != 0)
                Input.AddOrUpdateSection(new SectionValue(SectionType.SyncNumber, Input.WirelessDevice.KeeloqCounter.Sync));

            var inputOpts = _memoryMapService.GetParam<TalrolorInputOptions>(device.Config, id);
            inputOpts.IsDisabled = false;
            // This is written before UpdatePartitionContext, which reads the same options param
            // back, so the partition bits are set on top of the cleared disabled flag.
            _memoryMapService.SetParam(device.Config, inputOpts);
            Input.AddOrUpdateSection(new SectionValue(SectionType.InputData_Options, inputOpts.Value));

            UpdatePartitionContext(device, id);

            var mode = _memoryMapService.GetParam<TalrolorInputMode>(device.Config, id);
            mode.Mode = InputMode.Wireless;
            // The locked bit comes from the combo selection, while the response-type byte below
            // comes from Input.ResponseType.
            mode.IsInterlockingPermanent = (InputResponseType)_responseType.SelectedItemObservable == InputResponseType.Locked;
            _memoryMapService.SetParam(device.Config, mode);
            Input.AddOrUpdateSection(new SectionValue(SectionType.InputData_Mode, mode.Value));

            TalrolorInputResponseType respMode = _memoryMapService.GetParam<TalrolorInputResponseType>(device.Config, id);
            respMode.Value = (byte)Input.ResponseType;
            _memoryMapService.SetParam(device.Config, respMode);
            Input.AddOrUpdateSection(new SectionValue(SectionType.InputData_ResponseType, respMode.Value));

            var nameParam = _memoryMapService.GetParam<TalrolorInputName>(device.Config, id);
            nameParam.Value = _name.Value;
            _memoryMapService.SetParam(device.Config, nameParam);
            Input.AddOrUpdateSection(new SectionValue(SectionType.Name, nameParam.Value));


            // Add appends a new entry. The device's wireless inputs are not searched here for an
            // existing entry with the same number.
            var newInputStateArr = Application.Core.Factories.InputFactory.GetWirelessInput(Input);
            newInputStateArr.SnapLSections = Input.SnapLSections;
            talrolor.WirelessInputs.Add(newInputStateArr);
        }

        /// <summary>
        /// Writes one bit for each partition index below the device's partition count. An index
        /// missing from Input.Partitions is written as false. The options param and its section are
        /// then replaced, and the Partitions section gets the mask built from the same flags.
        /// </summary>
        public void UpdatePartitionContext(IDevice device, int id)
        {
            var talrolorSection = _memoryMapService.GetParam<TalrolorInputOptions>(device.Config, id);

            //set default (erase previos) partition for keypad
            for (short partitionIndex = 0; partitionIndex < device.Counts.Partitions; ++partitionIndex)
            {
                var value = Input.Partitions.ContainsKey(partitionIndex) &&
                            Input.Partitions[partitionIndex];
                talrolorSection.SetPartition(partitionIndex, value);
            }

            _memoryMapService.SetParam(device.Config, talrolorSection);
            Input.AddOrUpdateSection(new SectionValue(SectionType.InputData_Options, talrolorSection.Value));
            Input.AddOrUpdateSection(new SectionValue(SectionType.Partitions, Functions.GetPartitionsMask(Input.Partitions)));
        }
    }
}
