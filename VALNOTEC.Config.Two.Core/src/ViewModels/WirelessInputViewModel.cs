/*
 * Edits one wireless input of a device: the constructor builds list items for its options,
 * Initialize loads them from a WirelessInputObservable, and each item's change action writes the
 * edited value back into that observable. The response type choice decides which other options are
 * visible, and its Locked choice stands for a permanently interlocked input. UpdateZoneNumberList
 * offers only the zone lines not taken by other inputs, outputs or smart devices, and
 * UpdateZoneNumber moves the input to the chosen line. UpdateContext then writes the edited state
 * into the device memory map through IMemoryMapService, rebuilds the input's section list, and
 * adds a wireless input built from it to the target device.
 */
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.SmartDevices;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Factories;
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
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class WirelessInputViewModel : DeviceWithPartitionsViewModel, IOrderedViewModel<uint>, IInitializableViewModel<WirelessInputObservable>, ISearchViewModel, IContextUpdater, IGroupedModel
    {
        /// <summary>
        /// Second value of the LineIn section that UpdateContext writes for the input's own line;
        /// WiredInputTypeValue is used instead for the extra LineIn entry added when an external
        /// wired detector is checked.
        /// </summary>
        private const int WirelessInputTypeValue = 1;
        private const int WiredInputTypeValue = 2;
        /// <summary>
        /// Mode written to the memory map by UpdateContext when the mode combo box has no
        /// selection.
        /// </summary>
        private const InputMode FallbackInputMode = (InputMode)64;

        private GroupListItemModel _generalOptionsGroup;
        private GroupListItemModel _interlockinGroup;

        private WirelessInputObservable _input;

        private readonly TextListItemModel _name;

        private readonly ComboBoxListItemModel _zoneNumber;
        private readonly ComboBoxListItemModel _mode;
        private readonly ComboBoxListItemModel _responseType;
        private readonly CheckableListItemModel _isLocked;
        private readonly CheckableListItemModel _isInterlocking;
        private readonly SliderListItemModel _interlockingDisruptionsSlider;
        private readonly CheckableListItemModel _isInterlockingAfterTimeForExit;

        private readonly ComboBoxTimeItemModel _delay;
        private readonly CheckableListItemModel _isAlarmUsingLED;
        private readonly CheckableListItemModel _externalWiredDetector;
        private readonly CheckableListItemModel _veryFrequentAlarms;
        private readonly CheckableListItemModel _isAlarmAfterTimeForExit;
        private readonly CheckableListItemModel _isIgnoreDuringArming;

        private readonly CheckableListItemModel _isChime;

        private readonly LabelListItemModel _type;

        private readonly IMemoryMapService _memoryMapService;

        /// <summary>
        /// Re-entry counter for SetInterlocking, which does nothing while it is above zero.
        /// Initialize raises it while it sets the slider and checkbox, so any change actions those
        /// setters fire cannot write half-loaded values back to Input.
        /// </summary>
        private int _noActions;
        /// <summary>
        /// True when the loaded input had interlocking off or a disruption count of 0. The first
        /// time the user then turns interlocking on, SetInterlocking puts the default count into
        /// the slider, and the flag is cleared so this happens only once.
        /// </summary>
        private bool _interlockingDisruptionsInitialZero;

        public override IDictionary<short, bool> Partitions => Input.Partitions;

        /// <summary>
        /// Partition details are stored on the observable input rather than here, so they follow
        /// the input when the view model is rebuilt for the same observable.
        /// </summary>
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

        public WirelessInputObservable Input
        {
            get => _input;
            set => SetProperty(ref _input, value);
        }

        public override string Title => Input.DisplayNameWithNumber;

        /// <summary>
        /// Lists of these view models sort on the wireless device number, which UpdateZoneNumber
        /// keeps equal to Input.Id before it raises Reorder.
        /// </summary>
        public uint OrderKey => Input.WirelessDevice.Number;

        public ModelGroup Group { get; set; }

        /// <summary>
        /// Raised by UpdateZoneNumber after the input moves to another line, so that owners can
        /// re-sort by OrderKey.
        /// </summary>
        public event Action Reorder;

        /// <summary>
        /// After the base handling, partition bits are written at once into the current context's
        /// memory map for this input's id, instead of waiting for UpdateContext.
        /// </summary>
        protected override void PartitionsChanged(PartitionsChangedMessage obj)
        {
            base.PartitionsChanged(obj);
            UpdatePartitionContext(_context.CurrentContext, Input.Id);
        }

        /// <summary>
        /// Other devices may have taken or released lines while this view was hidden, so the zone
        /// list is rebuilt each time the view appears.
        /// </summary>
        public override void ViewAppearing()
        {
            RefreshPartitions();
            UpdateZoneNumberList();
        }

        /// <summary>
        /// Builds the edit fields once; Initialize fills them from the wireless input being edited
        /// and adds the detector-dependent options.
        /// </summary>
        public WirelessInputViewModel(IDataContext context, IMemoryMapService memoryMapService) : base(context)
        {
            _memoryMapService = memoryMapService;

            _generalOptionsGroup = new GroupListItemModel { Text = Resource.Details };
            _interlockinGroup = new GroupListItemModel { Text = Resource.Interlocking };

            _type = new LabelListItemModel { Header = Resource.Type };
            _name = new TextListItemModel(15) { Text = Resource.Name };
            _zoneNumber = new ComboBoxListItemModel { Text = Resource.ZoneNumber };
            _mode = new ComboBoxListItemModel { Text = Resource.Mode, ComboBoxItems = new List<object> { InputMode.NO, InputMode.NC } };
            // Items are ordered by the enum's numeric values, not by declaration order, so the
            // list order follows the stored codes.
            _responseType = new ComboBoxListItemModel
            {
                Text = Resource.ResponseType,
                ComboBoxItems = Enum.GetValues(typeof(InputResponseType)).Cast<int>().OrderBy(e => e).Cast<InputResponseType>().Cast<object>().ToList()
            };
            // Hidden until the Locked response type is chosen; it then stands in for the hidden
            // response type combo box.
            _isLocked = new CheckableListItemModel { Text = Resource.Locked, IsVisible = false };
            _isInterlocking = new CheckableListItemModel { Text = Resource.Interlocking };
            // The range matches the byte that SetInterlocking and UpdateContext cast the slider
            // value to, so the cast never overflows.
            _interlockingDisruptionsSlider = new SliderListItemModel { Text = Resource.AfterNumberOfViolations, Min = 0, Max = byte.MaxValue };
            _isInterlockingAfterTimeForExit = new CheckableListItemModel { Text = Resource.AfterTimeForExit };
            // Preset delays come from the factory; the custom selector accepts 0 to 65535 seconds,
            // and Input.Delay is kept in seconds.
            _delay = new ComboBoxTimeItemModel
            {
                Text = Resource.Delay,
                ComboBoxItems = TimeElementFactory.DeviceDelayTimeElements.Cast<object>().ToList(),
                CustomValueSelector = new NumericListItemModel { Min = 0, Max = 65535, Text = Resource.Delay, Sufix = Resource.UnitSecondSufix },
                CustomValueType = TimeValue.TimeType.SEC
            };
            _isAlarmUsingLED = new CheckableListItemModel { Text = Resource.UseLEDWhenSignalingViolation };
            _externalWiredDetector = new CheckableListItemModel { Text = Resource.ExternalWiredDetectorConnected };
            _veryFrequentAlarms = new CheckableListItemModel { Text = Resource.VeryFrequentViolationsSignalling };
            _isAlarmAfterTimeForExit = new CheckableListItemModel { Text = Resource.AlarmAfterTimeForExit };
            _isIgnoreDuringArming = new CheckableListItemModel { Text = Resource.IgnoreDuringArming };
            _isChime = new CheckableListItemModel { Text = Resource.Chime };

            // Places this view model in the devices-with-zones group for grouped lists.
            Group = new ModelGroup { GroupId = (long)GroupType.DevicesWithZones, GroupTitle = Functions.EnumDescriptionToString(GroupType.DevicesWithZones) };

            // Groups must exist before AddActions and Initialize run, because both fill or read
            // their items.
            InitializeGroups();
            AddActions();
        }

        /// <summary>
        /// Each group is searched under the input's display name, and the serial number gets its
        /// own entry under Details so that it can be found by search as well.
        /// </summary>
        public void Search(BaseViewModel sender, SearchMessage message, SearchedElementsGroup searchedElementGroup)
        {
            SearchAssistant.AddGroup(sender, _generalOptionsGroup, searchedElementGroup, message.SearchText, Input.DisplayName, this);
            SearchAssistant.AddGroup(sender, _interlockinGroup, searchedElementGroup, message.SearchText, Input.DisplayName, this);
            SearchAssistant.AddGroup(sender, _partitionsGroup, searchedElementGroup, message.SearchText, Input.DisplayName, this);

            SearchAssistant.AddSearchElement(sender, Resource.Details, $"{Resource.SerialNumber}: {Input.WirelessDevice.SerialNumberReadable}", searchedElementGroup, message.SearchText, Input.DisplayName, this);
        }

        public void Initialize(WirelessInputObservable input)
        {
            // A null input leaves every field as the constructor built it.
            if (input == null)
            {
                return;
            }

            Input = input;
            _type.Text = input.WirelessDevice.ToString();
            _name.Value = input.Name;
            _name.Hint = input.WirelessDevice.ToString();

            // Null selection if the stored mode is neither NO nor NC.
            _mode.SelectedItem = _mode.ComboBoxItems.SingleOrDefault(e => (InputMode)e == input.Mode);
            Input.ResponseType = input.ResponseType;
            // A permanently interlocked input shows Locked in place of its stored response type,
            // which stays in Input.ResponseType and is restored when Locked is cleared.
            _responseType.SelectedItem = input.IsInterlockingPermanent ? InputResponseType.Locked : _responseType.ComboBoxItems.SingleOrDefault(e => (InputResponseType)e == input.ResponseType);
            _isInterlockingAfterTimeForExit.Checked = input.IsInterlockingAfterTimeForExit;

            // A stored delay of 0 is shown as the device default, converted from ten-millisecond
            // units to seconds, so the combo box never starts at zero.
            var delayInt = input.Delay == 0 ? TalrolorInputDelay.Default.TenMilisecondsToSeconds() : input.Delay;
            _delay.LoadValueFrom(TimeValue.TimeType.SEC, delayInt, false);

            _isAlarmAfterTimeForExit.Checked = input.IsAlarmAfterTimeForExit;
            _isIgnoreDuringArming.Checked = input.IsIgnoreDuringArming;

            // Chime and LED options are appended to the general group only when the current
            // context supports them; otherwise they stay out of the list, and UpdateContext writes
            // the chime flag as unchecked.
            if (_context.CurrentContext.Properties.Support.Chime)
            {
                GeneralOptionsGroup.Items.Add(_isChime);
                _isChime.Checked = input.IsChime;
            }

            if (_context.CurrentContext.Properties.Support.AlarmUsingLED)
            {
                GeneralOptionsGroup.Items.Add(_isAlarmUsingLED);
                _isAlarmUsingLED.Checked = input.SignalAlarmWithLED;
            }

            // The external wired option is always in the list but only visible for detectors with
            // an external wired line.
            GeneralOptionsGroup.Items.Add(_externalWiredDetector);
            _externalWiredDetector.IsVisible = Input.WirelessDevice is IDetectorWithExternalWired;
            // A value of -1 means no external wired detector; any line number, 0 or above, means
            // one is attached.
            _externalWiredDetector.Checked = input.ExternalWiredDetector >= 0;


            _veryFrequentAlarms.Checked = input.VeryFrequentAlarms;
            _interlockingDisruptionsInitialZero = !input.IsInterlocking || input.InterlockingDisruptions == 0;

            // Values are set under the guard and pushed to Input once by the SetInterlocking call
            // below, without the default-on-first-enable step.
            _noActions++;
            _interlockingDisruptionsSlider.Value = input.InterlockingDisruptions;
            _isInterlocking.Checked = input.IsInterlocking;
            Input.IsLocked = input.IsInterlockingPermanent;
            _noActions--;
            SetInterlocking();
            RefreshPartitions();
        }


        /// <summary>
        /// The interlocking slider is a child of the interlocking checkbox rather than a direct
        /// group item.
        /// </summary>
        private void InitializeGroups()
        {
            GeneralOptionsGroup.Items = new List<ListItemModel>
            {
                _type,
                _name,
                _zoneNumber,
                _isLocked,
                _responseType,
                _delay,
                _isAlarmAfterTimeForExit,
                _isIgnoreDuringArming,
                _veryFrequentAlarms
            };

            _isInterlocking.Items = new List<ListItemModel>
            {
                _interlockingDisruptionsSlider
            };

            InterlockinGroup.Items = new List<ListItemModel>
            {
                _isInterlocking,
                _isInterlockingAfterTimeForExit
            };

            // Partition items are built here as well, so that they exist before Initialize calls
            // RefreshPartitions.
            InitializePartitions();
        }

        private void AddActions()
        {
            _name.ChangeStateAction = () =>
            {
                Input.Name = _name.Value;
            };
            _mode.ChangeStateAction = () =>
            {
                // The change action can run with an empty selection or with an item that is not an
                // InputMode; Input keeps its mode then.
                if (!(_mode.SelectedItemObservable is InputMode))
                {
                    return;
                }
                var mode = (InputMode)_mode.SelectedItem;
                Input.Mode = mode;
            };

            _responseType.ChangeStateAction = () =>
            {
                if (!(_responseType.SelectedItemObservable is InputResponseType))
                {
                    return;
                }
                var responseType = (InputResponseType)_responseType.SelectedItem;

                // Only the immediate response types and the fast auxiliary type use a delay; for
                // example, Delayed hides the delay field.
                switch (responseType)
                {
                    case InputResponseType.Instant:
                    case InputResponseType.Entry:
                    case InputResponseType.Exit:
                    case InputResponseType.AuxFastResponse:
                        _delay.IsVisible = true;
                        break;
                    default:
                        _delay.IsVisible = false;
                        break;
                }

                // Example: Delayed hides ignore-during-arming but keeps alarm-after-exit visible;
                // Auxiliary hides both.
                _isIgnoreDuringArming.IsVisible = responseType != InputResponseType.Auxiliary &&
                                                  responseType != InputResponseType.AuxFastResponse &&
                                                  responseType != InputResponseType.AccessSecurityArming &&
                                                  responseType != InputResponseType.Delayed;

                _isAlarmAfterTimeForExit.IsVisible = responseType != InputResponseType.Auxiliary && responseType != InputResponseType.AuxFastResponse;

                // Locked hides the response type combo box and every option that depends on it and
                // shows the Locked checkbox instead. Input.ResponseType is not changed, so the
                // previous response type is kept for UpdateContext and for a later unlock.
                if (responseType == InputResponseType.Locked)
                {
                    Input.IsInterlockingPermanent = true;
                    _isLocked.IsVisible = true;
                    _isLocked.Checked = true;
                    _responseType.IsVisible = false;
                    _delay.IsVisible = false;
                    _isIgnoreDuringArming.IsVisible = false;
                    _isAlarmAfterTimeForExit.IsVisible = false;
                    _isAlarmUsingLED.IsVisible = false;
                    _veryFrequentAlarms.IsVisible = false;
                    _externalWiredDetector.IsVisible = false;
                }
                else
                {
                    Input.ResponseType = responseType;
                    Input.IsInterlockingPermanent = false;
                    _responseType.IsVisible = true;
                    _isLocked.IsVisible = false;
                    // Old-type detectors never show the LED and frequent-alarm options.
                    _isAlarmUsingLED.IsVisible = Input.IsOldTypeDetector == false;
                    _veryFrequentAlarms.IsVisible = Input.IsOldTypeDetector == false;
                    _externalWiredDetector.IsVisible = Input.WirelessDevice is IDetectorWithExternalWired;
                }

                // Both lock flags on Input are kept equal after every response type change.
                Input.IsLocked = Input.IsInterlockingPermanent;
            };

            // Only a checkbox change passes true, so only turning interlocking on can load the
            // default disruption count.
            _isInterlocking.ChangeStateAction = () =>
            {
                SetInterlocking(true);
            };

            _interlockingDisruptionsSlider.ChangeStateAction = () =>
            {
                SetInterlocking();
            };

            _isInterlockingAfterTimeForExit.ChangeStateAction = () =>
            {
                Input.IsInterlockingAfterTimeForExit = _isInterlockingAfterTimeForExit.Checked;
            };

            _isLocked.ChangeStateAction = () =>
            {
                // Clearing Locked puts the stored response type back into the combo box, which
                // brings back the normal, non-locked option layout.
                if (!_isLocked.Checked)
                {
                    _responseType.SelectedItem = Input.ResponseType;
                }
            };

            _delay.ChangeStateAction = () =>
            {
                // The delay is taken in seconds, the combo box's custom value type, and
                // RaisePropertyChanged tells bindings on Input that it changed.
                Input.Delay = (uint)(_delay.SelectedValueObservableInCustomValueType.Value);
                RaisePropertyChanged(() => Input);
            };

            _isAlarmAfterTimeForExit.ChangeStateAction = () =>
            {
                Input.IsAlarmAfterTimeForExit = _isAlarmAfterTimeForExit.Checked;
            };

            _isIgnoreDuringArming.ChangeStateAction = () =>
            {
                Input.IsIgnoreDuringArming = _isIgnoreDuringArming.Checked;
            };

            _isChime.ChangeStateAction = () =>
            {
                Input.IsChime = _isChime.Checked;
            };

            _isAlarmUsingLED.ChangeStateAction = () =>
            {
                Input.SignalAlarmWithLED = _isAlarmUsingLED.Checked;
                // The flag is stored on both the observable input and, when it supports LED
                // signalling, the wireless device itself.
                if (Input.WirelessDevice is IDetectorWithLED detector)
                {
                    detector.SignalAlarmWithLED = _isAlarmUsingLED.Checked;
                }
            };

            _veryFrequentAlarms.ChangeStateAction = () =>
            {
                Input.VeryFrequentAlarms = _veryFrequentAlarms.Checked;
                if (Input.WirelessDevice is IDetectorWithFrequentAlarms detector)
                {
                    detector.VeryFrequentAlarms = _veryFrequentAlarms.Checked;
                }
            };

            _externalWiredDetector.ChangeStateAction = () =>
            {
                // When checked, the external wired detector takes the input's own line id;
                // UpdateZoneNumber moves it along when the zone changes.
                Input.ExternalWiredDetector = _externalWiredDetector.Checked ? Input.Id : -1;
                if (Input.WirelessDevice is IDetectorWithExternalWired detector)
                {
                    detector.ExternalWiredDetector = Input.ExternalWiredDetector;
                }
            };

        }

        private void UpdateZoneNumber()
        {
            // Nothing to apply while the list is empty or nothing is selected.
            if (_zoneNumber.ComboBoxItems.Count == 0 || _zoneNumber.SelectedItemObservable == null)
            {
                return;
            }

            // Zone numbers are shown starting at 1 while ids start at 0; choosing 5 gives id 4.
            var id = (short)(Convert.ToInt32(_zoneNumber.SelectedItemObservable) - 1);

            // Choosing the current line again changes nothing and does not raise Reorder.
            if (Input.Id != id)
            {
                Input.Id = id;
                Input.WirelessDevice.Number = (uint)id;
                _name.Hint = Input.WirelessDevice.ToString();
                Reorder?.Invoke();

                // A checked external wired detector follows the input to its new line, as the
                // change action above does.
                if (_externalWiredDetector.CheckedObservable)
                {
                    Input.ExternalWiredDetector = Input.Id;
                    if (Input.WirelessDevice is IDetectorWithExternalWired detector)
                    {
                        detector.ExternalWiredDetector = Input.ExternalWiredDetector;
                    }
                }
            }
        }

        private void UpdateZoneNumberList()
        {
            int zoneCount = _context.ObservableDevice.Counts.Zones;
            var dataItems = new List<object>(zoneCount);
            for (var i = 0; i < zoneCount; i++)
            {
                // The || binds after the && chain, so this input's own line is always offered even
                // though it appears among WirelessInputs.
                if (!_context.ObservableDevice.WirelessInputs.Any(el => el.Id == i) &&
                    !_context.ObservableDevice.WirelessOutputs.Any(el => el.WirelessDevice.Number == i) &&
                    !_context.ObservableDevice.WiredInputs.Any(el => el.Id == i) &&
                    !_context.ObservableDevice.SmartDevices.OfType<ISmartDeviceInput>().Any(el => el.LineIn == i) ||
                    Input.Id == i)
                {
                    // Named lines are cast from the same 1-based number, so Convert.ToInt32 reads
                    // both kinds of item alike.
                    if (_context.CurrentContext.Properties.Support.NamedLines)
                    {
                        dataItems.Add((NamedLine)(i + 1));
                    }
                    else
                    {
                        dataItems.Add(i + 1);
                    }
                }
            }

            // The handler is detached while the list is replaced, so that the new list cannot move
            // the input to another line; it is attached again before the current line is selected,
            // and that selection matches Input.Id, so UpdateZoneNumber changes nothing.
            _zoneNumber.ChangeStateAction -= UpdateZoneNumber;
            _zoneNumber.ComboBoxItems = dataItems;
            _zoneNumber.ChangeStateAction += UpdateZoneNumber;
            _zoneNumber.SelectedItem = _zoneNumber.ComboBoxItems.FirstOrDefault(o => Convert.ToInt32(o) == Input.Id + 1);
        }

        /// <summary>
        /// Copies the checkbox and slider into Input. The counter stops re-entry when writing the
        /// default into the slider fires the slider's own change action, which calls back here.
        /// </summary>
        private void SetInterlocking(bool setDefaultIfZero = false)
        {
            if (_noActions == 0)
            {
                _noActions++;

                var val = _isInterlocking.Checked;
                Input.IsInterlocking = val;

                if (val && setDefaultIfZero && _interlockingDisruptionsInitialZero)
                {
                    _interlockingDisruptionsInitialZero = false;
                    _interlockingDisruptionsSlider.Value = TalrolorInputInterlockingDisruptions.Default;
                }

                // The slider range of 0 to 255 keeps this cast lossless.
                Input.InterlockingDisruptions = (byte)_interlockingDisruptionsSlider.Value;
                _noActions--;
            }
        }

        /// <summary>
        /// The close callback travels with the message, so the view is closed only when whoever
        /// handles the message invokes it.
        /// </summary>
        public void Remove()
        {
            _messenger.Publish(new RemoveDeviceMessage(this, this, async () =>
            {
                await CloseCommand();
            }));
        }

        /// <summary>
        /// Writes this input into the given device's memory map and section list; devices that are
        /// not ITalrolorDevice are ignored. The memory map parameters are all indexed by the
        /// input's 0-based line id.
        /// </summary>
        public void UpdateContext(IDevice device, bool validates = true)
        {
            if (!(device is ITalrolorDevice talrolorDevice))
            {
                return;
            }

            short id = (short)(Input.Id);

            // The section list is rebuilt from scratch on each call, so values from an earlier
            // call cannot linger.
            Input.SnapLSections.Clear();
            Input.AddOrUpdateSection(new SectionValue(SectionType.SerialNumber, Input.WirelessDevice.SerialNumber.WirelessDeviceSerialNumberToString(true)));
            // The line is written 1-based; id 0 is written as 1.
            Input.AddOrUpdateSection(new SectionValue(SectionType.LineIn, WirelessInputTypeValue, Input.Id + 1));
            if (_externalWiredDetector.CheckedObservable)
            {
                // The external wired line is added as a separate LineIn entry next to the input's
                // own one.
                Input.SnapLSections.Add(new SectionValue(SectionType.LineIn, WiredInputTypeValue, Input.ExternalWiredDetector + 1));
            }

            Input.AddOrUpdateSection(new SectionValue(SectionType.VeryFrequentAlarms, Input.VeryFrequentAlarms ? 1 : 0));
            Input.AddOrUpdateSection(new SectionValue(SectionType.SignalLED, Input.SignalAlarmWithLED ? 1 : 0));

            if (Input.IsInterlockingPermanent)
            {
                Input.AddOrUpdateSection(new SectionValue(SectionType.Locked));
            }

            // A sync value of 0 is not written as a section.
            if (Input.WirelessDevice.KeeloqCounter.Sync != 0)
            {
                Input.AddOrUpdateSection(new SectionValue(SectionType.SyncNumber, Input.WirelessDevice.KeeloqCounter.Sync));
            }

            #region delay
            var delayParam = _memoryMapService.GetParam<TalrolorInputDelay>(device.Config, id);
            var delay = _delay.SelectedValueInCustomValueType.Value;
            // A hidden delay field, as for Delayed, Auxiliary or Locked, stores 0 whatever value
            // the combo box still holds.
            if (!_delay.IsVisible)
            {
                delay = 0;
            }
            // Seconds are converted to the device's ten-millisecond units before they are stored.
            delayParam.Value = (uint)(delay).SecondsToTenMiliseconds();
            _memoryMapService.SetParam(device.Config, delayParam);
            Input.AddOrUpdateSection(new SectionValue(SectionType.InputData_Delay, delayParam.Value));
            #endregion


            TalrolorInputSensitivity param;
            TalrolorInputOptions options;
            TalrolorInputMode modes;
            TalrolorInputResponseType responseType;
            TalrolorInputInterlockingDisruptions disruptions;
            TalrolorInputName name;

            /* Sensitivity of wired inputs when used as wireless
               (e.g. for photobarrieres) */
            if (id < _context.ObservableDevice.Counts.WiredInputs)
            {
                // Lines below the wired input count can also be wired inputs, so their sensitivity
                // parameter is reset to 0 when the line holds a wireless input.
                param = _memoryMapService.GetParam<TalrolorInputSensitivity>(device.Config, id);
                param.Value = 0;
                _memoryMapService.SetParam(device.Config, param);
            }

            #region options
            options = _memoryMapService.GetParam<TalrolorInputOptions>(device.Config, id);
            options.IsInterlockingAfterTimeForExit = _isInterlockingAfterTimeForExit.Checked;
            options.IsAlarmAfterTimeForExit = _isAlarmAfterTimeForExit.Checked;
            options.IsIgnoreDuringArming = _isIgnoreDuringArming.Checked;
            options.IsChime = _isChime.Checked;
            // Writing the input here always enables it.
            options.IsDisabled = false;
            _memoryMapService.SetParam(device.Config, options);
            Input.AddOrUpdateSection(new SectionValue(SectionType.InputData_Options, options.Value));
            #endregion

            // Runs after the option flags are stored, because it reads the options back, sets the
            // partition bits and writes them again; the options section is then re-added with
            // those bits.
            UpdatePartitionContext(device, id);


            #region modes
            modes = _memoryMapService.GetParam<TalrolorInputMode>(device.Config, id);
            modes.Mode = (InputMode?)_mode.SelectedItemObservable ?? FallbackInputMode;
            // Locked is read from the combo box, not from Input, so a pending Locked choice is
            // what gets stored.
            modes.IsInterlockingPermanent = (InputResponseType)_responseType.SelectedItemObservable == InputResponseType.Locked;

            _memoryMapService.SetParam(device.Config, modes);
            Input.AddOrUpdateSection(new SectionValue(SectionType.InputData_Mode, modes.Value));
            #endregion

            #region responseType
            responseType = _memoryMapService.GetParam<TalrolorInputResponseType>(device.Config, id);
            // Taken from Input, which still holds the last non-Locked response type when Locked is
            // chosen.
            responseType.Value = (byte)Input.ResponseType;
            _memoryMapService.SetParam(device.Config, responseType);
            Input.AddOrUpdateSection(new SectionValue(SectionType.InputData_ResponseType, responseType.Value));
            #endregion
            #region interlocking disruption
            disruptions = _memoryMapService.GetParam<TalrolorInputInterlockingDisruptions>(device.Config, id);
            disruptions.Value = (byte)_interlockingDisruptionsSlider.Value;
            _memoryMapService.SetParam(device.Config, disruptions);
            Input.AddOrUpdateSection(new SectionValue(SectionType.InputData_InterlockingDisruptions, disruptions.Value));
            #endregion

            #region Name
            name = _memoryMapService.GetParam<TalrolorInputName>(device.Config, id);
            name.Value = _name.Value;

            _memoryMapService.SetParam(device.Config, name);
            this.Input.AddOrUpdateSection(new SectionValue(SectionType.Name, name.Value));
            #endregion
            #region Wireless Input
            // The new wireless input shares this input's section list rather than taking a
            // separate one.
            var input = InputFactory.GetWirelessInput(Input);
            input.SnapLSections = Input.SnapLSections;
            talrolorDevice.WirelessInputs.Add(input);
            #endregion
        }

        /// <summary>
        /// Sets one partition bit in the input options for each partition index from 0 to
        /// Partitions-1; a partition missing from Input.Partitions counts as not assigned.
        /// </summary>
        private void UpdatePartitionContext(IDevice device, short id)
        {
            var options = _memoryMapService.GetParam<TalrolorInputOptions>(device.Config, id);
            for (short i = 0; i < device.Counts.Partitions; i++)
            {
                bool part = Input.Partitions.ContainsKey(i) && Input.Partitions[i];
                options.SetPartition(i, part);
            }
            _memoryMapService.SetParam(device.Config, options);
            this.Input.AddOrUpdateSection(new SectionValue((SectionType.InputData_Options), options.Value));

            #region RF Input Partitions

            // The partition mask is also stored as its own section, next to the options section
            // that carries the same bits.
            Input.AddOrUpdateSection(new SectionValue(SectionType.Partitions, Input.Partitions.GetPartitionsMask()));
            #endregion
        }

    }


}
