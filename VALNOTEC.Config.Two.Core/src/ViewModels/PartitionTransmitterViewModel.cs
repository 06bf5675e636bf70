/*
 * Backs the editing screen for one transmitter partition: its exit and entry arming delays, an
 * optional arming input, and which wired inputs belong to it. Membership is not kept here but in
 * each wired input's Partitions flags keyed by the partition Id, so this view model reads and
 * toggles those flags and rebuilds its ConnectedWiredInputs view from them. Initialize loads a
 * partition and ViewAppearing refreshes both lists, since other screens change the same flags.
 * UpdateContext writes the delays, the arming input number and the per-input assignments into the
 * device configuration, then adds a partition built from the edited one to the transmitter.
 */
using Application.Core;
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.MemoryMap.Parameters.Transmitter;
using Application.Core.Domain.Partitions;
using Application.Core.Factories;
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
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.Utils;
using MvvmCross;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
	public class PartitionTransmitterViewModel : BaseViewModel, IContextUpdater, IHasConnectedDevicesViewModel
	{
		#region [Private Properties]
		private GroupListItemModel _generalOptionsGroup;
		private readonly ComboBoxListItemModel _armingInput;
		private readonly ComboBoxTimeItemModel _timeForExit, _timeForEntry;
		private PartitionTransmitterObservable _partition;
		private ObservableCollection<IInput> _connectedWiredInputs;
		private DeviceSupportedProperties _support;
		/// <summary>
		/// _isUpdatingArmingInputList is true only while UpdateArmingInputsList runs, so the arming
		/// input action does not start a second rebuild from inside one.
		/// </summary>
		private bool _hasArmingInput, _isUpdatingArmingInputList;

		private readonly IDataContext _context;
		private readonly IMemoryMapService _memoryMapService;
		#endregion

		#region [Public Properties]
		public GroupListItemModel GeneralOptionsGroup
		{
			get => _generalOptionsGroup;
			set
			{
				SetProperty(ref _generalOptionsGroup, value);
			}
		}

		public PartitionTransmitterObservable Partition
		{
			get => _partition;
			set
			{
				SetProperty(ref _partition, value);
			}
		}

		public ObservableCollection<IInput> ConnectedWiredInputs
		{
			get => _connectedWiredInputs;
			set
			{
				SetProperty(ref _connectedWiredInputs, value);
			}
		}

		public DeviceSupportedProperties Support
		{
			get => _support;
			set
			{
				SetProperty(ref _support, value);
			}
		}

		public bool HasArmingInput
		{
			get => _hasArmingInput;
			set
			{
				SetProperty(ref _hasArmingInput, value);
			}
		}

		/// <summary>
		/// Empty while no partition is set, so the title binding never gets null.
		/// </summary>
		public override string Title
			=> Partition?.DisplayNameFull ?? string.Empty;
		#endregion

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="context">The context.</param>
		public PartitionTransmitterViewModel(IDataContext context, IMemoryMapService memoryMapService)
		{
			_generalOptionsGroup = new GroupListItemModel { Text = Resource.Details };
			_armingInput = new ComboBoxListItemModel { Text = Resource.ArmingInput };
			// The fixed choices run from INACTIVE to DAY_3, and CUSTOM switches to the numeric
			// selector, entered in seconds from 0 to 3600.
			_timeForExit = new ComboBoxTimeItemModel
			{
				Text = Resource.ArmingDelayTimeForExit,
				ComboBoxItems = new List<object>
				{
					TimeElement.INACTIVE,
					TimeElement.SEC_1,
					TimeElement.SEC_5,
					TimeElement.SEC_10,
					TimeElement.SEC_15,
					TimeElement.SEC_30,
					TimeElement.SEC_45,
					TimeElement.MIN_1,
					TimeElement.MIN_30,
					TimeElement.HOUR_1,
					TimeElement.HOUR_4,
					TimeElement.HOUR_8,
					TimeElement.HOUR_12,
					TimeElement.HOUR_16,
					TimeElement.HOUR_24,
					TimeElement.DAY_2,
					TimeElement.DAY_3,
					TimeElement.CUSTOM
				},
				CustomValueSelector = new NumericListItemModel
				{
					Text = Resource.ArmingDelayTimeForExit,
					Min = 0,
					Max = 3600,
					Sufix = Resource.UnitSecondSufix
				},
				CustomValueType = TimeValue.TimeType.SEC
			};
			// Same choices and custom range as the exit delay, kept as a separate instance so each
			// can hold its own selection.
			_timeForEntry = new ComboBoxTimeItemModel
			{
				Text = Resource.ArmingDelayTimeForEntry,
				ComboBoxItems = new List<object>
				{
					TimeElement.INACTIVE,
					TimeElement.SEC_1,
					TimeElement.SEC_5,
					TimeElement.SEC_10,
					TimeElement.SEC_15,
					TimeElement.SEC_30,
					TimeElement.SEC_45,
					TimeElement.MIN_1,
					TimeElement.MIN_30,
					TimeElement.HOUR_1,
					TimeElement.HOUR_4,
					TimeElement.HOUR_8,
					TimeElement.HOUR_12,
					TimeElement.HOUR_16,
					TimeElement.HOUR_24,
					TimeElement.DAY_2,
					TimeElement.DAY_3,
					TimeElement.CUSTOM
				},
				CustomValueSelector = new NumericListItemModel
				{
					Text = Resource.ArmingDelayTimeForEntry,
					Min = 0,
					Max = 3600,
					Sufix = Resource.UnitSecondSufix
				},
				CustomValueType = TimeValue.TimeType.SEC
			};
			_context = context;
			_memoryMapService = memoryMapService;

			// Both calls need the three items built above, so they must stay after them.
			InitializeGroups();
			AddActions();

			// Empty placeholder until Initialize supplies the real partition.
			Partition = new PartitionTransmitterObservable();

			ConnectedWiredInputs = new ObservableCollection<IInput>();
			ConnectedWiredInputs.CollectionChanged += ConnectedDevicesViewModels_CollectionChanged;
		}

		private void ConnectedDevicesViewModels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			// Re-raises the collection property so bindings on it refresh when items are added or
			// removed.
			RaisePropertyChanged(() => ConnectedWiredInputs);
		}

		public override void ViewAppearing()
		{
			UpdateArmingInputsList();
			UpdateConnectedWiredInputsDisplay();
		}

		private void UpdateConnectedWiredInputsDisplay()
		{
			// The old collection is cleared first, then replaced by a new one.
			ConnectedWiredInputs.Clear();
			// Keeps inputs whose flag for this partition exists and is true; an input with flags
			// {1: true, 2: false} shows only when Partition.Id is 1.
			var connectedWiredInputs = _context.ObservableDevice.WiredInputs.Where(wi => wi.Partitions.ContainsKey(Partition.Id)).Where(wi => wi.Partitions[Partition.Id]).Cast<IInput>();
			ConnectedWiredInputs = new ObservableCollection<IInput>(connectedWiredInputs);
		}

		/// <summary>
		/// Adds the Wired input.
		/// </summary>
		public async void AddWiredInputsCommand()
		{
			var device = _context.ObservableDevice;

			var addDeviceViewModel = Mvx.IoCProvider.IoCConstruct<AddDeviceToPartitionViewModel>();
			addDeviceViewModel.CallerPartition = Partition;
			// An input is offered only if no partition uses it as arming input and it is flagged
			// true for no other partition; with this partition Id 2, flags {2: true, 3: false}
			// qualify but {1: true} do not.
			var availableElements = device.WiredInputs.Where(w => device.Partitions.All(p => p is PartitionTransmitterObservable pt && !(pt.ArmingInput?.Equals(w) ?? false)) && w.Partitions.All(e => e.Key.Equals(Partition.Id) || !e.Value));

			if (!availableElements.Any())
			{
				// Nothing to choose from, so a snackbar is shown instead of the picker.
				_messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.NoDevicesToAdd)));
				return;
			}

			var wiredInputsSelected = await _navigationService.Navigate(addDeviceViewModel, availableElements);
			// A null result means the picker was cancelled and membership stays unchanged.
			if (wiredInputsSelected == null) return;

			// Every current member is unflagged first, so the picked set replaces membership and
			// unpicked inputs drop out.
			foreach (var connectedWiredInput in _connectedWiredInputs)
			{
				connectedWiredInput.Partitions[Partition.Id] = false;
			}

			foreach (var wiredInput in wiredInputsSelected)
			{
				if (wiredInput is IInput input)
				{
					input.Partitions[Partition.Id] = true;
					if (input is IPartitionDisplayer idp)
					{
						// The input's PartitionInfo is rebuilt from its updated flags.
						idp.PartitionInfo = PartitionHelper.CreatePartitionInfo(input.Partitions);
					}
				}
			}

			UpdateConnectedWiredInputsDisplay();
			ConnectedDevicesGroupsChanged();
		}

		/// <summary>
		/// Removes the wired inputs.
		/// </summary>
		/// <param name="elements">The Wired inputs.</param>
		public async void RemoveWiredInputsCommand(object elements)
		{
			// Each element must be a WiredInputTransmitterObservable, or Cast throws when the
			// array is built.
			var wiredInputs = ((System.Collections.IEnumerable)elements).Cast<WiredInputTransmitterObservable>().ToArray();
			if (wiredInputs.Length > 0)
			{
				var removeItemsDialogViewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();
				// The dialog receives the count; a false result cancels the removal.
				if (!await _navigationService.Navigate(removeItemsDialogViewModel, wiredInputs.Length))
					return;
				RemoveWiredInputs(wiredInputs);
			}
		}

		public void RemoveWiredInputs(ICollection<WiredInputTransmitterObservable> wiredInputs)
		{
			foreach (var wi in wiredInputs)
			{
				// The element is statically typed as WiredInputTransmitterObservable, so this
				// binds to the single-input overload below rather than the async object overload.
				RemoveWiredInputsCommand(wi);
			}

			// One notification after all removals instead of one per input.
			ConnectedDevicesGroupsChanged();
		}

		public void RemoveWiredInputsCommand(WiredInputTransmitterObservable wiredInput)
		{
			var partitionId = Partition.Id;
			// The flag is set to false rather than removed, which is enough for the display filter
			// to exclude the input.
			wiredInput.Partitions[partitionId] = false;

			ConnectedWiredInputs.Remove(wiredInput);
		}

		#region [Helper]
		private void InitializeGroups()
		{
			GeneralOptionsGroup.Items = new List<ListItemModel>
			{
				_timeForExit,
				_timeForEntry,
				_armingInput
			};
		}

		private void AddActions()
		{
			// Choosing an IInput makes it the partition's arming input; any other choice, such as
			// the leading None entry, clears it and rebuilds the list unless a rebuild is already
			// running.
			_armingInput.ChangeStateAction = () =>
			{
				if (_armingInput.SelectedItem is IInput input)
				{
					Partition.ArmingInput = input;
					HasArmingInput = true;
				}
				else
				{
					Partition.ArmingInput = null;
					HasArmingInput = false;
					if (!_isUpdatingArmingInputList)
						UpdateArmingInputsList();
				}
			};
		}

		public void Initialize(PartitionTransmitterObservable partition)
		{
			Support = _context.CurrentContext.Properties.Support;

			Partition = partition;

			var exitTime = partition.TimeForExit;
			_timeForExit.LoadValueFrom(exitTime, false);
			var entryTime = partition.TimeForEntry;
			_timeForEntry.LoadValueFrom(entryTime, false);

			UpdateArmingInputsList();
			UpdateConnectedWiredInputsDisplay();
		}

		private void UpdateArmingInputsList()
		{
			// The flag stays set until the end of the method, so the SelectedItem change below
			// cannot trigger another rebuild.
			_isUpdatingArmingInputList = true;
			var selectedArmingInput = Partition.ArmingInput;

			if (selectedArmingInput == null)
			{
				// Without an arming input, every wired input is unflagged for this partition, so
				// choosing None also empties its input list.
				SetOnUnusedArmingInput();
				UpdateConnectedWiredInputsDisplay();
			}

			var device = _context.ObservableDevice;
			// Candidates are inputs that no other partition uses as its arming input, that are
			// flagged for no partition at all, and that are not 24-hour burglary transmitter
			// inputs; flags {1: false, 2: false} qualify, {1: true} does not.
			var armingInputs = device.WiredInputs.Where(w => device.Partitions.All(p => p is PartitionTransmitterObservable pt && (pt.ArmingInput?.Equals(w) != true || pt.Equals(Partition)) && w.Partitions.All(e => !e.Value) && !(w is ITransmitterWiredInput twi && twi.ResponseType == InputResponseType.Burglary24h)));
			// None is always the first entry, so index 0 means no arming input.
			_armingInput.ComboBoxItems = new List<object> { Resource.None }.Concat(armingInputs).ToList();

			// Reselects the previous arming input, or None when there was none.
			_armingInput.SelectedItem = selectedArmingInput ?? _armingInput.ComboBoxItems.First();
			_isUpdatingArmingInputList = false;
		}

		private void SetOnUnusedArmingInput()
		{
			foreach (var wi in _context.ObservableDevice.WiredInputs)
			{
				wi.Partitions[Partition.Id] = false;
			}
		}

		public void Search(BaseViewModel sender, SearchMessage message, SearchedElementsGroup searchedElementGroup)
		{
			// Makes the general options group searchable under the partition's full name.
			SearchAssistant.AddGroup(sender, _generalOptionsGroup, searchedElementGroup,
			message.SearchText, Partition.DisplayNameFull, this);
		}

		public void UpdateContext(IDevice device, bool validates = true)
		{
			// Devices that are not transmitters are left untouched.
			if (!(device is ITransmitterDevice tranmitter)) return;

			// The partition Id, cast to short, indexes each per-partition array below.
			var partitionId = (short)_partition.Id;

			var exitTimeSeconds = _timeForExit.SelectedValueInCustomValueType.Value;
			var exitTimeData = _memoryMapService.GetDtaParam<TransmitterPartitionArmingDelayExit>(device.Config);
			// Each parameter is read from the config, changed for this partition only, then
			// written back, so other partitions' values are kept.
			exitTimeData.Values[partitionId] = (uint)Converters.SecondsToTenMiliseconds(exitTimeSeconds);
			_memoryMapService.SetDtaParam(device.Config, exitTimeData, true);

			var entryTimeSeconds = _timeForEntry.SelectedValueInCustomValueType.Value;
			var entryTimeData = _memoryMapService.GetDtaParam<TransmitterPartitionArmingDelayEntry>(device.Config);
			entryTimeData.Values[partitionId] = (uint)Converters.SecondsToTenMiliseconds(entryTimeSeconds);
			_memoryMapService.SetDtaParam(device.Config, entryTimeData, true);

			var partitionsLogicParam = _memoryMapService.GetDtaParam<TransmitterPartitionsLogicParam>(device.Config);

			// Inputs are stored one-based, with 0 for none: input Id 0 gives 1, while the None
			// string fails the IInput cast, yields null and falls back to 0.
			var armigInputNumber = (_armingInput.SelectedItem as IInput)?.Id + 1 ?? 0;
			partitionsLogicParam.Partitions[partitionId].ArmingInputNumber = armigInputNumber;
			
			_memoryMapService.SetDtaParam(device.Config, partitionsLogicParam, true);

			//Map memory for inputs assigned to partitions
			var partitionInputsParameter = _memoryMapService.GetDtaParam<TransmitterPartitionInputs>(device.Config);

			// Every wired input is written, not just members, so unassigned inputs are explicitly
			// cleared; an input with Id 3 flagged true here sets input 4 as assigned.
			foreach (var wiredInput in _context.ObservableDevice.WiredInputs)
			{
				var enabled = wiredInput.Partitions.ContainsKey(Partition.Id) && wiredInput.Partitions[Partition.Id];
				partitionInputsParameter.SetInputAssignedToPartitiont(Partition.Id, wiredInput.Id + 1, enabled);
			}

			_memoryMapService.SetDtaParam(device.Config, partitionInputsParameter, true);

			//Add partition to device
			var newPartition = PartitionFactory.GetTransmitterPartition(_partition);
			// The partition is added only after all its memory map data has been written.
			tranmitter.Partitions.Add(newPartition);
		}

		public void ConnectedDevicesGroupsChanged()
		{
			// Other views listening for PartitionsChangedMessage refresh their partition-related
			// data.
			_messenger.Publish(new PartitionsChangedMessage(this));
		}

		public void NavigateConnectedDeviceCommand(object wiredInput)
		{
			// A null argument is ignored; otherwise the Inputs/Outputs menu is opened on that
			// input.
			if (wiredInput == null)
				return;
			_messenger.Publish(new LeftMenuSelectMessage(this, Application.Core.MvvmApp.Models.MenuModels.MenuItemType.InputsOutputs, wiredInput));
		}
		#endregion
	}
}
