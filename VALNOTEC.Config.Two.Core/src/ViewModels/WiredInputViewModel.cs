/*
 * Edits one wired input of a panel configuration and writes it back into the device memory map.
 * The constructor builds the list-item fields once. Initialize loads them from a
 * TalrolorWiredInputObservable, and the change actions wired in AddActions copy each user edit
 * into that observable. ViewAppearing rebuilds the zone-number choices and the TEOL pairing info
 * from the live device. UpdateContext turns the current field values into memory-map parameters
 * and sections, then appends a wired input built from them to the target device. The _noActions
 * counter mutes handlers while fields are set from code. Input must be set by Initialize before
 * ViewAppearing, Search or UpdateContext run, since each of them reads it.
 */
using Application.Core.DataContext;
using MvvmCross.ViewModels;
using Application.Core.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.Domain.MemoryMap.Parameters;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Utils;
using Application.Core.Domain.Inputs;
using Application.Core.Resources;
using Application.Core.Models;
using Application.Core.Factories;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Utils;
using VALNOTEC.Config.Two.Core.Messages;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Interfaces;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.Models.ListModels;
using VALNOTEC.Config.Two.Core.Messages.RemoveMessages;
using Application.Core.Domain.Device;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Domain.MemoryMap.Params.ParamTypes;
using Application.Core.Domain.SmartDevices;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class WiredInputViewModel : DeviceWithPartitionsViewModel, IOrderedViewModel<uint>, IOrderedViewModel, IGroupedModel, IInitializableViewModel<TalrolorWiredInputObservable>, ISearchViewModel, IContextUpdater
    {
        private GroupListItemModel _generalOptionsGroup;
        private GroupListItemModel _interlockinGroup;

        private readonly TextListItemModel _name;
        private readonly ComboBoxListItemModel _zoneNumber;
        private readonly ComboBoxListItemModel _zoneNumberTEOL;
        private readonly ComboBoxListItemModel _mode;
        private readonly ComboBoxListItemModel _responseType;
        private readonly CheckableListItemModel _isLocked;
        private readonly CheckableListItemModel _isInterlocking;
        private readonly SliderListItemModel _interlockingDisruptionsSlider;
        private readonly CheckableListItemModel _isInterlockingAfterTimeForExit;
        private readonly ComboBoxTimeItemModel _delay;
        private readonly ComboBoxTimeItemModel _sensitivity;
        private readonly CheckableListItemModel _isAlarmAfterTimeForExit;
        private readonly CheckableListItemModel _isIgnoreDuringArming;
        private readonly CheckableListItemModel _isChime;

        private TalrolorWiredInputObservable _input;
        private readonly IMemoryMapService _memoryMapService;
        /// <summary>
        /// Counter used as a guard. While it is above zero, the response type action returns, the
        /// mode action publishes no InputModeChangedMessage, and SetInterlocking does nothing. Code
        /// raises and lowers it in pairs around assignments that fire actions.
        /// </summary>
        private int _noActions;
        /// <summary>
        /// True when the loaded input had interlocking off or a disruption count of zero.
        /// SetInterlocking uses it to put the default count into the slider the first time the user
        /// enables interlocking, and then clears it.
        /// </summary>
        private bool _interlockingDisruptionsInitialZero;

        /// <summary>
        /// Partition state lives on the observable input, so the base class's partition handling
        /// reads and writes the edited input directly.
        /// </summary>
        public override IDictionary<short, bool> Partitions => Input.Partitions;

        public override IList<ListItemPartitionModel> PartitionsInfo
        {
            get => Input.PartitionInfo;
            set => Input.PartitionInfo = value;
        }

        public GroupListItemModel GeneralOptionsGroup
        {
            get => _generalOptionsGroup;
            set => SetProperty(ref _generalOptionsGroup, value);
        }

        public GroupListItemModel InterlockinGroup
        {
            get => _interlockinGroup;
            set => SetProperty(ref _interlockinGroup, value);
        }

        /// <summary>
        /// Every InputResponseType value, ordered by its numeric value. Being expression-bodied,
        /// each read returns a fresh list. Initialize offers it when the panel supports wireless
        /// devices.
        /// </summary>
        private static List<object> ResponseTypesAll => Enum.GetValues(typeof(InputResponseType)).Cast<int>().OrderBy(e => e).Cast<InputResponseType>().Cast<object>().ToList();
        /// <summary>
        /// Fixed subset offered when the panel lacks wireless support. Initialize resets any stored
        /// response type that is not in the offered list to Default.
        /// </summary>
        private static List<object> ResponseTypesNonWireless => new List<object> { InputResponseType.Locked, InputResponseType.Default, InputResponseType.Perimeter, InputResponseType.Delayed, InputResponseType.Entry, InputResponseType.InStay, InputResponseType.InAway, InputResponseType.Instant, InputResponseType.Emergency, InputResponseType.Chime, InputResponseType.InAlwaysFollower, InputResponseType.Soft };

        public TalrolorWiredInputObservable Input
        {
            get => _input;
            set => SetProperty(ref _input, value);
        }

        /// <summary>
        /// The setter ignores its value; the title always follows the input's display name and
        /// number.
        /// </summary>
        public override string Title { get => Input.DisplayNameWithNumber; set { } }
        public uint OrderKey => (uint)Input.Id;
        public ModelGroup Group { get; set; }
        /// <summary>
        /// Whatever was last passed to UpdateConnectedTEOL. UpdateTEOLZoneInfo tells null, a
        /// WiredInputViewModel, and any other type apart.
        /// </summary>
        public object ConnectedTEOLModel { get; private set; }
        /// <summary>
        /// Raised by UpdateZoneNumber after the user's zone choice changes Input.Id, so the owner
        /// can re-sort by OrderKey.
        /// </summary>
        public event Action Reorder;

        /// <summary>
        /// Builds the edit fields once; Initialize fills them from the input being edited and adds
        /// the panel-dependent choices (TEOL mode, response types, chime).
        /// </summary>
        public WiredInputViewModel(IDataContext context, IMemoryMapService memoryMapService) : base(context)
        {
            _memoryMapService = memoryMapService;

            _generalOptionsGroup = new GroupListItemModel { Text = Resource.Details };
            _interlockinGroup = new GroupListItemModel { Text = Resource.Interlocking };

            _name = new TextListItemModel(15) { Text = Resource.Name };
            _zoneNumber = new ComboBoxListItemModel { Text = Resource.ZoneNumber };
            // Stays hidden until the mode becomes TEOL; it then shows the second line number of
            // the pair.
            _zoneNumberTEOL = new ComboBoxListItemModel { Text = Resource.ZoneNumber, IsVisible = false };
            // TEOL is left out here; Initialize appends it only when the panel supports TEOL.
            _mode = new ComboBoxListItemModel
            {
                Text = Resource.Mode,
                ComboBoxItems = new List<object> { InputMode.NO, InputMode.NC, InputMode.EOL_NO, InputMode.EOL_NC, InputMode.DEOL_NO, InputMode.DEOL_NC }
            };
            _responseType = new ComboBoxListItemModel { Text = Resource.ResponseType, ComboBoxItems = ResponseTypesNonWireless };
            // Shown only while the Locked response type is active. Unchecking it is the only way
            // back, because the Locked branch hides the response type combo.
            _isLocked = new CheckableListItemModel { Text = Resource.Locked, IsVisible = false };
            _isInterlocking = new CheckableListItemModel { Text = Resource.Interlocking };
            // The 0 to 255 range matches the byte casts in SetInterlocking and UpdateContext.
            _interlockingDisruptionsSlider = new SliderListItemModel { Text = Resource.AfterNumberOfViolations, Min = 0, Max = byte.MaxValue };
            _isInterlockingAfterTimeForExit = new CheckableListItemModel { Text = Resource.AfterTimeForExit };
            // Presets come from the factory; a custom delay is entered in seconds, 0 to 65535,
            // which is also the unit Input.Delay holds.
            _delay = new ComboBoxTimeItemModel
            {
                Text = Resource.Delay,
                ComboBoxItems = TimeElementFactory.DeviceDelayTimeElements.Cast<object>().ToList(),
                CustomValueSelector = new NumericListItemModel { Min = 0, Max = 65535, Text = Resource.Delay, Sufix = Resource.UnitSecondSufix },
                CustomValueType = TimeValue.TimeType.SEC
            };
            // Sensitivity presets and the custom entry are in milliseconds, matching
            // CustomValueType MS that UpdateTEOLZoneInfo and UpdateContext read back.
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
            _isAlarmAfterTimeForExit = new CheckableListItemModel { Text = Resource.AlarmAfterTimeForExit };
            _isIgnoreDuringArming = new CheckableListItemModel { Text = Resource.IgnoreDuringArming };
            _isChime = new CheckableListItemModel { Text = Resource.Chime };

            Group = new ModelGroup { GroupId = (long)GroupType.WiredInput, GroupTitle = Functions.EnumDescriptionToString(GroupType.WiredInput) };

            // Groups are filled before the actions are attached, and Initialize later adds the
            // chime item to GeneralOptionsGroup.Items.
            InitializeGroups();
            AddActions();
        }

        /// <summary>
        /// Offers the details, interlocking and partitions groups to the search, tagged with the
        /// input's display name.
        /// </summary>
        public void Search(BaseViewModel sender, SearchMessage message, SearchedElementsGroup searchedElementGroup)
        {
            SearchAssistant.AddGroup(sender, _generalOptionsGroup, searchedElementGroup, message.SearchText, Input.DisplayName, this);
            SearchAssistant.AddGroup(sender, _interlockinGroup, searchedElementGroup, message.SearchText, Input.DisplayName, this);
            SearchAssistant.AddGroup(sender, _partitionsGroup, searchedElementGroup, message.SearchText, Input.DisplayName, this);
        }

        /// <summary>
        /// The zone list depends on Input.Mode and Input.Id, and the TEOL info may replace the mode
        /// and sensitivity choices. Both are rebuilt each time the view shows.
        /// </summary>
        public override void ViewAppearing()
        {
            RefreshPartitions();
            UpdateZoneNumberList();
            UpdateTEOLZoneInfo();
        }

        /// <summary>
        /// The message carries a callback that closes this view model; the receiver decides whether
        /// to invoke it.
        /// </summary>
        public void Remove() => _messenger.Publish(new RemoveDeviceMessage(this, this, async () => await CloseCommand()));

        /// <summary>
        /// Sets the TEOL B field's visibility and info text from ConnectedTEOLModel. When this
        /// input is itself the B half of a wired pair, it also pins mode and sensitivity.
        /// </summary>
        private void UpdateTEOLZoneInfo()
        {
            _zoneNumberTEOL.IsVisible = Input.Mode == InputMode.TEOL;
            if (ConnectedTEOLModel == null)
            {
                _zoneNumberTEOL.Info = Resource.ZoneTEOLBInactiveEmpty;
                return;
            }

            if (ConnectedTEOLModel is WiredInputViewModel conTeol)
            {
                _zoneNumberTEOL.Info = Resource.ZoneTEOLBActiveWired;

                // An Id at or above AddToTEOLInput marks this view model as the B half of a pair.
                // Its mode is pinned to TEOL, and its sensitivity is copied from the connected
                // wired input.
                if (Input.Id >= Constants.AddToTEOLInput)
                {
                    // The mode action is detached before the list is replaced, so this change
                    // cannot publish a mode message or rerun ViewAppearing.
                    _mode.ChangeStateAction = null;
                    _mode.ComboBoxItems = new List<object> { InputMode.TEOL };

                    var sensitivity = conTeol.Input.Sensitivity;
                    var timeElement = TimeElementFactory.GetTimeElement(_sensitivity.CustomValueType, sensitivity);

                    // A value that matches no preset is wrapped as a custom TimeValue in
                    // milliseconds and offered as the only choice.
                    if (timeElement == TimeElement.UNKNOWN)
                    {
                        var timeValue = new TimeValue(_sensitivity.CustomValueType, sensitivity).AsTimeType(_sensitivity.CustomValueType);
                        _sensitivity.CustomValue = timeValue;
                        _sensitivity.ComboBoxItems = new List<object> { timeValue };
                        _sensitivity.SetSelectedValueTo(timeValue, false);
                    }
                    else
                    {
                        _sensitivity.ComboBoxItems = new List<object> { timeElement };
                        _sensitivity.SelectedItem = _sensitivity.ComboBoxItems.First();
                    }
                }
            }
            else
            {
                // A connected model that is not a wired view model is reported as a wireless
                // partner.
                _zoneNumberTEOL.Info = Resource.ZoneTEOLBInactiveWireless;
            }
        }

        public void UpdateConnectedTEOL(object teolModel) => ConnectedTEOLModel = teolModel;

        public void Initialize(TalrolorWiredInputObservable input)
        {
            // A null input is ignored, and the fields keep whatever they held.
            if (input == null)
                return;

                Input = input;
                _name.Value = input.Name;
                _name.Hint = input.DisplayName;
                // The guard is raised so that appending TEOL and selecting the mode do not publish
                // an InputModeChangedMessage while loading.
                _noActions++;
                if (_context.CurrentContext.Properties.Support.TEOL)
                    _mode.ComboBoxItems.Add(InputMode.TEOL);
                // If the stored mode is not offered, the selection becomes null and the mode
                // action returns at its type check.
                _mode.SelectedItem = _mode.ComboBoxItems.SingleOrDefault(e => (InputMode)e == input.Mode);
                _responseType.ComboBoxItems = _context.CurrentContext.Properties.Support.WirelessDevice
                    ? ResponseTypesAll
                    : ResponseTypesNonWireless;
                // The guard is lowered before the response type is selected, so the response type
                // action is not muted for that selection.
                _noActions--;
                // A stored type the current list lacks falls back to Default, which the code puts
                // in both lists. For example, a wireless-only type on a non-wireless panel.
                if (_responseType.ComboBoxItems.SingleOrDefault(e => (InputResponseType)e == input.ResponseType) == null)
                {
                    input.ResponseType = InputResponseType.Default; // default
                }
                Input.ResponseType = input.ResponseType; // to raise property changed
                // A permanently interlocked input is shown as Locked, whatever response type it
                // stores.
                _responseType.SelectedItem = input.IsInterlockingPermanent
                    ? InputResponseType.Locked
                    : _responseType.ComboBoxItems.SingleOrDefault(e => (InputResponseType)e == input.ResponseType);
                _isInterlockingAfterTimeForExit.Checked = input.IsInterlockingAfterTimeForExit;
                // A stored delay of zero is shown as TalrolorInputDelay.Default, converted from
                // tens of milliseconds to the seconds the field uses.
                var delaySeconds = input.Delay == 0 ? Converters.TenMilisecondsToSeconds(TalrolorInputDelay.Default) : input.Delay;
                _delay.LoadValueFrom(delaySeconds, false);
                var sensitivity = input.Sensitivity;
                _sensitivity.LoadValueFrom(sensitivity, false);
                _isAlarmAfterTimeForExit.Checked = input.IsAlarmAfterTimeForExit;
                _isIgnoreDuringArming.Checked = input.IsIgnoreDuringArming;
                // The chime item is added only for panels that support it. Otherwise _isChime
                // stays unchecked, and UpdateContext writes it as false.
                if (_context.CurrentContext.Properties.Support.Chime)
                {
                    GeneralOptionsGroup.Items.Add(_isChime);
                    _isChime.Checked = input.IsChime;
                }
                // Setting the slider and checkbox fires their actions, which call SetInterlocking.
                // The guard makes those calls no-ops, so the load cannot apply the default count.
                _noActions++;
                _interlockingDisruptionsInitialZero = !input.IsInterlocking || input.InterlockingDisruptions == 0;
                _interlockingDisruptionsSlider.Value = input.InterlockingDisruptions;
                _isInterlocking.Checked = input.IsInterlocking;
                Input.IsLocked = input.IsInterlockingPermanent;
                _noActions--;
                // Applied once with the guard lowered and setDefaultIfZero false. The loaded
                // values go to Input unchanged.
                SetInterlocking();
                RefreshPartitions();
        }

        private void InitializeGroups()
        {
            GeneralOptionsGroup.Items = new List<ListItemModel>
            {
                _name,
                _zoneNumber,
                _zoneNumberTEOL,
                _isLocked,
                _responseType,
                _mode,
                _delay,
                _sensitivity,
                _isAlarmAfterTimeForExit,
                _isIgnoreDuringArming
            };

            // The slider is nested under the interlocking checkbox as its child item.
            _isInterlocking.Items = new List<ListItemModel>
            {
                _interlockingDisruptionsSlider
            };

            InterlockinGroup.Items = new List<ListItemModel>
            {
                _isInterlocking,
                _isInterlockingAfterTimeForExit
            };

            // Builds the partitions group from the base class; Search and the partition handling
            // use _partitionsGroup.
            InitializePartitions();
        }

        private void AddActions()
        {
            _name.ChangeStateAction = () => Input.Name = _name.Value;
            _mode.ChangeStateAction = () =>
            {
                // Ignores a null or non-mode selection, such as the one Initialize leaves when the
                // stored mode is not offered.
                if (!(_mode.SelectedItem is InputMode))
                    return;
                
                var previousMode = Input.Mode;
                var newMode = (InputMode)_mode.SelectedItemObservable;
                Input.Mode = newMode;
                // The label is reset first, so switching to TEOL repeatedly does not append " A"
                // more than once.
                _zoneNumber.Text = Resource.ZoneNumber;
                if (newMode == InputMode.TEOL)
                {
                    _zoneNumber.Text += " A";
                    _zoneNumberTEOL.IsVisible = true;
                }
                else
                {
                    // Leaving TEOL rebuilds the zone list and TEOL info. The zone combo goes back
                    // to the free-line list with UpdateZoneNumber attached.
                    ViewAppearing();
                }
                // Only user-driven changes are announced; Initialize holds _noActions above zero
                // around its mode selection.
                if (_noActions == 0)
                {
                    _messenger.Publish(new InputModeChangedMessage(this)
                    {
                        FromMode = previousMode,
                        ToMode = newMode,
                        InputElement = this
                    });
                }
            };
            _responseType.ChangeStateAction = () =>
            {
                if (_noActions > 0) return;
                if (!(_responseType.SelectedItem is InputResponseType))
                    return;
                var responseType = (InputResponseType)_responseType.SelectedItemObservable;
                // This visibility also decides what UpdateContext stores. A hidden delay is
                // written as zero, so only these response types keep a non-zero delay.
                _delay.IsVisible = responseType == InputResponseType.Perimeter || 
                                   responseType == InputResponseType.InAway || 
                                   responseType == InputResponseType.InAlwaysFollower || 
                                   responseType == InputResponseType.InteriorDelayed;

                _isIgnoreDuringArming.IsVisible =
                    responseType != InputResponseType.Chime &&
                    responseType != InputResponseType.InAlwaysFollower &&
                    responseType != InputResponseType.Entry &&
                    responseType != InputResponseType.Soft;

                _isAlarmAfterTimeForExit.IsVisible =
                    responseType != InputResponseType.Chime &&
                    responseType != InputResponseType.InAlwaysFollower;

                // Locked does not overwrite Input.ResponseType, so the previous type survives and
                // the _isLocked action can reselect it. The response type combo hides itself,
                // leaving _isLocked as the only visible control for this state.
                if (responseType == InputResponseType.Locked)
                {
                    Input.IsInterlockingPermanent = true;
                    _isLocked.IsVisible = true;
                    _isLocked.Checked = true;
                    _mode.IsVisible = false;
                    _responseType.IsVisible = false;
                    _sensitivity.IsVisible = false;
                    _delay.IsVisible = false;
                    _isIgnoreDuringArming.IsVisible = false;
                    _isAlarmAfterTimeForExit.IsVisible = false;
                }
                else
                {
                    _mode.IsVisible = true;
                    _sensitivity.IsVisible = true;
                    _responseType.IsVisible = true;
                    _isLocked.IsVisible = false;
                    Input.ResponseType = responseType;
                    Input.IsInterlockingPermanent = false;
                }
                // IsLocked mirrors IsInterlockingPermanent on both branches.
                Input.IsLocked = Input.IsInterlockingPermanent;
            };
             
            // Only the checkbox passes true, so the default disruption count is applied when the
            // user enables interlocking, never when the slider moves.
            _isInterlocking.ChangeStateAction = () => SetInterlocking(true);
            _interlockingDisruptionsSlider.ChangeStateAction = () => SetInterlocking();
            _isInterlockingAfterTimeForExit.ChangeStateAction = () => Input.IsInterlockingAfterTimeForExit = _isInterlockingAfterTimeForExit.Checked;
            // Only unchecking does anything. It reselects the response type kept from before
            // Locked and clears both permanent flags on Input.
            _isLocked.ChangeStateAction = () =>
            {
                if (!_isLocked.Checked)
                {
                    _responseType.SelectedItem = Input.ResponseType;
                    Input.IsInterlockingPermanent = false;
                    Input.IsLocked = false;
                }
            };
            _delay.ChangeStateAction = () =>
            {
                // The value is stored in seconds, the custom value type of the delay field. The
                // whole Input is then re-announced so bindings on it refresh.
                Input.Delay = (uint)_delay.SelectedValueObservableInCustomValueType.Value;
                RaisePropertyChanged(() => Input);
            };
            // Stored in milliseconds, the custom value type of the sensitivity field.
            _sensitivity.ChangeStateAction = () => Input.Sensitivity = (uint)_sensitivity.SelectedValueObservableInCustomValueType.Value;
            _isAlarmAfterTimeForExit.ChangeStateAction = () => Input.IsAlarmAfterTimeForExit = _isAlarmAfterTimeForExit.Checked;
            _isIgnoreDuringArming.ChangeStateAction = () => Input.IsIgnoreDuringArming = _isIgnoreDuringArming.Checked;
            _isChime.ChangeStateAction = () => Input.IsChime = _isChime.Checked;
        }

        /// <summary>
        /// Applies the user's zone choice to Input.Id, the key used by OrderKey, the memory-map
        /// parameters and the zone list.
        /// </summary>
        private void UpdateZoneNumber()
        {
            if (_zoneNumber.ComboBoxItems.Count == 0 || _zoneNumber.SelectedItemObservable == null)
                return;
            
            // The combo shows 1-based numbers, and Id is 0-based. Choosing 5, or the NamedLine
            // with that value, gives Id 4.
            var zoneNumber = (short)(Convert.ToInt32(_zoneNumber.SelectedItemObservable) - 1);
            if (Input.Id != zoneNumber)
            {
                Input.Id = zoneNumber;
                _name.Hint = Input.DisplayName;
                Reorder?.Invoke();
            }
        }

        /// <summary>
        /// Rebuilds the zone choices. A TEOL input gets one fixed number for each half of the pair;
        /// any other input gets every free wired line.
        /// </summary>
        private void UpdateZoneNumberList()
        {
            var namedLines = _context.CurrentContext.Properties.Support.NamedLines;
            if (Input.Mode == InputMode.TEOL)
            {
                // In TEOL mode both numbers are fixed, so the zone actions are detached and the
                // selections below cannot change Id.
                _zoneNumber.ChangeStateAction = null;
                _zoneNumberTEOL.ChangeStateAction = null;
                // With K as AddToTEOLInput and Id 2 below K, A shows 3 and B shows 3+K. From the B
                // side, Id 2+K shows A as 3 and B as 3+K.
                if (Input.Id < Constants.AddToTEOLInput)
                {
                    var numInput = (object)(Input.Id + 1);
                    var numInputTEOL = (object)(Input.Id + Constants.AddToTEOLInput + 1);
                    if (namedLines)
                    {
                        numInput = (NamedLine)(Input.Id + 1);
                        numInputTEOL = (NamedLine)(Input.Id + Constants.AddToTEOLInput + 1);
                    }

                    _zoneNumber.ComboBoxItems = new List<object> { numInput };
                    _zoneNumberTEOL.ComboBoxItems = new List<object> { numInputTEOL };
                }
                else
                {
                    var numInput = (object)(Input.Id - Constants.AddToTEOLInput + 1);
                    var numInputTEOL = (object)(Input.Id + 1);
                    if (namedLines)
                    {
                        numInput = (NamedLine)(Input.Id - Constants.AddToTEOLInput + 1);
                        numInputTEOL = (NamedLine)(Input.Id + 1);
                    }

                    _zoneNumber.ComboBoxItems = new List<object> { numInput };
                    _zoneNumberTEOL.ComboBoxItems = new List<object> { numInputTEOL };
                }

                _zoneNumber.SelectedItem = _zoneNumber.ComboBoxItems.First();
                _zoneNumberTEOL.SelectedItem = _zoneNumberTEOL.ComboBoxItems.First();
                _name.Hint = Input.DisplayName;

                return;
            }

            // Line i is offered when no wireless input, wireless output device, other wired input
            // or smart device input uses it. This input's own line is always kept, since it
            // matches the wired-input check itself.
            var inputsCount = _context.ObservableDevice.Counts.WiredInputs;
            var list = new List<object>(inputsCount);

            for (var i = 0; i < inputsCount; i++)
            {
                var anyWireless = _context.ObservableDevice
                    .WirelessInputs
                    .Any(el => el.Id == i);

                anyWireless = anyWireless || _context.ObservableDevice
                                .WirelessOutputs
                                .Any(el => el.WirelessDevice.Number == i);

                var anyWired = _context.ObservableDevice
                    .WiredInputs
                    .Any(el => el.Id == i);

                var anySmart = _context.ObservableDevice.SmartDevices
                    .OfType<ISmartDeviceInput>()
                    .Any(el => el.LineIn == i);

                // The && terms bind before ||, so the input's own Id is added even when the line
                // counts as taken.
                if (!anyWireless && !anyWired && !anySmart || Input.Id == i)
                {
                    if (namedLines)
                        list.Add((NamedLine)(i + 1));
                    else
                        list.Add(i + 1);
                }
            }

            // The action is detached while the list is replaced so the swap cannot rewrite Id.
            // Removing before adding also keeps UpdateZoneNumber from being attached twice.
            _zoneNumber.ChangeStateAction -= UpdateZoneNumber;
            _zoneNumber.ComboBoxItems = list;
            _zoneNumber.ChangeStateAction += UpdateZoneNumber;
            // Selects this input's own number; it is null when Id lies outside the offered range.
            _zoneNumber.SelectedItem = _zoneNumber.ComboBoxItems.FirstOrDefault(o => Convert.ToInt32(o) == Input.Id + 1);
        }

        /// <summary>
        /// Copies the checkbox and slider into Input. The guard is raised inside, so the slider
        /// assignment below does not re-enter through the slider's action.
        /// </summary>
        private void SetInterlocking(bool setDefaultIfZero = false)
        {
            if (_noActions == 0)
            {
                _noActions++;
                var interlocking = _isInterlocking.Checked;
                Input.IsInterlocking = interlocking;
                // Example: an input loaded with interlocking off is checked by the user. The
                // slider jumps to the default count, and the flag is cleared, so later re-checks
                // keep whatever count is set.
                if (interlocking && setDefaultIfZero && _interlockingDisruptionsInitialZero)
                {
                    _interlockingDisruptionsInitialZero = false;
                    _interlockingDisruptionsSlider.Value = TalrolorInputInterlockingDisruptions.Default;
                }
                // The slider range ends at 255, so the byte cast holds every value it can produce.
                Input.InterlockingDisruptions = (byte)_interlockingDisruptionsSlider.Value;
                _noActions--;
            }
        }

        /// <summary>
        /// After the base class updates the partitions, the new partition bits are written into the
        /// current context's options parameter for this input.
        /// </summary>
        protected override void PartitionsChanged(PartitionsChangedMessage message)
        {
            base.PartitionsChanged(message);

            UpdatePartitionContext(_context.CurrentContext, Input.Id);
        }

        public void UpdateContext(IDevice device, bool validates = true)
        {
            var inputId = Input.Id;

            // Sections are rebuilt from scratch on each call, so values from an earlier call do
            // not linger.
            Input.SnapLSections.Clear();
            Input.AddOrUpdateSection(new SectionValue(SectionType.Number, 1000 + inputId));
            // The line-in section carries the 1-based line number.
            Input.AddOrUpdateSection(new SectionValue(SectionType.LineIn, 1, inputId + 1));
            if (Input.IsInterlockingPermanent) // innerdoortamper
            {
                Input.AddOrUpdateSection(new SectionValue(SectionType.Locked));
            }

            var talrolorInputDelay = _memoryMapService.GetParam<TalrolorInputDelay>(device.Config, inputId);

            // The value is in seconds, the delay field's custom type. A hidden delay field is
            // stored as zero.
            double valueInSeconds = _delay.SelectedValueInCustomValueType.Value;
            if (!_delay.IsVisible)
            {
                valueInSeconds = 0;
            }
            talrolorInputDelay.Value = (uint) Converters.SecondsToTenMiliseconds(valueInSeconds);
            _memoryMapService.SetParam(device.Config, talrolorInputDelay);
            Input.AddOrUpdateSection(new SectionValue(SectionType.InputData_Delay, talrolorInputDelay.Value));
            
            // Options are written before UpdatePartitionContext, which reads the same parameter
            // again, adds partition bits, writes it and re-adds the InputData_Options section.
            var talrolorInputOptions = _memoryMapService.GetParam<TalrolorInputOptions>(device.Config, inputId);
            talrolorInputOptions.IsInterlockingAfterTimeForExit = _isInterlockingAfterTimeForExit.Checked;
            talrolorInputOptions.IsAlarmAfterTimeForExit = _isAlarmAfterTimeForExit.Checked;
            talrolorInputOptions.IsIgnoreDuringArming = _isIgnoreDuringArming.Checked;
            talrolorInputOptions.IsChime = _isChime.Checked;
            talrolorInputOptions.IsDisabled = false;
            _memoryMapService.SetParam(device.Config, talrolorInputOptions);
            Input.AddOrUpdateSection(new SectionValue(SectionType.InputData_Options, talrolorInputOptions.Value));

            UpdatePartitionContext(device, inputId);

            // Ids at or above the device's wired input count get no sensitivity parameter or
            // section.
            if (inputId < device.Counts.WiredInputs)
            {
                var talrolorInputSensitivity = _memoryMapService.GetParam<TalrolorInputSensitivity>(device.Config, inputId);
                double valueInMiliseconds = _sensitivity.SelectedValueInCustomValueType.Value;
                talrolorInputSensitivity.Value = (uint) Converters.MilisecondsToTenMiliseconds(valueInMiliseconds);
                _memoryMapService.SetParam(device.Config, talrolorInputSensitivity);
                Input.AddOrUpdateSection(new SectionValue(SectionType.InputData_Sensitivity, talrolorInputSensitivity.Value));
            }
            var talrolorInputMode = _memoryMapService.GetParam<TalrolorInputMode>(device.Config, inputId);
            talrolorInputMode.Mode = (InputMode)_mode.SelectedItemObservable;
            // The permanent flag follows whether Locked is selected. The response type written
            // below comes from Input.ResponseType, which keeps the type chosen before Locked.
            talrolorInputMode.IsInterlockingPermanent = (InputResponseType)_responseType.SelectedItemObservable == InputResponseType.Locked;
            _memoryMapService.SetParam(device.Config, talrolorInputMode);
            Input.AddOrUpdateSection(new SectionValue(SectionType.InputData_Mode, talrolorInputMode.Value));

            var talrolorInputResponseType = _memoryMapService.GetParam<TalrolorInputResponseType>(device.Config, inputId);
            talrolorInputResponseType.Value = (byte) Input.ResponseType;
            _memoryMapService.SetParam(device.Config, talrolorInputResponseType);
            Input.AddOrUpdateSection(new SectionValue(SectionType.InputData_ResponseType, talrolorInputResponseType.Value));

            var talrolorInputInputInterlockingDisruptions = _memoryMapService.GetParam<TalrolorInputInterlockingDisruptions>(device.Config, inputId);
            talrolorInputInputInterlockingDisruptions.Value = (byte) _interlockingDisruptionsSlider.Value;
            _memoryMapService.SetParam(device.Config, talrolorInputInputInterlockingDisruptions);
            Input.AddOrUpdateSection(new SectionValue(SectionType.InputData_InterlockingDisruptions, talrolorInputInputInterlockingDisruptions.Value));

            var talrolorInputName = _memoryMapService.GetParam<TalrolorInputName>(device.Config, inputId);
            talrolorInputName.Value = _name.Value;
            _memoryMapService.SetParam(device.Config, talrolorInputName);

            Input.AddOrUpdateSection(new SectionValue(SectionType.Name, talrolorInputName.Value));

                // The device-side input receives the sections built above. Each call appends
                // another entry to device.WiredInputs.
                var input = InputFactory.GetTalrolorWiredInput(Input);
                input.SnapLSections = Input.SnapLSections;
                device.WiredInputs.Add(input);
        }

        /// <summary>
        /// Sets one option bit per partition index below the device's partition count. A missing or
        /// false dictionary entry clears the bit. The same map is then also stored as a Partitions
        /// mask section.
        /// </summary>
        private void UpdatePartitionContext(IDevice device, short id)
        {
            var talrolorInputOptions = _memoryMapService.GetParam<TalrolorInputOptions>(device.Config, id);
            for (short i = 0; i < device.Counts.Partitions; i++)
            {
                var val = Input.Partitions.ContainsKey(i) && Input.Partitions[i];
                talrolorInputOptions.SetPartition(i, val);
            }
            _memoryMapService.SetParam(device.Config, talrolorInputOptions);

            Input.AddOrUpdateSection(new SectionValue(SectionType.InputData_Options, talrolorInputOptions.Value));

            Input.AddOrUpdateSection(new SectionValue(SectionType.Partitions, Functions.GetPartitionsMask(Input.Partitions)));
        }
    }
}
