/*
 * Edits one wired transmitter input's settings and writes them back into the device configuration
 * through the memory map service. The constructor builds the list-item fields once and wires their
 * change actions. Initialize then loads the fields from a WiredInputTransmitterObservable, and
 * ViewAppearing switches the response-type choices between the arming and non-arming lists. Mode,
 * response type and lock are copied to Input as they change, while sensitivity and interlocking
 * values stay in the fields until UpdateContext. Input must be assigned by Initialize before any
 * member that reads it is used.
 */
using Application.Core.DataContext;
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Domain.MemoryMap.Parameters.Transmitter;
using Application.Core.Interfaces;
using Application.Core.Models;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Services;
using Application.Core.Utils;
using Application.Core.Factories;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Core.Models.ListModels;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using IDevice = Application.Core.Domain.Device.IDevice;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class WiredInputTransmitterViewModel : DeviceWithPartitionsViewModel, ISearchViewModel, IContextUpdater, IInitializableViewModel<WiredInputTransmitterObservable>, IOrderedViewModel<uint>, IGroupedModel
    {
        public event Action Reorder;
        /// <summary>
        /// Holds response type, lock, mode and sensitivity, and is the only group that Search
        /// passes on.
        /// </summary>
        private GroupListItemModel _generalOptionsGroup;

        /// <summary>
        /// Choices for an arming input: the -1 entry, which the response-type action treats as the
        /// locked state, plus Instant. Delayed is not offered here.
        /// </summary>
        private static readonly List<object> _armedResponseTypes = new List<object>
        {
            (InputResponseType) (-1),
            InputResponseType.Instant
        };

        /// <summary>
        /// Choices for any other input: the same -1 lock entry, plus Instant and Delayed. The
        /// constructor starts the combo box with this list.
        /// </summary>
        private static readonly List<object> _unarmedResponseTypes = new List<object>
        {
            (InputResponseType) (-1),
            InputResponseType.Instant,
            InputResponseType.Delayed
        };

        private readonly ComboBoxListItemModel _responseType;
        private readonly ComboBoxListItemModel _mode;
        private readonly ComboBoxTimeItemModel _sensitivity;
        /// <summary>
        /// Hidden at first and shown only while the -1 lock entry is selected; unchecking it
        /// returns the combo box to a real response type.
        /// </summary>
        private readonly CheckableListItemModel _isLocked;

        private GroupListItemModel _interlockinGroup;
        /// <summary>
        /// The violations slider and duration are set as this checkbox's Items, so they hang under
        /// the checkbox rather than directly under the interlocking group.
        /// </summary>
        private readonly CheckableListItemModel _isInterlocking;
        private readonly SliderListItemModel _interlockingDisruptionsSlider;
        private readonly ComboBoxTimeItemModel _interlockingDuration;

        private WiredInputTransmitterObservable _input;
        private readonly IMemoryMapService _memoryMapService;

        public GroupListItemModel GeneralOptionsGroup
        {
            get => _generalOptionsGroup;
            set => this.SetProperty(ref _generalOptionsGroup, value);
        }

        public GroupListItemModel InterlockinGroup
        {
            get => _interlockinGroup;
            set => this.SetProperty(ref _interlockinGroup, value);
        }

        #region IOrderedViewModel
        
        /// <summary>
        /// Orders view models by the input's Id, so it needs Input to be set already.
        /// </summary>
        public uint OrderKey => (uint) Input.Id;

        public ModelGroup Group { get; set; }

        #endregion
        public WiredInputTransmitterObservable Input
        {
            get => _input;
            set => this.SetProperty(ref _input, value);
        }
        
        #region DeviceWithPartitionsViewModel

        /// <summary>
        /// Partition state is read from and written to the observable, not kept in this class.
        /// </summary>
        public override IDictionary<short, bool> Partitions => Input.Partitions;
        public override IList<ListItemPartitionModel> PartitionsInfo
        {
            get => Input.PartitionInfo;
            set => Input.PartitionInfo = value;
        }

        #endregion

        public override string Title => Input.DisplayName;

        /// <summary>
        /// Partitions and response-type choices are rebuilt each time the view appears, so they
        /// follow the current state of Input.
        /// </summary>
        public override void ViewAppearing()
        {
            RefreshPartitions();
            RefreshResponseTypes();
        }
        
        /// <summary>
        /// The current choice is read before ComboBoxItems is replaced and then assigned back. For
        /// example, when IsArmingInput is true the list shrinks to the two entries that have no
        /// Delayed.
        /// </summary>
        private void RefreshResponseTypes()
        {
            var previousSelectedItem = _responseType.SelectedItemObservable;
            _responseType.ComboBoxItems = Input.IsArmingInput ? _armedResponseTypes : _unarmedResponseTypes;
            _responseType.SelectedItem = previousSelectedItem;
        }
        
        /// <summary>
        /// The groups get their item lists here, after the constructor has created every field they
        /// contain.
        /// </summary>
        private void InitializeGroups()
        {
            GeneralOptionsGroup.Items = new List<ListItemModel>
            {
                _responseType,
                _isLocked,
                _mode,
                _sensitivity
            };
            
            _isInterlocking.Items = new List<ListItemModel>
            {
                _interlockingDisruptionsSlider,
                _interlockingDuration
            };
            
            InterlockinGroup.Items = new List<ListItemModel>
            {
                _isInterlocking
            };
        }
        
        private void AddActions()
        {
            // The selected mode goes straight to Input; UpdateContext later splits it into the NO,
            // EOL and DEOL flags.
            _mode.ChangeStateAction = () =>
            {
                Input.Mode = (InputMode) _mode.SelectedItem;
            };

            _responseType.ChangeStateAction = () =>
            {
                // Returns early when the selection isn't an InputResponseType, such as when
                // nothing is selected.
                if(!(_responseType.SelectedItem is InputResponseType curResponseType))
                    return;
                
                var curResponseTypeObservable = (InputResponseType) _responseType.SelectedItemObservable;
                // Picking the -1 entry shows only the checked lock box and hides the other general
                // fields. Input.ResponseType is left unchanged, so it keeps the last real type.
                if (curResponseTypeObservable == (InputResponseType) (-1))
                {
                    _isLocked.IsVisible = true;
                    _isLocked.Checked = true;
                    _mode.IsVisible = false;
                    _responseType.IsVisible = false;
                    _sensitivity.IsVisible = false;
                    Input.IsLocked = true;
                }
                else
                {
                    // A real type shows the normal fields again, hides the lock box and clears the
                    // lock on Input.
                    _mode.IsVisible = true;
                    _sensitivity.IsVisible = true;
                    _responseType.IsVisible = true;
                    _isLocked.IsVisible = false;
                    Input.ResponseType = curResponseTypeObservable;
                    Input.IsLocked = false;
                }
            };

            // Only unchecking does anything; checking leaves the state alone. Input.ResponseType
            // only ever receives real types from the action above, so it never holds -1 when it is
            // restored here.
            _isLocked.ChangeStateAction = () =>
            {
                if (!_isLocked.Checked)
                {
                    //El input no tiene LOCK, por lo que volvemos al último valor seleccionado por el usuario (o el del back al cargar)
                    _responseType.SelectedItem = Input.ResponseType;
                    Input.IsLocked = false;
                }
            };
        }
        
        /// <summary>
        /// A null input returns at once and leaves the view model unchanged.
        /// </summary>
        public void Initialize(WiredInputTransmitterObservable input)
        {
            if (input == null)
                return;
            
            Input = input;

            // The device keeps both times in tens of milliseconds. The sensitivity field works in
            // milliseconds and the interlocking duration field in minutes, so each value is
            // converted on load.
            _sensitivity.LoadValueFrom(Input.Sensitivity.TenMilisecondsToMiliseconds());
            _isInterlocking.Checked = input.IsInterlocking;
            _interlockingDuration.LoadValueFrom(input.InterlockingDuration.TenMilisecondsToMinutes(), true);
            _interlockingDisruptionsSlider.Value = input.InterlockingViolations;
            _mode.SelectedItem = input.Mode;

            var isLocked = input.IsLocked;

            // SingleOrDefault gives null when the current list has no entry equal to the stored
            // type. The real type is selected first and then replaced by the -1 entry when the
            // input is locked, so a locked input always ends on the lock entry.
            _responseType.SelectedItem = _responseType.ComboBoxItems.SingleOrDefault(e => (InputResponseType) e == input.ResponseType);
            if (isLocked)
            {
                _responseType.SelectedItem = (InputResponseType) (-1);
            }

            RefreshPartitions();
        }

        /// <summary>
        /// Builds the edit fields once; Initialize fills them from the transmitter input and picks
        /// the response types that fit its arming role.
        /// </summary>
        public WiredInputTransmitterViewModel(IDataContext context, IMemoryMapService memoryMapService) : base(context)
        {
            // Kept so UpdateContext can read and write the device's parameters.
            _memoryMapService = memoryMapService;

            _generalOptionsGroup = new GroupListItemModel { Text = Resource.Details };
            _interlockinGroup = new GroupListItemModel { Text = Resource.Interlocking };

            // Starts with the non-arming list; RefreshResponseTypes swaps it once ViewAppearing
            // runs with an Input.
            _responseType = new ComboBoxListItemModel { Text = Resource.ResponseType, ComboBoxItems = _unarmedResponseTypes };
            _isLocked = new CheckableListItemModel { Text = Resource.Locked, IsVisible = false };
            _mode = new ComboBoxListItemModel
            {
                Text = Resource.Mode,
                ComboBoxItems = new List<object> { InputMode.RNOO, InputMode.RNCOO, InputMode.RNCOOEOLRDEOL, InputMode.RNCOOEOLRNDEOL, InputMode.RNOOEOLRDEOL, InputMode.RNOOEOLRNDEOL }
            };
            // A custom sensitivity can be entered from 10 to 2550 milliseconds; UpdateContext
            // stores it in tens of milliseconds.
            _sensitivity = new ComboBoxTimeItemModel
            {
                Text = Resource.Sensitivity,
                ComboBoxItems = new List<object>
                {
                    TimeElement.MS_50,
                    TimeElement.MS_100,
                    TimeElement.MS_200,
                    TimeElement.MS_250,
                    TimeElement.MS_300,
                    TimeElement.MS_400,
                    TimeElement.MS_500,
                    TimeElement.MS_750,
                    TimeElement.SEC_1,
                    TimeElement.CUSTOM
                },
                CustomValueSelector = new NumericListItemModel { Min = 10, Max = 2550, Text = Resource.Sensitivity, Sufix = Resource.UnitMilisecondSufix },
                CustomValueType = TimeValue.TimeType.MS
            };
            _isInterlocking = new CheckableListItemModel { Text = Resource.Interlocking };
            // The range 1 to 255 fits in a byte and never reaches zero, so a stored 0 can only
            // come from Interlocking being unchecked.
            _interlockingDisruptionsSlider = new SliderListItemModel { Text = Resource.AfterNumberOfViolations, Min = 1, Max = byte.MaxValue };
            // A custom duration can be entered from 1 to 65535 minutes.
            _interlockingDuration = new ComboBoxTimeItemModel
            {
                Text = Resource.Duration,
                ComboBoxItems = new List<object>
                {
                    TimeElement.MIN_1,
                    TimeElement.MIN_5,
                    TimeElement.MIN_10,
                    TimeElement.MIN_15,
                    TimeElement.MIN_30,
                    TimeElement.HOUR_1,
                    TimeElement.HOUR_2,
                    TimeElement.HOUR_4,
                    TimeElement.HOUR_8,
                    TimeElement.HOUR_12,
                    TimeElement.HOUR_24,
                    TimeElement.CUSTOM
                },
                CustomValueSelector = new NumericListItemModel { Min = 1, Max = 65535, Text = Resource.Duration, Sufix = Resource.UnitMinuteSufix },
                CustomValueType = TimeValue.TimeType.MIN
            };

            // Places this view model in the wired-input group, titled from that enum value's
            // description.
            Group = new ModelGroup { GroupId = (long)GroupType.WiredInput, GroupTitle = Functions.EnumDescriptionToString(GroupType.WiredInput) };

            // Both calls read the fields created above, so they must come after them.
            InitializeGroups();
            AddActions();
        }

        /// <summary>
        /// Only the general options group is searched, matched under the input's display name; the
        /// interlocking fields are not included.
        /// </summary>
        public void Search(BaseViewModel sender, SearchMessage message, SearchedElementsGroup searchedElementGroup)
        {
            SearchAssistant.AddGroup(sender, _generalOptionsGroup, searchedElementGroup,
                message.SearchText, Input.DisplayName, this);
        }
        
        /// <summary>
        /// Each parameter is read, has this input's slot changed, and is written back before the
        /// next one is read. Slots are indexed at inputId + 1, so an input with Id 0 writes slot 1.
        /// The validates argument is not used here.
        /// </summary>
        public void UpdateContext(IDevice device, bool validates = true)
        {
            var inputId = Input.Id;

            var config = device.Config;
            var parameterSensitivity =
                _memoryMapService.GetDtaParam<TransmitterInputsSensitivity>(config);
            var sensitivity = _sensitivity.SelectedValueInCustomValueType;
            // Milliseconds go back to tens of milliseconds; for example, 250 ms is stored as 25.
            parameterSensitivity.Values[inputId + 1] = (uint) sensitivity.Value.MilisecondsToTenMiliseconds();

            _memoryMapService.SetDtaParam(config, parameterSensitivity);

            var parameterInterlockingDuration =
                _memoryMapService.GetDtaParam<TransmitterWiredInputInterlockingPeriod>(config);
            var interlockingDuration = _interlockingDuration.SelectedValueInCustomValueType;
            parameterInterlockingDuration.Values[inputId + 1] = (uint) interlockingDuration.Value.MinutesToTenMiliseconds();

            _memoryMapService.SetDtaParam(config, parameterInterlockingDuration);
            
            var parameterInterlockingViolations =
                _memoryMapService.GetDtaParam<TransmitterWiredInputInterlockingViolations>(config);
            // An unchecked Interlocking box writes 0 whatever the slider shows.
            parameterInterlockingViolations.Values[inputId + 1] = _isInterlocking.Checked ? (uint) _interlockingDisruptionsSlider.Value : 0;

            _memoryMapService.SetDtaParam(config, parameterInterlockingViolations);

            // These three bit parameters together encode the selected wiring mode for each input.
            var noParam = _memoryMapService.GetParam<TransmitterNOInput>(config);
            var eolParam = _memoryMapService.GetParam<TransmitterEOLInput>(config);
            var deolParam = _memoryMapService.GetParam<TransmitterDEOLInput>(config);

            // The wiring mode is split across three bit flags. For example, RNCOOEOLRNDEOL sets EOL
            // and DEOL but not NO, and RNOOEOLRDEOL sets all three. Any new InputMode needs a
            // row in each of the three expressions.
            noParam.Set(inputId + 1, (InputMode) _mode.SelectedItem == InputMode.RNCOOEOLRDEOL ||
                                     (InputMode) _mode.SelectedItem == InputMode.RNOOEOLRDEOL
                                     || (InputMode) _mode.SelectedItem == InputMode.RNOOEOLRNDEOL);
            // EOL is set for RNCOO, RNCOOEOLRNDEOL, RNOOEOLRDEOL and RNOOEOLRNDEOL. RNOO sets none
            // of the three flags, and RNCOOEOLRDEOL sets only NO.
            eolParam.Set(inputId + 1, (InputMode) _mode.SelectedItem == InputMode.RNOOEOLRDEOL ||
                                      (InputMode) _mode.SelectedItem == InputMode.RNCOOEOLRNDEOL ||
                                      (InputMode) _mode.SelectedItem == InputMode.RNCOO ||
                                      (InputMode) _mode.SelectedItem == InputMode.RNOOEOLRNDEOL);
            // DEOL is set for just two modes, RNCOOEOLRNDEOL and RNOOEOLRDEOL.
            deolParam.Set(inputId + 1, ((InputMode) _mode.SelectedItem == InputMode.RNCOOEOLRNDEOL) || ((InputMode)_mode.SelectedItem == InputMode.RNOOEOLRDEOL));

            _memoryMapService.SetParam(config, noParam);
            _memoryMapService.SetParam(config, eolParam);
            _memoryMapService.SetParam(config, deolParam);
            
            var delayedInputParam = _memoryMapService.GetParam<TransmitterInputDelayed>( config);
            var inputLockParam = _memoryMapService.GetParam<TransmitterInputLock>(config);

            // The delayed flag is set only for Delayed; Instant and the -1 lock entry both clear
            // it.
            delayedInputParam.Set(inputId + 1, (InputResponseType) _responseType.SelectedItem == InputResponseType.Delayed);
            // The lock flag comes from Input.IsLocked, which the response-type and lock actions
            // keep current, rather than from the combo box.
            inputLockParam.Set(inputId + 1, Input.IsLocked);
            
            _memoryMapService.SetParam(config, delayedInputParam);
            _memoryMapService.SetParam(config, inputLockParam);
        }
    }
}
