/*
 * Lists the smart devices held in the data context's observable device, building one child view
 * model per device and keeping the list sorted by node. A new configuration message rebuilds the
 * list, and search and remove messages are handled against it. Removing, resetting, refreshing,
 * pairing and unpairing each run a SmartDeviceChangeDialogViewModel through navigation. The device
 * list that dialog returns replaces the context's list, and the children are rebuilt from it.
 * Before talking to the hardware, these actions check for an OSM server connection and for a busy
 * configuration port. UpdateContext writes the children back into a device's configuration.
 */
using Application.Core.DataContext;
using Application.Core.Domain.SmartDevices;
using Application.Core.Factories;
using Application.Core.Interfaces.SerialPort;
using Application.Core.Models;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Messages.RemoveMessages;
using MvvmCross;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Domain.Inputs;
using VALNOTEC.Config.Two.Core.ObservableDevice;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
	public class SmartHomeDevicesViewModel : BaseViewModel, IAddRemoveModel, IListItemSelector, IContextUpdater
	{
		private SmartDeviceViewModel _selectedSmartDevice;

		public SmartDeviceViewModel SelectedSmartDevice
		{
			get => _selectedSmartDevice;
			set => SetProperty(ref _selectedSmartDevice, value);
		}

		/// <summary>
		/// Backing index for the list selection, where -1 means nothing is selected.
		/// </summary>
		private int _selectedIndexSmartDevice;

		public int SelectedIndexSmartDevice
		{
			get => _selectedIndexSmartDevice;
			set
			{
				// Every index change is copied into SavedIndex before the change notification is
				// raised.
				SavedIndex = value;
				SetProperty(ref _selectedIndexSmartDevice, value);
			}
		}

		/// <summary>
		/// This collection is replaced rather than cleared, both in CreateObservableCollections and
		/// in UpdateSortedCollection. Each replacement reattaches the CollectionChanged handler so
		/// that HeaderText keeps tracking the count.
		/// </summary>
		private ObservableCollection<SmartDeviceViewModel> _smartDeviceViewModels;

		public ObservableCollection<SmartDeviceViewModel> SmartDeviceViewModels
		{
			get => _smartDeviceViewModels;
			set => SetProperty(ref _smartDeviceViewModels, value);
		}

		private readonly IDataContext _context;
		private readonly IMemoryMapService _memoryMapService;
		private readonly IAppConfigurationService _appConfigurationService;
		private readonly ISerialPortChecker _serialPortChecker;

		public bool AddedItem { get; set; }
		public bool RemovedItem { get; set; }
		public int SavedIndex { get; set; }
		public bool IsMultiList { get; set; }

		public override string Title
		{
			get => Resource.Devices.ToUpper();
		}

		public string HeaderText
		{
			// Shows the current number of children against the device's smart device capacity; for
			// example, with 3 children and a capacity of 16 the text ends in "3/16".
			get => $"{Resource.Devices}  {SmartDeviceViewModels.Count}/{_context.ObservableDevice.Counts.SmartDevices}";
		}

		public SmartHomeDevicesViewModel(
			IDataContext context,
			IMemoryMapService memoryMapService,
			ISerialPortChecker serialPortChecker,
			IAppConfigurationService appConfigurationService)
		{
			_context = context;
			_memoryMapService = memoryMapService;
			_serialPortChecker = serialPortChecker;
			_appConfigurationService = appConfigurationService;

			// Starting at -1 makes the first ViewAppearing that has items select index 0.
			_selectedIndexSmartDevice = -1;

			Title = Resource.SmartHome;

			CreateObservableCollections();

			// The configuration handler runs on the main thread because Initialize rebuilds the
			// bound collection. Strong references keep all three handlers alive no matter what
			// else refers to this view model.
			_subscriptionTokens.Add(_messenger.SubscribeOnMainThread<NewConfigurationMessage>(Initialize, MvxReference.Strong));
			_subscriptionTokens.Add(_messenger.Subscribe<SearchMessage>(Search, MvxReference.Strong));
			_subscriptionTokens.Add(_messenger.Subscribe<RemoveSmartDeviceMessage>(Remove, MvxReference.Strong));
		}

		/// <summary>
		/// SingleOrDefault throws if more than one child matches. RemovedAction runs only when
		/// RemoveElementsCommand returns true, so a cancelled confirmation, an OSM connection or a
		/// busy port skips it.
		/// </summary>
		private async void Remove(RemoveSmartDeviceMessage message)
		{
			// If no view model matches, nothing is removed.
			var toRemove = SmartDeviceViewModels.SingleOrDefault(e => e.SmartDevice.Equals(message.SmartDevice));
			if (toRemove == null)
			{
				return;
			}
			if (await RemoveElementsCommand(new object[] { toRemove }))
			{
				message.RemovedAction.Invoke();
			}
		}

		public void ChangeSelectedItem(BaseViewModel viewModel)
		{
			if (viewModel is SmartDeviceViewModel smartDeviceViewModel)
			{
				// IndexOf gives -1 for a view model that is not in the list, which clears the
				// selected index.
				var index = SmartDeviceViewModels.IndexOf(smartDeviceViewModel);
				SelectedIndexSmartDevice = index;
			}
		}

		public void SelectListItem(object item)
		{
			if (item is SmartDeviceViewModel smartDeviceViewModel)
			{
				ChangeSelectedItem(smartDeviceViewModel);
			}
		}

		/// <summary>
		/// The base class is disposed first, then each child view model.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			foreach (var partition in SmartDeviceViewModels)
			{
				partition.Dispose();
			}
		}

		private void CreateObservableCollections()
		{
			SmartDeviceViewModels = new ObservableCollection<SmartDeviceViewModel>();
			SmartDeviceViewModels.CollectionChanged += SmartDeviceViewModels_CollectionChanged;
		}

		/// <summary>
		/// Also called directly with null arguments after each dialog. Replacing the collection
		/// through its setter raises SmartDeviceViewModels only, and this call raises HeaderText as
		/// well.
		/// </summary>
		private void SmartDeviceViewModels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			RaisePropertyChanged(() => SmartDeviceViewModels);
			RaisePropertyChanged(() => HeaderText);
		}

		/// <summary>
		/// Accepts an observable device, a child view model, or a list from a multi-selection. A
		/// one-item list opens that child without changing the selected index, while an empty list
		/// or a longer one clears SelectedSmartDevice.
		/// </summary>
		public async void SetContentCommand(object input)
		{
			if (input == null)
			{
				return;
			}
			if (input is SmartDeviceObservable)
			{
				// An observable device is first mapped to the child that wraps it; an unknown
				// device does nothing.
				var smartDeviceViewModel = SmartDeviceViewModels.SingleOrDefault(s => s.SmartDevice.Equals(input));
				if (smartDeviceViewModel == null)
				{
					return;
				}
				SelectedIndexSmartDevice = SmartDeviceViewModels.IndexOf(smartDeviceViewModel);
				SelectedSmartDevice = smartDeviceViewModel;
				smartDeviceViewModel.ViewAppearing();
				await _navigationService.Navigate(smartDeviceViewModel);
				return;
			}

			if (input is SmartDeviceViewModel viewModel)
			{
				SelectedIndexSmartDevice = SmartDeviceViewModels.IndexOf(viewModel);
				SelectedSmartDevice = viewModel;
				viewModel.ViewAppearing();
				await _navigationService.Navigate(viewModel);
				return;
			}

			var devices = ((IList)input).Cast<BaseViewModel>();

			if (devices.Any())
			{
				if (devices.Count() > 1)
				{
					SelectedSmartDevice = null;
				}
				else
				{
					if (devices.ElementAt(0) is SmartDeviceViewModel smartDeviceViewModel)
					{
						smartDeviceViewModel.ViewAppearing();
						await _navigationService.Navigate(smartDeviceViewModel);
					}
				}
			}
			else
			{
				SelectedSmartDevice = null;
			}
		}

		public override void ViewAppearing()
		{
			// When a list exists with no selection, the first item is selected.
			RemovedItem = true;
			if (SmartDeviceViewModels.Count > 0 && SelectedIndexSmartDevice == -1)
			{
				SelectedIndexSmartDevice = 0;
				SelectedSmartDevice = SmartDeviceViewModels[0];
			}
		}

		/// <summary>
		/// Disposes the children, swaps in a fresh collection and resets the selection, so the old
		/// collection and its handler are left behind. PartitionsChangedMessage then tells
		/// subscribers the list changed.
		/// </summary>
		public void Clear()
		{
			foreach (var partition in SmartDeviceViewModels)
			{
				partition.Dispose();
			}

			CreateObservableCollections();

			SelectedIndexSmartDevice = -1;
			SelectedSmartDevice = null;

			_messenger.Publish(new PartitionsChangedMessage(this));
		}

		private void UpdateSortedCollection()
		{
			// Sorts in ascending node order, then assigns the result as a new collection so that
			// views bound to the property rebind.
			var sorted = SmartDeviceViewModels.OrderBy(d => d.SmartDevice.Node);
			var new_m_ls = new ObservableCollection<SmartDeviceViewModel>();
			foreach (var item in sorted)
			{
				new_m_ls.Add(item);
			}
			SmartDeviceViewModels = new ObservableCollection<SmartDeviceViewModel>(new_m_ls);
			SmartDeviceViewModels.CollectionChanged += SmartDeviceViewModels_CollectionChanged;
		}

		private void Search(SearchMessage message)
		{
			// One group headed by Title is added to the message, even when no child adds a match
			// to it.
			var group = new SearchedElementsGroup
			{
				Header = Title,
			};

			foreach (var element in SmartDeviceViewModels)
			{
				element.Search(this, message, group);
			}

			message.SearchElementsGroups.Add(group);
		}

		/// <summary>
		/// The message is not read, which lets UpdateSmartDevices call this with null. Clear resets
		/// the index to -1, so the ViewAppearing at the end selects the first sorted device.
		/// </summary>
		private void Initialize(NewConfigurationMessage message)
		{
			Clear();

			foreach (var device in _context.ObservableDevice.SmartDevices)
			{
				var deviceObservable = device as SmartDeviceObservable;
				SmartDeviceViewModel smartDeviceViewModel;
				// The device class picks the child view model subclass, and any other class gets
				// the plain SmartDeviceViewModel.
				switch (device.Class)
				{
					case SmartDeviceClass.DoorWindow:
						smartDeviceViewModel = Mvx.IoCProvider.IoCConstruct<SmartDeviceDoorWindowViewModel>();
						break;
					case SmartDeviceClass.Thermostat:
						smartDeviceViewModel = Mvx.IoCProvider.IoCConstruct<SmartDeviceThermostatViewModel>();
						break;
					case SmartDeviceClass.Wallplug:
						smartDeviceViewModel = Mvx.IoCProvider.IoCConstruct<SmartDeviceWallplugViewModel>();
						break;
					case SmartDeviceClass.Dimmer:
						smartDeviceViewModel = Mvx.IoCProvider.IoCConstruct<SmartDeviceDimmerViewModel>();
						break;
					case SmartDeviceClass.PIR:
						smartDeviceViewModel = Mvx.IoCProvider.IoCConstruct<SmartDevicePIRViewModel>();
						break;
					default:
						smartDeviceViewModel = Mvx.IoCProvider.IoCConstruct<SmartDeviceViewModel>();
						break;
				}
				smartDeviceViewModel.Initialize(deviceObservable);
				SmartDeviceViewModels.Add(smartDeviceViewModel);
			}

			UpdateSortedCollection();
			ViewAppearing();
		}

		/// <summary>
		/// Checks run in this order: OSM connection, null input, then busy port. Once the user
		/// confirms, the chosen children are removed locally, and the removal dialog then runs with
		/// their ids even when the input was empty. The method returns true whenever the
		/// confirmation was not cancelled.
		/// </summary>
		public async Task<bool> RemoveElementsCommand(object elements)
		{
			if (CheckForOSMConnection())
			{
				return false;
			}

			if (elements == null)
			{
				return false;
			}

			var modelsCollection = ((IEnumerable)elements).Cast<SmartDeviceViewModel>().ToArray();
			var devicesToRemove = new List<int>();

			// A busy port stops the operation before anything is removed locally.
			if (!IsPortAvilibility())
			{
				return false;
			}

			if (modelsCollection.Length > 0)
			{
				// The confirmation text is built from the number of items, for example 2 for a
				// two-item selection.
				var confirm = DialogAssistant.AskUser(DialogType.RemoveItems, modelsCollection.Length);

				var dialogResult = await _navigationService.Navigate<DialogResult>(confirm);

				if (dialogResult == DialogResult.Cancel)
				{
					return false;
				}
				var previousIndex = SelectedIndexSmartDevice;
				foreach (var smartDeviceViewModel in modelsCollection)
				{
					// Holds the position of the most recently removed item, measured before it was
					// removed, and this drives the selection afterwards.
					previousIndex = SmartDeviceViewModels.IndexOf(smartDeviceViewModel);
					// Each id sent to the dialog is the node plus 10000, so node 5 is sent as
					// 10005.
					devicesToRemove.Add(smartDeviceViewModel.SmartDevice.BaseDevice.Node + 10000);
					smartDeviceViewModel.Dispose();
					SmartDeviceViewModels.Remove(smartDeviceViewModel);
					_context.ObservableDevice.SmartDevices.Remove(smartDeviceViewModel.SmartDevice.BaseDevice);
				}

				RemovedItem = true;

				UpdateSortedCollection();

				if (_smartDeviceViewModels.Count > 0)
				{
					// If the last position was removed, the selection moves back one. With 4 items
					// and index 3 removed, the count becomes 3 and index 2 is selected. Removing
					// index 1 instead selects the item that followed it, now at index 1.
					if (_smartDeviceViewModels.Count == previousIndex)
					{
						previousIndex--;
					}
					SelectedIndexSmartDevice = previousIndex;
				}
				else
				{
					SelectedIndexSmartDevice = -1;
					SelectedSmartDevice = null;
				}
			}

			var viewModelDialog = Mvx.IoCProvider.IoCConstruct<SmartDeviceChangeDialogViewModel>();
			viewModelDialog.Prepare(ConnectionTaskType.RemoveDevices);
			viewModelDialog.DevicesToRemove = devicesToRemove;

			// A null result leaves the list as it is, because UpdateSmartDevices ignores null.
			var newList = await _navigationService.Navigate<ICollection<SmartDevice>>(viewModelDialog);

			UpdateSmartDevices(newList);

			SmartDeviceViewModels_CollectionChanged(null, null);

			return true;
		}

		/// <summary>
		/// Only a No answer stops the reset; every other dialog result goes ahead.
		/// </summary>
		public async void ResetSmartModuleCommand()
		{
			if (CheckForOSMConnection())
			{
				return;
			}

			var question = DialogAssistant.AskUser(DialogType.YesNo);
			question.Title = Resource.ResetSmartModule;
			question.ConfirmationMessage = Resource.SmartModuleResetWarning;

			var dialogResult = await _navigationService.Navigate<DialogResult>(question);

			if (dialogResult == DialogResult.No)
			{
				return;
			}

			if (!IsPortAvilibility())
			{
				return;
			}

			var viewModelDialog = Mvx.IoCProvider.IoCConstruct<SmartDeviceChangeDialogViewModel>();
			viewModelDialog.Prepare(ConnectionTaskType.RemoveDevices);
			// A null removal list under the RemoveDevices task is what sets this apart from
			// removing selected devices.
			viewModelDialog.DevicesToRemove = null;

			var newSmartDevices = await _navigationService.Navigate<ICollection<SmartDevice>>(viewModelDialog);

			// When navigation returns nothing, the list the dialog collected is used instead.
			if (newSmartDevices == null)
			{
				newSmartDevices = viewModelDialog.NewSmartDevices;
			}

			UpdateSmartDevices(newSmartDevices);

			SmartDeviceViewModels_CollectionChanged(null, null);
		}

		/// <summary>
		/// Unlike the other actions, refresh checks only the port, not the OSM connection. When
		/// neither navigation nor the dialog provides a list, a cancellation snackbar is shown and
		/// nothing changes.
		/// </summary>
		public async void RefreshDeviceCommand()
		{
			if (!IsPortAvilibility())
			{
				return;
			}

			var viewModelDialog = Mvx.IoCProvider.IoCConstruct<SmartDeviceChangeDialogViewModel>();
			viewModelDialog.Prepare(ConnectionTaskType.RefreshSmart);
			viewModelDialog.ControlMode = SnapL_ControlPanelMode.Normal;

			var newSmartDevices = await _navigationService.Navigate<ICollection<SmartDevice>>(viewModelDialog);
			if (newSmartDevices == null)
			{
				newSmartDevices = viewModelDialog.NewSmartDevices;
			}
			if (newSmartDevices == null)
			{
				_messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.OperationWasCancelled)));
				return;
			}

			UpdateSmartDevices(newSmartDevices);
			SmartDeviceViewModels_CollectionChanged(null, null);
		}

		public async void UnpairDeviceCommand()
		{
			await StartPairUnpair(SnapL_ControlPanelMode.UnpairSmart);
		}

		public async void PairDeviceCommand()
		{
			await StartPairUnpair(SnapL_ControlPanelMode.PairSmart);
		}

		/// <summary>
		/// The operation counts as successful when the dialog reports a changed device id or
		/// returns an empty list. The child whose serial number matches that id is then selected,
		/// and when no child matches, SelectListItem receives null and does nothing. After the
		/// checks pass, the method returns true whatever the outcome.
		/// </summary>
		private async Task<bool> StartPairUnpair(SnapL_ControlPanelMode mode)
		{
			if (CheckForOSMConnection() || !IsPortAvilibility())
			{
				return false;
			}

			var viewModelDialog = Mvx.IoCProvider.IoCConstruct<SmartDeviceChangeDialogViewModel>();
			viewModelDialog.Prepare(ConnectionTaskType.PairUnpairSmart);
			viewModelDialog.ControlMode = mode;

			var newDevices = await _navigationService.Navigate<ICollection<SmartDevice>>(viewModelDialog);
			if (newDevices == null)
			{
				newDevices = viewModelDialog.NewSmartDevices;
			}

			UpdateSmartDevices(newDevices);
			SmartDeviceViewModels_CollectionChanged(null, null);

			if (viewModelDialog.ChangedDeviceId != 0 || (newDevices != null && newDevices.Count == 0))
			{
				var resource = mode == SnapL_ControlPanelMode.PairSmart
					? Resource.CorrectlyPairedDevice
					: Resource.CorretlyUnpairedDevice;
				_messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.CorrectMessage(resource)));
				var selectedDevice = SmartDeviceViewModels?.FirstOrDefault(sd => sd.SmartDevice.SerialNumber == viewModelDialog.ChangedDeviceId);
				SelectListItem(selectedDevice);
			}
			else
			{
				_messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.OperationWasCancelled)));
			}

			return true;
		}

		/// <summary>
		/// Null leaves both the context and the list as they are. Otherwise the context's devices
		/// are replaced by observables made through the factory, and Initialize then clears and
		/// rebuilds the children from them.
		/// </summary>
		private void UpdateSmartDevices(ICollection<SmartDevice> newDevices)
		{
			if (newDevices == null)
			{
				return;
			}

			Clear();

			_context.ObservableDevice.SmartDevices.Clear();
			foreach (var device in newDevices)
			{
				var newDevice = SmartDeviceObservableFactory.Get(device);
				_context.ObservableDevice.SmartDevices.Add(newDevice);
			}

			Initialize(null);
		}

		/// <summary>
		/// Returns true when the action must stop, after showing the error.
		/// </summary>
		private bool CheckForOSMConnection()
		{
			if (_appConfigurationService.GetConnectionType() == ConnectionType.OsmServer)
			{
				ShowErrorDialog(Resource.SmartActionOsmServerConnectionNotSupported);
				return true;
			}
			return false;
		}

		private void ShowErrorDialog(string message, bool displayConnection = true)
		{
			var ErrorDialogViewModel = Mvx.IoCProvider.IoCConstruct<InfoDialogViewModel>();
			ErrorDialogViewModel.Title = Resource.SmartDevices;
			ErrorDialogViewModel.InfoMessage = message;
			ErrorDialogViewModel.IsError = true;
			ErrorDialogViewModel.DisplayConnectionButton = displayConnection;
			// The dialog is not awaited, so the caller carries on at once.
			_navigationService.Navigate(ErrorDialogViewModel);
		}

		/// <summary>
		/// Returns true when the configuration port is free; when it is busy, an error without the
		/// connection button is shown.
		/// </summary>
		private bool IsPortAvilibility()
		{
			if (_serialPortChecker.IsConfigurationPortInUse)
			{
				ShowErrorDialog(Resource.DeviceIsOccupied, false);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Devices that are not ITalrolorDevice are ignored. The device's smart device list is
		/// cleared, and then each child updates the device from its own state.
		/// </summary>
		public void UpdateContext(IDevice device, bool validates = true)
		{
			var talrolor = device as ITalrolorDevice;
			if (talrolor == null)
			{
				return;
			}

			talrolor?.SmartDevices.Clear();
			foreach (var smartDeviceViewModel in _smartDeviceViewModels)
			{
				smartDeviceViewModel.UpdateContext(device);
				// A negative LineIn means the smart device is bound to no input line, so no input
				// parameters are touched.
				if (smartDeviceViewModel.SmartDevice.BaseDevice is ISmartDeviceInput input && input.LineIn >= 0)
				{
					int index = input.LineIn;

					// The input at that line gets SMART_DEVICE mode without permanent
					// interlocking, and its options are marked disabled. Each change is written
					// back to the configuration through SetParam.
					TalrolorInputMode feature8 = _memoryMapService.GetParam<TalrolorInputMode>(device.Config, index);
					feature8.Mode = InputMode.SMART_DEVICE;
					feature8.IsInterlockingPermanent = false;
					_memoryMapService.SetParam(device.Config, feature8);

					TalrolorInputOptions feature9 = _memoryMapService.GetParam<TalrolorInputOptions>(device.Config, index);
					feature9.IsDisabled = true;
					_memoryMapService.SetParam(device.Config, feature9);
				}
			}
			_logger.Info($"{this} updated context");
		}
	}
}
