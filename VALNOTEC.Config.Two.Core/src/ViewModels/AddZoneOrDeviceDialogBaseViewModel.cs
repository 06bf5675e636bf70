/*
 * Drives a dialog that adds a wired input, a wired output or a wireless device to the panel
 * configuration. Choosing a kind sets one of three mutually exclusive flags. Each flag's handler
 * shows the matching list controls and fills their combo boxes from zone, output and partition
 * lists built once in the constructor. For wireless devices, each edit of the serial field runs a
 * chain: the text is parsed into a number, then the WirelessType getter looks up the device,
 * validates it, toggles control visibility, writes ZonesInfo and picks the specific line type.
 * AddCommand turns the selections into a NewZoneOrDevice subclass, publishes it and closes the
 * dialog with it as the result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.Outputs;
using Application.Core.Domain.SmartDevices;
using Application.Core.Domain.Users;
using Application.Core.Domain.WirelessDevices;
using Application.Core.Factories;
using Application.Core.Models;
using Application.Core.Models.NewZoneOrDevice;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Models.ZonesAndDevices;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using MvvmCross.ViewModels;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
	public abstract class AddZoneOrDeviceDialogBaseViewModel : BaseDialogViewModel<AddZoneOrDeviceDialogBaseViewModel.DeviceLineType, NewZoneOrDevice>, IAddZoneOrDeviceDialogViewModel
	{
		private GroupListItemModel _serialNumberGroup;
		private GroupListItemModel _deviceLineGroup;

		private readonly SerialTextListItemModel _serialNumberControl;
		private readonly LabelInlineListItemModel _serialType;
		private readonly TextListItemModel _deviceZoneName;

		private readonly ComboBoxListItemModel _inputZoneNumber;
		private readonly ComboBoxListItemModel _outputZoneNumber;
		private readonly ComboBoxListItemModel _user;
		private readonly ComboBoxListItemModel _partition;
		private string _serialNumberString;
		private bool _isCorrectDevice;
		private string _zonesInfo;
		private bool _isValid;
		private bool _qrScanSupported;
		private bool _isWirelessDevice;
		private bool _isWiredInput;
		private bool _isWiredOutput;
		private DeviceLineType _currentDeviceLineType;

		private readonly IDataContext _context;

		private readonly IInputService _inputService;
		private readonly IWiredOutputService _wiredOutputService;
		private readonly ISmartTagService _smartTagService;
		private readonly IWirelessDeviceService _wirelessDeviceService;
		private readonly IRemoteControllerService _remoteControllerService;

		/// <summary>
		/// First default partition not yet used by any keypad, as its 1-based display value, or 0
		/// when there is none; WirelessType preselects it for keypads.
		/// </summary>
		private int _defaultKeyboardPartition;
		/// <summary>
		/// These lists hold the 1-based display values shown in the combo boxes (ints or NamedLine
		/// values), not the 0-based ids the services use; AddCommand converts back by subtracting
		/// one.
		/// </summary>
		private List<object> _inputZones;
		private List<object> _inputZonesWired;
		private List<object> _users;
		private List<object> _keyboardPartitions;
		private List<object> _outputZones;
        private List<object> _outputZonesWired;

        /// <summary>
        /// Slot chosen by the service's GetFirstIndex when the type is detected, or 255 when its
        /// limit is reached; AddCommand passes it as the ZoneNumber of a remote or smart tag.
        /// </summary>
        private uint RemoteIndex;
        private uint SmartTagIndex;

		private IList<ListItemModel> _allAdvancedControls;

		public GroupListItemModel SerialNumberGroup
		{
			get => _serialNumberGroup;
			set
			{
				SetProperty(ref _serialNumberGroup, value);
			}
		}

		public GroupListItemModel DeviceLineGroup
		{
			get => _deviceLineGroup;
			set
			{
				SetProperty(ref _deviceLineGroup, value);
			}
		}

		/// <summary>
		/// Reading either property calls CanAddWirelessDevice, which also sets IsValid and may
		/// overwrite ZonesInfo, so binding to these has side effects.
		/// </summary>
		public bool IsCanScanQrWirelessDevice => CanAddWirelessDevice();
		public bool IsCanAddWirelessDevice => IsWirelessDevice && CanAddWirelessDevice();

		/// <summary>
		/// Each string shows the position the new device would take, so with 3 existing detectors
		/// and a maximum of 32 it reads " (4/32)".
		/// </summary>
		public string DetectorsInfo => $" ({_inputService.GetCurrentCountDetectors() + 1}/{_inputService.GetMaxCountDetectors()})";
		public string DetectorsPircamInfo => $" ({_inputService.GetCurrentCountDetectorsPircam() + 1}/{_inputService.GetMaxCountDetectorsPircam()})";
		public string SirensInfo => $" ({_inputService.GetCurrentCountSirens() + 1}/{_inputService.GetMaxCountSirens()})";

		public string KeypadsInfo => $" ({_inputService.GetCurrentCountKeypads() + 1}/{_inputService.GetMaxCountKeypads()})";
		public string SmartTagsInfo => $" ({_smartTagService.GetCurrentCountSmartTags() + 1}/{_smartTagService.GetMaxCountSmartTags()})";

		public string WiredInputsInfo => $"{Resource.WiredInputs} ({_inputService.GetCurrentCountWired() + 1}/{_inputService.GetMaxCountWired()})";
		public string WiredOutputsInfo => $"{Resource.WiredOutputs} ({_wiredOutputService.GetCurrentCountWired() + 1}/{_wiredOutputService.GetMaxCountWired()})";
		public string RemoteControllersInfo => $" ({_remoteControllerService.GetCurrentCountRemotes() + 1}/{_remoteControllerService.GetMaxCountRemotes()})";

		public string SerialNumberString
		{
			get => _serialNumberString;
			set
			{
				// The property is stored first so that later reads of SerialNumberString in
				// ValidateSerialNumber see the new text.
				SetProperty(ref _serialNumberString, value);

				// The parsed number drives every later lookup; the returned limit resizes the
				// input field to the length the detected serial format allows.
				_wirelessDeviceService.TryGetDevice(_serialNumberString, out var serialNumber, out var limit);
				WirelessSerialNumber = serialNumber;
				_serialNumberControl.UpdateMaxLength(limit);
			}
		}

		/// <summary>
		/// Expected digit count for the parsed serial; ValidateSerialNumber compares the typed text
		/// length against the same value.
		/// </summary>
		public int SerialNumberLength => Functions.SerialNumberLength(WirelessSerialNumber);
		public WirelessDeviceType? CurrentWirelessDeviceType { get; private set; }

		private uint WirelessSerialNumber { get; set; }

		/// <summary>
		/// This getter carries most of the wireless logic and has side effects. It sets IsValid,
		/// IsCorrectDevice, ZonesInfo, CurrentWirelessDeviceType, CurrentDeviceLineType, control
		/// visibility and selections. It runs each time the serial control changes, through the
		/// action set up in AddActions.
		/// </summary>
		public string WirelessType
		{
			get
			{
				// Validity starts true on every read; each failing check below only clears it, and
				// the final line ANDs in the validation result.
				IsValid = true;

				bool isCorrectDevice = true;
				WirelessDevice device = _wirelessDeviceService.GetDeviceInstance(WirelessSerialNumber, null, 0);
				ValidateDeviceTypeResult result = ValidateSerialNumber();
				// A device only counts as supported while the serial field is shown, so a lookup
				// made while a wired kind is active cannot mark the dialog correct.
				bool deviceIsSupported = device != null && _serialNumberControl.IsVisible;
				
                ZonesInfo = device == null ? Resource.DeviceUnknown : device.ToString();
				CurrentWirelessDeviceType = device?.Type;

				bool isVisibleOutputZoneNumber = CurrentWirelessDeviceType == WirelessDeviceType.Siren;
				// Input zone numbers are offered to every known type except remotes and smart
				// tags; sirens get one only when Support.WirelessSirenWithoutZones is false.
				bool isVisibleInputZoneNumber = CurrentWirelessDeviceType.HasValue &&
												CurrentWirelessDeviceType != WirelessDeviceType.RemoteController &&
												CurrentWirelessDeviceType != WirelessDeviceType.SmartTag &&
												(CurrentWirelessDeviceType != WirelessDeviceType.Siren || !Support.WirelessSirenWithoutZones);
				bool isVisibleUser = CurrentWirelessDeviceType == WirelessDeviceType.RemoteController || CurrentWirelessDeviceType == WirelessDeviceType.SmartTag;
				bool isVisibleDeviceZoneName = CurrentWirelessDeviceType.HasValue &&
											   CurrentWirelessDeviceType != WirelessDeviceType.RemoteController &&
											   CurrentWirelessDeviceType != WirelessDeviceType.SmartTag;
				bool isVisibleKeyboardPartitions = CurrentWirelessDeviceType == WirelessDeviceType.Keypad;

				_outputZoneNumber.IsVisible = isVisibleOutputZoneNumber;
				_inputZoneNumber.IsVisible = isVisibleInputZoneNumber;
				_user.IsVisible = isVisibleUser;
				_deviceZoneName.IsVisible = isVisibleDeviceZoneName;
				_partition.IsVisible = isVisibleKeyboardPartitions;

				// The default partition is applied only for keypads, only when the panel has
				// partitions, and only when CreateComboItems found a free default partition.
				if (_partition.IsVisible &&
					_context.ObservableDevice.Partitions.Count != 0 &&
					_defaultKeyboardPartition > 0)
				{
					_partition.SelectedItem = _defaultKeyboardPartition;
				}

				if (CurrentWirelessDeviceType.HasValue)
				{
					switch (CurrentWirelessDeviceType)
					{
						case WirelessDeviceType.Detector:
						case WirelessDeviceType.MotionDetectorPircam:
						case WirelessDeviceType.MotionDetector:
						case WirelessDeviceType.MagneticContact:
						case WirelessDeviceType.Keypad:
							{
								// Detector-like types share one branch, but only pircam detectors
								// and keypads have separate per-type limits checked here.
								bool isAvailableDetectorsPircam = _inputService.GetCurrentCountDetectorsPircam() < _inputService.GetMaxCountDetectorsPircam();
								bool isAvailableKeypads = _inputService.GetCurrentCountKeypads() < _inputService.GetMaxCountKeypads();

								// An empty free-zone list wins over the per-type limits, so that
								// message is shown even if the type limit is also reached.
								if (!_inputZones.Any())
								{
									IsValid = false;
									ZonesInfo += $"\r\n{ Resource.AllInputZonesOccupied }";
									isCorrectDevice = false;
								}
								else if (CurrentWirelessDeviceType == WirelessDeviceType.MotionDetectorPircam && !isAvailableDetectorsPircam ||
										 CurrentWirelessDeviceType == WirelessDeviceType.Keypad && !isAvailableKeypads)
								{
									IsValid = false;
									ZonesInfo += $"\r\n{Resource.DeviceLimitOfThisTypeHasBeenReached}";
									isCorrectDevice = false;
								}
								else if (CurrentWirelessDeviceType == WirelessDeviceType.Keypad)
								{
									ZonesInfo += KeypadsInfo;
								}
								else if (CurrentWirelessDeviceType == WirelessDeviceType.MotionDetectorPircam)
								{
									ZonesInfo += DetectorsPircamInfo;
								}
								else
								{
									ZonesInfo += DetectorsInfo;
								}

								CurrentDeviceLineType = DeviceLineType.WirelessInput;
								break;
							}
						case WirelessDeviceType.SmartTag:
                            try
                            {
                                // A MissingFieldException from GetFirstIndex is treated as the
                                // smart tag limit being reached; the remote branch below follows
                                // the same pattern.
                                SmartTagIndex = _smartTagService.GetFirstIndex();
                                ZonesInfo += SmartTagsInfo;
                            }
                            catch(MissingFieldException)
                            {
                                SmartTagIndex = 255;
						        IsValid = false;
                                ZonesInfo += $"\r\n{ Resource.DeviceLimitOfThisTypeHasBeenReached }";
                                isCorrectDevice = false;                                
                            }
                            CurrentDeviceLineType = DeviceLineType.WirelessSmart;
							break;
						case WirelessDeviceType.RemoteController:
                            try
                            {
                                RemoteIndex = _remoteControllerService.GetFirstIndex();
                                ZonesInfo += RemoteControllersInfo;
                            }
                            catch(MissingFieldException)
                            {
                                RemoteIndex = 255;
						        IsValid = false;
                                ZonesInfo += $"\r\n{ Resource.DeviceLimitOfThisTypeHasBeenReached }";
                                isCorrectDevice = false;                                
                            }
                            CurrentDeviceLineType = DeviceLineType.WirelessRemote;
							break;
						case WirelessDeviceType.Siren:
							// When the siren count is at its maximum, the message depends on the
							// panel: with zoned sirens it blames output zones if input zones
							// remain and input zones otherwise.
							if (_inputService.GetCurrentCountSirens() >= _inputService.GetMaxCountSirens())
							{
								IsValid = false;
								isCorrectDevice = false;

								if (_context.ObservableDevice.Support.WirelessSirenWithZones)
								{
									ZonesInfo += _inputZones.Any()
													 ? "\r\n" + Resource.AllOutputZonesOccupied
													 : "\r\n" + Resource.AllInputZonesOccupied;
								}
								else
								{
									ZonesInfo += $"\r\n{ Resource.AllOutputZonesOccupied }";
								}
							}
							else
							{
								ZonesInfo += SirensInfo;
							}

							CurrentDeviceLineType = DeviceLineType.WirelessOutput;
							break;
					} //switch

					// Preselects the next free wireless line, converting its 0-based id to the
					// 1-based combo value. If the service throws MissingFieldException, the zone
					// combo is emptied instead. For example, id 4 selects the entry equal to 5.
					try
					{
						var avaialableId = _inputService.GetAvailableWirelessLineId() + 1;

						_inputZoneNumber.SelectedItem = _inputZones.First(e => Convert.ToInt32(e) == avaialableId);
					}
					catch (MissingFieldException)
					{
						_inputZoneNumber.ComboBoxItems = new List<object>();
					}
				} //if

				// The device is correct only if it was found with the serial field visible, the
				// validator marks it supported and there is no error message; the getter of
				// IsCorrectDevice also requires IsValid.
				IsCorrectDevice = deviceIsSupported && result.DeviceIsSupported && string.IsNullOrEmpty(result.ErrorMessage);
				IsValid &= result.DeviceIsSupported && !result.DeviceAlreadyExists;

				// An unsupported device replaces all info text built above with the validator's
				// message, while an already-added but otherwise correct device only has the
				// message appended.
				if (!result.DeviceIsSupported)
				{
					ZonesInfo = result.ErrorMessage;
				}

				if (result.DeviceAlreadyExists && isCorrectDevice)
				{
					ZonesInfo += $"\r\n{ result.ErrorMessage }";
				}

				return device != null ? device.ToString() : Resource.DeviceUnknown;
			}
		}

		public bool IsCorrectDevice
		{
			// Both flags must hold, which is why the IsValid setter raises a change for this
			// property too.
			get => _isCorrectDevice && IsValid;
			set => SetProperty(ref _isCorrectDevice, value);
		}

		public string ZonesInfo
		{
			get => _zonesInfo;
			set => SetProperty(ref _zonesInfo, value);
		}

		public bool IsValid
		{
			get => _isValid;
			set
			{
				SetProperty(ref _isValid, value);
				RaisePropertyChanged(() => IsCorrectDevice);
			}
		}

		public bool QRScanSupported
		{
			get => _qrScanSupported;
			set => SetProperty(ref _qrScanSupported, value);
		}

		public bool IsWirelessDevice
		{
			get => _isWirelessDevice;
			set
			{
				// Setting one kind to true clears the other two and runs its handler. Setting a
				// flag to false runs no handler, so the three setters do not recurse into each
				// other.
				SetProperty(ref _isWirelessDevice, value);
		
				if (value)
				{
					IsWiredInput = false;
					IsWiredOutput = false;
					OnWirelessDeviceSelected();
				}

				RaisePropertyChanged(() => IsCanAddWirelessDevice);
			}
		}

		public bool IsWiredInput
		{
			get => _isWiredInput;
			set
			{
				SetProperty(ref _isWiredInput, value);

				if (value)
                {
					IsWirelessDevice = false;
					IsWiredOutput = false;
					OnWiredInputSelected();
				}
			}
		}

		public bool IsWiredOutput
		{
			get => _isWiredOutput;
			set
			{
				SetProperty(ref _isWiredOutput, value);

				if (value)
                {
					IsWirelessDevice = false;
					IsWiredInput = false;
					OnWiredOutputSelected();
				}
			}
		}

		public DeviceLineType CurrentDeviceLineType
		{
			get => _currentDeviceLineType;
			set => SetProperty(ref _currentDeviceLineType, value);
		}

		public DeviceSupportedProperties Support { get; set; }

		/// <summary>
		/// Supplied from outside to decide whether a detected device may be added.
		/// ValidateSerialNumber passes it the device and whether the typed length matches; when it
		/// is unset on a wrong-length serial, the error becomes WrongDeviceType.
		/// </summary>
		public Func<WirelessDevice, bool, ValidateDeviceTypeResult> IsCorrectWirelessDeviceType { get; set; }

		public AddZoneOrDeviceDialogBaseViewModel(IInputService inputService,
												  IWiredOutputService wiredOutputService,
												  ISmartTagService smartTagService,
												  IWirelessDeviceService wirelessDeviceService,
												  IDataContext context,
												  IRemoteControllerService remoteControllerService)
		{
			// Controls are created before the groups, actions and combo lists, because
			// InitializeGroups and AddActions reference them by field.
			_serialNumberGroup = new GroupListItemModel()
			{
				Text = Resource.RequiredParameters
			};	
			_deviceLineGroup = new GroupListItemModel()
            {
				Text = Resource.AdditionalParameters
			};

			_serialNumberControl = new SerialTextListItemModel(9)
			{
				Text = Resource.SerialNumber,
				ValueRegexAction = (v) => false,
				IsVisible = false,
				Hint = Resource.EnterSerialNumber,
			};

			_serialType = new LabelInlineListItemModel()
			{
				Header = Resource.Type,
				IsVisible = false,
			};
				
			_deviceZoneName = new TextListItemModel(31)
            {
				Text = Resource.Name,
				Hint = Resource.EnterName
			};

			_inputZoneNumber = new ComboBoxListItemModel
			{
				Text = Resource.ZoneNumber,
				IsVisible = false
			};

			_outputZoneNumber = new ComboBoxListItemModel
			{
				Text = Resource.OutputNumber,
				IsVisible = false
			};

			_user = new ComboBoxListItemModel
			{
				Text = Resource.User,
				IsVisible = false
			};

			_partition = new ComboBoxListItemModel
			{
				Text = Resource.Partition,
				IsVisible = false
			};

			_zonesInfo = string.Empty;
			Title = Resource.AddZoneDevice;			
			_inputService = inputService;
			_wiredOutputService = wiredOutputService;
			_wirelessDeviceService = wirelessDeviceService;
			_smartTagService = smartTagService;
			_context = context;
			_remoteControllerService = remoteControllerService;

			// CreateComboItems must run before the lists are assigned to the combo boxes below, as
			// it is what creates them.
			InitializeGroups();
			AddActions();
			CreateComboItems();

			Support = _context.CurrentContext.Properties.Support;
			_user.ComboBoxItems = _users;
			_partition.ComboBoxItems = _keyboardPartitions;
			_outputZoneNumber.ComboBoxItems = _outputZones;
			_inputZoneNumber.ComboBoxItems = _inputZones;
		}

		/// <summary>
		/// A scanned code switches to wireless mode first, so the serial field is visible. It then
		/// resizes the field for the parsed serial before setting its value, so the full scanned
		/// text fits.
		/// </summary>
		public void ScannedSerialNumber(string serialNumber)
		{
			if (serialNumber == null)
			{
				return;
			}

			IsWirelessDevice = true;
            _wirelessDeviceService.TryGetDevice(serialNumber, out uint serialNumberUInt, out int limit);
			WirelessSerialNumber = serialNumberUInt;
			int maxLength = Functions.SerialNumberLength(serialNumberUInt);
			_serialNumberControl.UpdateMaxLength(maxLength);
			// Setting the value is expected to fire ChangeStateAction, which runs the same
			// validation path as typing.
			_serialNumberControl.Value = serialNumber;

		}

		public void WirelessDeviceSelectedCommand() => IsWirelessDevice = true;
		public void WiredInputSelectedCommand() => IsWiredInput = true;
		public void WiredOutputSelectedCommand() => IsWiredOutput = true;

		public async void AddCommand()
        {
			// Combo values are 1-based, so a selected 5 becomes input number 4; with nothing
			// selected, 255 is sent.
			ushort inputNumber = _inputZoneNumber.SelectedItemObservable == null ? (ushort)255 : (ushort)(Convert.ToInt32(_inputZoneNumber.SelectedItemObservable) - 1);
			ushort outputNumber;

			if (_outputZoneNumber.SelectedItemObservable == null)
            {
				outputNumber = 255;
			}
			else
            {
				int outputID = Convert.ToInt32(_outputZoneNumber.SelectedItemObservable);

				// Values up to the wired output count are wired outputs and map to value minus
				// one. For example, with 4 wired outputs, 3 becomes 2, while 6 is translated by
				// WirelessOutputNumberToId, or becomes 255 when the context is not an
				// ITalrolorDevice.
				outputNumber = outputID <= _context.CurrentContext.Counts.WiredOutputs
								   ? (ushort)(outputID - 1) 
                                   : (ushort)((_context.CurrentContext as ITalrolorDevice)?.WirelessOutputNumberToId(outputID) ?? 255);
			}

			NewZoneOrDevice newZoneOrDevice = null;

			switch (CurrentDeviceLineType)
            {
				case DeviceLineType.WiredInput:
					newZoneOrDevice = new NewWiredInput
					{
						Name = _deviceZoneName.Value,
						ZoneNumber = inputNumber
					};
					break;

				case DeviceLineType.WiredOutput:
					newZoneOrDevice = new NewWiredOutput()
					{
						Name		 = _deviceZoneName.Value,
						OutputNumber = outputNumber
					};
					break;

				case DeviceLineType.WirelessInput:
					{
						// CurrentWirelessDeviceType is set by WirelessType whenever it picks
						// WirelessInput, so it has a value here.
						if (CurrentWirelessDeviceType.Value == WirelessDeviceType.Keypad)
						{
							newZoneOrDevice = new NewWirelessKeypad
							{
								Name = _deviceZoneName.Value,
								ZoneNumber = inputNumber,
								SerialNumber = WirelessSerialNumber,
								Partition = _partition.SelectedItemObservable is int selectedPartition 
											? selectedPartition
											: WirelessKeypadObservable.UnassignedPartition
                            };
						}
						else
						{
							newZoneOrDevice = new NewWirelessInput()
							{
								Name = _deviceZoneName.Value,
								ZoneNumber = inputNumber,
								SerialNumber = WirelessSerialNumber
							};
						}
					}
					break;

				case DeviceLineType.WirelessOutput:
					{
						// Sirens on panels with zoned wireless sirens take their zone from the
						// input zone combo; otherwise the output number is reused as the zone.
						ushort outZoneNumber = Support.WirelessSirenWithZones ? inputNumber : outputNumber;

						newZoneOrDevice = new NewWirelessOutput()
						{
							Name = _deviceZoneName.Value,
							ZoneNumber = outZoneNumber,
							OutputNumber = outputNumber,
							SerialNumber = WirelessSerialNumber
						};
					}
					break;

				case DeviceLineType.WirelessRemote:
					{
						newZoneOrDevice = new NewWirelessRemoteController()
						{
							ZoneNumber = (ushort)RemoteIndex,
							User = (IUser)_user.SelectedItemObservable,
							SerialNumber = WirelessSerialNumber
						};
					}
					break;

				case DeviceLineType.WirelessSmart:
					{
						newZoneOrDevice = new NewWirelessSmartTag()
						{
							ZoneNumber = (ushort)SmartTagIndex,
							User = (IUser)_user.SelectedItemObservable,
							SerialNumber = WirelessSerialNumber
						};
					}
					break;

				// Wireless is only a selection state, not a specific line type, so no device is
				// built and the dialog stays open.
				default:
					return;
            }

			// Listeners get the new item through the messenger before the dialog closes and
			// returns the same object as its result.
			_messenger.Publish(new NewZoneOrDeviceMessage(this, newZoneOrDevice));
			await CloseCommand(newZoneOrDevice);
		}

		/// <summary>
		/// Builds every combo list once, from the device state at construction time; later changes
		/// to the device are not reflected until a new dialog is created.
		/// </summary>
		private void CreateComboItems()
        {
            var observableDevice = _context.ObservableDevice;
	    	var names = _context.CurrentContext.Properties.Support.NamedLines;
            // The unassigned user is always the first entry, ahead of the device's users.
            _users = new IUser[] { new UserObservable(UserFactory.GetUnassignedUser(), 0, observableDevice.Support.A1D8UserIds) }
								.Concat(observableDevice.Users)
						   		.ToList<object>();

            int size = observableDevice.Counts.Zones;
		    int wiredInputs = observableDevice.Counts.WiredInputs;

			_inputZones = new List<object>(size);
			_inputZonesWired = new List<object>(size);

			for (int i = 0; i < size; ++i)
            {
				// A zone index is free only if no wireless input, wireless output, wired input or
				// smart device input already uses it.
				if (!observableDevice.WirelessInputs.Any(el => el.Id == i) &&
					!observableDevice.WirelessOutputs.Any(el => el.WirelessDevice.Number == i) &&
					!observableDevice.WiredInputs.Any(el => el.Id == i) &&
					!observableDevice.SmartDevices.OfType<ISmartDeviceInput>().Any(el => el.LineIn == i))
                {
					// Wired inputs may use the first wiredInputs zones.
					if (i < wiredInputs)
                    {
						_inputZonesWired.Add(names ? (object)(NamedLine)(i + 1) : i + 1);
					}

					// Zones in the block after the wired range are offered for wired use only when
					// a Normal-mode wired input has the id i - 8.
					if (i >= wiredInputs && i < 2 * wiredInputs && 
						observableDevice.WiredInputs.Any(wi => wi.Id == i - 8 && wi.Mode == InputMode.Normal))
					{
						_inputZonesWired.Add(names ? (object)(NamedLine)(i + 1) : i + 1);
					}
					
					_inputZones.Add(names ? (object)(NamedLine)(i + 1) : i + 1);
				}
            }

			var maxWirelessOutputs = observableDevice.Counts.WirelessOutputs;
			var maxWiredOutputs = (uint)observableDevice.Counts.WiredOutputs;
			
			_outputZones = new List<object>(maxWirelessOutputs);
			_outputZonesWired = new List<object>((int)maxWiredOutputs);

			// Wireless outputs are numbered after the wired ones. With 4 wired and 8 wireless
			// outputs, i runs from 4 to 11 and the combo shows 5 to 12; a slot is free if no
			// wireless output has id i - 4 and no smart device uses line i.
			for (uint i = maxWiredOutputs; i < maxWiredOutputs + maxWirelessOutputs; ++i)
            {
				if (!observableDevice.WirelessOutputs.Any(el => el.Id == i - maxWiredOutputs) && 
					!observableDevice.SmartDevices.OfType<ISmartDeviceOutput>().Any(el => el.LineOut == i))
                {
					_outputZones.Add(i + 1);
				}
			}

			// Free wired outputs are ids 0 to maxWiredOutputs - 1 that no wired output or smart
			// device output occupies, shown 1-based.
			for (uint i = 0; i < maxWiredOutputs; ++i)
			{
				if (!observableDevice.WiredOutputs.Any(el => el.Id == i) && 
					!observableDevice.SmartDevices.OfType<ISmartDeviceOutput>().Any(el => el.LineOut == i))
				{
					_outputZonesWired.Add(i + 1);
				}
			}

			// Without partitions, the list holds only None and the default partition stays 0.
			if (observableDevice.Partitions.Count == 0)
			{
				_keyboardPartitions = new List<object> { Resource.None };

				return;
			}

			// Partitions already bound to a keypad, excluding unassigned ones, so they are not
			// proposed as the default.
			var keyboardPartitions = observableDevice.WirelessInputs
				.OfType<WirelessKeypadObservable>()
				.Where(k => k.UsedPartition != WirelessKeypadObservable.UnassignedPartition)
				.Select(k => k.UsedPartition);

            var defPartitions = observableDevice.Partitions
                .Where(p => p.IsDefault)
                .Select(p => p.Id);
			
			var panelKeyboardPartitions = observableDevice.Partitions
                .OrderBy(p => p.Id)
                .Select(p => p.Id + 1);
			
			// Example: default partitions 0 and 1, with a keypad on 0, leave 1, so the default
			// becomes 2 as a display value.
			var partitions = defPartitions.Except(keyboardPartitions);
			if (partitions.Any())
                _defaultKeyboardPartition = partitions.First()+1;
            else
                _defaultKeyboardPartition = 0;
			
			// None is inserted at index 0 ahead of the sorted 1-based partition numbers.
			_keyboardPartitions = panelKeyboardPartitions.Cast<object>().ToList();
			_keyboardPartitions.Insert(0, Resource.None);
		}

		private void InitializeGroups()
        {
			// All optional controls live in the second group for the whole dialog; handlers only
			// toggle their visibility.
			_allAdvancedControls = new List<ListItemModel>
			{
				_deviceZoneName,
				_inputZoneNumber,
				_outputZoneNumber,
				_user,
				_partition
			};


			SerialNumberGroup.Items = new List<ListItemModel>
			{
				_serialNumberControl
			};

			DeviceLineGroup.Items = new List<ListItemModel>(_allAdvancedControls);
		}

		/// <summary>
		/// Resets state for wireless mode. Nothing is valid until a serial is validated, so
		/// IsCorrectDevice starts false.
		/// </summary>
		private void OnWirelessDeviceSelected()
        {
			IsValid = true;
			IsCorrectDevice = false;
			ZonesInfo = string.Empty;
			_deviceZoneName.IsVisible = false;
			_inputZoneNumber.IsVisible = false;
			_inputZoneNumber.Info = string.Empty;
			_outputZoneNumber.IsVisible = false;
			_user.IsVisible = false;
			_serialNumberControl.IsVisible = true;

			// Restores the full zone lists in case a wired handler had swapped in the wired-only
			// lists.
			_outputZoneNumber.ComboBoxItems = _outputZones;
			_inputZoneNumber.ComboBoxItems = _inputZones;
			// Invoking the change action revalidates whatever serial is already typed, so
			// switching back to wireless refreshes the info and controls.
			_serialNumberControl.ChangeStateAction?.Invoke();
		}

		private void OnWiredInputSelected()
        {
			IsValid = true;
			IsCorrectDevice = false;
			_serialNumberControl.IsVisible = false;
			_outputZoneNumber.IsVisible = false;
			_user.IsVisible = false;

			// GetAvailableWiredLineId is called only for its MissingFieldException. If it throws
			// and no wired zone is free, the zone combo is emptied and the dialog marked invalid;
			// if zones remain, the count text stays.
			try
            {
				_inputZoneNumber.ComboBoxItems = _inputZonesWired;
				ZonesInfo = WiredInputsInfo;
				_inputService.GetAvailableWiredLineId();
			}
			catch (MissingFieldException)
            {
                if (!_inputZonesWired.Any())
                {
					_inputZoneNumber.ComboBoxItems = new List<object>();
					IsValid = false;
					ZonesInfo = Resource.AllInputZonesOccupied;
				}
	        }

			_inputZoneNumber.Info = Resource.IsEqualToInputNumber;
			_inputZoneNumber.IsVisible = true;
			_deviceZoneName.IsVisible = true;
			CurrentDeviceLineType = DeviceLineType.WiredInput;
			// Set true even when the catch cleared IsValid; the IsCorrectDevice getter still
			// reports false in that case.
			IsCorrectDevice = true;
        }

		private void OnWiredOutputSelected()
        {
			IsValid = true;
			IsCorrectDevice = false;
			ZonesInfo = string.Empty;
			_serialNumberControl.IsVisible = false;
			_inputZoneNumber.IsVisible = false;
			_user.IsVisible = false;

			// Same pattern as the wired input handler: GetFirstIndex is called only for its
			// exception, and an empty free-output list marks the dialog invalid.
			try
			{
				_outputZoneNumber.ComboBoxItems = _outputZonesWired;
				ZonesInfo = WiredOutputsInfo;
				_wiredOutputService.GetFirstIndex();
			}
			catch (MissingFieldException)
            {
                if (!_outputZonesWired.Any())
                {
                    _outputZoneNumber.ComboBoxItems = new List<object>();
					IsValid = false;
					ZonesInfo = Resource.AllOutputZonesOccupied;
                }
			}
			
			_outputZoneNumber.IsVisible = true;
			CurrentDeviceLineType = DeviceLineType.WiredOutput;
			_deviceZoneName.IsVisible = true;
			IsCorrectDevice = true;
		}

		private void AddActions()
		{
			// Every change of the serial control parses the text and then reads WirelessType,
			// whose getter updates the rest of the dialog as a side effect.
			_serialNumberControl.ChangeStateAction += () =>
			{
				SerialNumberString = _serialNumberControl.Value;
				_serialType.Text = WirelessType;
			};
		}

		/// <summary>
		/// Asks the external validator only when the typed length matches the expected length for
		/// the parsed serial. Otherwise it builds a length error from its own check. The result
		/// feeds the IsCorrectDevice and IsValid updates in WirelessType.
		/// </summary>
		private ValidateDeviceTypeResult ValidateSerialNumber()
		{
			var result = new ValidateDeviceTypeResult
			{
				DeviceIsSupported = true,
				ErrorMessage = null,
			};

			var device = _wirelessDeviceService.GetDeviceInstance(WirelessSerialNumber, null, 0);

			int serialNumberLength = Functions.SerialNumberLength(WirelessSerialNumber);

			string curError = null;

			if (SerialNumberString?.Length == serialNumberLength)
			{
				var res = IsCorrectWirelessDeviceType?.Invoke(device, SerialNumberString.Length == serialNumberLength);

				curError = res.ErrorMessage;

				result.DeviceIsSupported = res.DeviceIsSupported;
				result.DeviceAlreadyExists = res.DeviceAlreadyExists;
			}

			if (curError == null)
			{
				// A mismatched length still consults the validator, so an unsupported type reports
				// its own message instead of the length error.
				if (SerialNumberString.Length != serialNumberLength)
				{
					int wrongMask = SerialNumberLength;

					var res = IsCorrectWirelessDeviceType?.Invoke(device, SerialNumberString.Length == serialNumberLength);
					if (res == null)
					{
						result.ErrorMessage = Resource.WrongDeviceType;
					}
					else if (res.DeviceIsSupported)
					{
						// The template receives expected length, missing characters and typed
						// length, so an expected 9 with 6 typed gives 9, 3 and 6.
						result.ErrorMessage = string.Format(Resource.SerialNumberLengthTemplate,
                                                            wrongMask,
                                                            wrongMask - SerialNumberString.Length,
                                                            SerialNumberString.Length);
						result.DeviceAlreadyExists = res.DeviceAlreadyExists;
					}
					else
					{
						result.DeviceIsSupported = false;
						result.ErrorMessage = res.ErrorMessage;
					}

					IsCorrectDevice = false;
				}
			}
			else
			{
				result.ErrorMessage = curError;
			}

			return result;
        }

		public override void Prepare(DeviceLineType deviceLineType)
        {
			// A request for wireless mode on a panel without wireless support falls back to wired
			// input.
			if (deviceLineType == DeviceLineType.Wireless && !Support.WirelessDevice)
            {
				deviceLineType = DeviceLineType.WiredInput;
			}

			QRScanSupported = Support.WirelessDevice;
			CurrentDeviceLineType = deviceLineType;

			// Setting the flag runs its handler, which builds the initial controls for the chosen
			// kind; any value other than the two wired kinds opens wireless mode.
			switch (deviceLineType)
            {
				case DeviceLineType.WiredInput:
					IsWiredInput = true;
					break;
				case DeviceLineType.WiredOutput:
					IsWiredOutput = true;
					break;
				default:
					IsWirelessDevice = true;
					break;
			}
		}

		/// <summary>
		/// Allows adding when any one of the three checks passes, counting an unsupported feature
		/// as passing. The result also overwrites IsValid, and on failure ZonesInfo.
		/// </summary>
		private bool CanAddWirelessDevice()
		{
			bool canAdd = !Support.AvaKey || _smartTagService.CanAddSmartTag() ||
						  !Support.RemoteController || _remoteControllerService.CanAddRemoteController() ||
						  !Support.WirelessDevice || _inputService.IsAvailableWirelessLine();
			IsValid = canAdd;

			if (!canAdd) ZonesInfo = Resource.WirelessDeviceLimitHasBeenReached;

			return canAdd;
        }

		/// <summary>
		/// The first three values are the kinds Prepare receives. The other four are set by
		/// WirelessType once the detected device type is known, and select the branch in
		/// AddCommand.
		/// </summary>
		public enum DeviceLineType
        {
            [Description("WirelessDevice")]
			Wireless,
            [Description("WiredInput")]
            WiredInput,
            [Description("WiredOutput")]
            WiredOutput,
			WirelessInput,
			WirelessOutput,
            WirelessRemote,
            WirelessSmart
        }
	}
}
