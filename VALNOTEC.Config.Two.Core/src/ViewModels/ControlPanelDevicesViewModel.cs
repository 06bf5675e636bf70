/*
 * Keeps three keyed lists of zones, outputs and partitions in step with the monitor events a
 * control panel sends. A device-info message first sets the device model; only once a blank device
 * exists for it are multi-status events handled. Each such event runs in two passes: the first
 * adds or removes list items from the "used" packages or the device counts, and the second writes
 * alarm, tamper, lock, service, malfunction, output and partition states onto the items already
 * present. Any item whose visible data changed is reported through the list's DeviceEdited
 * callback, so a view can redraw just that row.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MvvmCross;

using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using MvvmCross.Commands;

using Resource = Application.Core.Resources.Resource;
using Application.Core.Models;
using Application.Core.Domain;
using Application.Core.Factories;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Domain.Device;
using Application.Core.Domain.Monitor;
using Application.Core.Domain.Monitor.MonitorEvents.Packages;
using Application.Core.Domain.Monitor.MonitorEvents;
using Application.Core.Domain.Outputs;
using Application.Core.Domain.Partitions;

using VALNOTEC.Config.Two.Core.Models;
using VALNOTEC.Config.Two.Core.Messages;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
	/// <summary>
	/// Headers and the empty flag depend on the current device, so views bind to them as well as to
	/// the three lists.
	/// </summary>
	public class ControlPanelDevicesViewModel : BaseViewModel
	{
		#region Fields

		/// <summary>
		/// Each list is keyed by the element's zero-based number taken from the panel's packages.
		/// </summary>
		private SortedObservableCollection<byte, MonitorDeviceItem> _zones;
		private SortedObservableCollection<byte, MonitorOutputItem> _outputs;
		private SortedObservableCollection<byte, MonitorPartitionItem> _partitions;
		/// <summary>
		/// The last device type that was not None, kept so a repeated info message with the same
		/// type does not rebuild the blank device.
		/// </summary>
		private DeviceType _currentDeviceType;
		private IDevice _currentDevice;
		/// <summary>
		/// Support flags of the current blank device; they choose between the used-element masks
		/// and the fixed device counts.
		/// </summary>
		private DeviceSupportedProperties _support;

		#endregion

		#region Properties

		public SortedObservableCollection<byte, MonitorDeviceItem> Zones
		{
			get
			{
				return _zones;
			}
			private set
			{
				SetProperty(ref _zones, value);
				RaisePropertyChanged(() => AllCollectionsEmpty);
			}
		}


		public SortedObservableCollection<byte, MonitorOutputItem> Outputs
		{
			get
			{
				return _outputs;
			}

			private set
			{
				SetProperty(ref _outputs, value);
				RaisePropertyChanged(() => AllCollectionsEmpty);
			}
		}

		public SortedObservableCollection<byte, MonitorPartitionItem> Partitions
		{
			get
			{
				return _partitions;
			}

			private set
			{
				SetProperty(ref _partitions, value);
				RaisePropertyChanged(() => AllCollectionsEmpty);
			}
		}

		public string InputsHeader
		{
			get
			{
				if (_currentDevice is TransmitterDevice)
				{
					return Resource.WiredInputs;
				}
				else
				{
					return Resource.DevicesWithZones;
				}
			}
		}

		public string OutputsHeader
		{
			get
			{
				// With no device yet, the null check falls through to true, so the plain outputs
				// header is shown.
				if (_currentDevice?.Properties.Support.WirelessSirenWithoutZones ?? true)
				{
					return Resource.Outputs;
				}
				else
				{
					return Resource.WiredOutputs;
				}
			}
		}

		public bool AllCollectionsEmpty
		{
			get
			{
				// True only when all three lists are empty, e.g. 0 partitions, 0 outputs and 0
				// zones.
				return (Partitions.Count + Outputs.Count + Zones.Count) == 0;
			}
		}

		#endregion

		#region Constructors

		public ControlPanelDevicesViewModel()
		{
			Zones = new SortedObservableCollection<byte, MonitorDeviceItem>();
			Partitions = new SortedObservableCollection<byte, MonitorPartitionItem>();
			Outputs = new SortedObservableCollection<byte, MonitorOutputItem>();

			// Any add, remove or clear on a list re-raises every property, so the headers and
			// AllCollectionsEmpty follow the list contents.
			Zones.CollectionChanged += (s, e) => RaiseAllPropertiesChanged();
			Partitions.CollectionChanged += (s, e) => RaiseAllPropertiesChanged();
			Outputs.CollectionChanged += (s, e) => RaiseAllPropertiesChanged();

			// Monitor events are handled on the main thread because they change bound lists; the
			// device-info handler is not marshalled here and only sets fields.
			_subscriptionTokens.Add(_messenger.SubscribeOnMainThread<ReceivedMonitorEventMessage>(Update, MvxReference.Strong));
			_subscriptionTokens.Add(_messenger.Subscribe<ReceivedDeviceBasicInfoMessage>(ReceivedDeviceBasicInfo, MvxReference.Strong));
		}

		#endregion

		#region Public methods

		private void ReceivedDeviceBasicInfo(ReceivedDeviceBasicInfoMessage message)
		{
			// Type None and an unchanged type are both ignored, so the current device and its
			// support flags stay as they are.
			if (_currentDeviceType != message.Type && message.Type != DeviceType.None)
			{
				_currentDeviceType = message.Type;

				_currentDevice = DeviceFactory.GetBlankDevice(_currentDeviceType);

				// If the factory gives no device, _currentDevice becomes null and Update skips
				// every event, while _support keeps the flags of the earlier device.
				if (_currentDevice != null)
				{
					_support = _currentDevice.Properties.Support;
				}
			}
		}

		private void Update(ReceivedMonitorEventMessage message)
		{
			if (message.MonitorEvent is MultiStatusMonitorEvent monitorEventMultiStatus && _currentDevice != null)
			{
				// Used elements must be updated before status, so items created by this event get
				// their states in the same call.
				UpdateUsedElements(monitorEventMultiStatus);
				UpdateElementsStatus(monitorEventMultiStatus);

				RaisePropertyChanged(() => AllCollectionsEmpty);
			}
		}

		public void Clear()
		{
			Zones.Clear();
			Outputs.Clear();
			Partitions.Clear();
		}

		#endregion

		#region Private methods

		private void UpdateUsedElements(MultiStatusMonitorEvent monitorEventMultiStatus)
		{
			// Support is copied onto the zone packages first, before UpdateUsedZones hands those
			// packages to zone items.
			UpdateDevice(monitorEventMultiStatus.Packages);
			UpdateUsedZones(monitorEventMultiStatus.Packages);
			UpdateUsedOutputs(monitorEventMultiStatus.Packages);
			UpdateUsedPartitions(monitorEventMultiStatus.Packages);
		}

		private void UpdateElementsStatus(MultiStatusMonitorEvent monitorEventMultiStatus)
		{
			UpdateZonesStatus(monitorEventMultiStatus);
			UpdateZonesAdditionalStatus(monitorEventMultiStatus);
			UpdateOutputsStatus(monitorEventMultiStatus);
			UpdatePartitionsStatus(monitorEventMultiStatus);
		}

		private void UpdatePartitionsStatus(MultiStatusMonitorEvent monitorEventMultiStatus)
		{
			var partitionStatusPackage = monitorEventMultiStatus.Packages.FirstOrDefault(p => p is PartitionStatusMultiStatusPackage) as PartitionStatusMultiStatusPackage;
			UpdatePartitionStatus(partitionStatusPackage);
		}

		private void UpdateOutputsStatus(MultiStatusMonitorEvent monitorEventMultiStatus)
		{
			var outputAlarmStatusPackage = monitorEventMultiStatus.Packages.FirstOrDefault(p => p is OutputAlarmsMultiStatusPackage) as OutputAlarmsMultiStatusPackage;
			UpdateOutputStatus(outputAlarmStatusPackage);
		}

		private void UpdateZonesAdditionalStatus(MultiStatusMonitorEvent monitorEventMultiStatus)
		{
			var serviceStatusPackage = monitorEventMultiStatus.Packages.FirstOrDefault(p => p is ServiceMultiStatusPackage) as ServiceMultiStatusPackage;
			var malfunctionStatusPackage = monitorEventMultiStatus.Packages.FirstOrDefault(p => p is MalfunctionMultiStatusPackage) as MalfunctionMultiStatusPackage;

			// Both packages are needed; if either is missing, no zone's service or malfunction
			// state changes in this event.
			if (serviceStatusPackage != null && malfunctionStatusPackage != null)
			{
				foreach (var key in Zones.Keys)
				{
					// Each array is bounds-checked on its own, so a short malfunction array still
					// lets service state be set for the same key.
					if (key < malfunctionStatusPackage.DevicesMalfunction.Length)
					{
						Zones[key].SetAdditionalState(MonitorDeviceExtraState.Malfunction, malfunctionStatusPackage.DevicesMalfunction[key]);
					}

					if (key < serviceStatusPackage.DevicesService.Length)
					{
						Zones[key].SetAdditionalState(MonitorDeviceExtraState.Service, serviceStatusPackage.DevicesService[key]);
					}
				}
			}
		}

		private void UpdateZonesStatus(MultiStatusMonitorEvent monitorEventMultiStatus)
		{
			var alarmsStatusPackage = monitorEventMultiStatus.Packages.FirstOrDefault(p => p is AlarmsMultiStatusPackage) as AlarmsMultiStatusPackage;
			var tamperStatusPackage = monitorEventMultiStatus.Packages.FirstOrDefault(p => p is TamperMultiStatusPackage) as TamperMultiStatusPackage;
			var lockStatusPackage = monitorEventMultiStatus.Packages.FirstOrDefault(p => p is LockMultiStatusPackage) as LockMultiStatusPackage;

			// All three packages are needed; a zone is updated only when its key falls inside all
			// three arrays.
			if (alarmsStatusPackage != null && tamperStatusPackage != null && lockStatusPackage != null)
			{
				foreach (var key in Zones.Keys)
				{
					var zone = Zones[key];
					// A snapshot taken before the change is compared afterwards, so DeviceEdited
					// fires only for zones whose shown data differ.
					var basicState = GetZoneBasicInfo(zone);

					if (key < alarmsStatusPackage.DevicesAlarmed.Length && key < tamperStatusPackage.DevicesTampered.Length && key < lockStatusPackage.DevicesLocked.Length)
					{
						zone.GetStateFromPackages(alarmsStatusPackage.DevicesAlarmed[key], tamperStatusPackage.DevicesTampered[key], lockStatusPackage.DevicesLocked[key]);
						CheckIfZoneBasicInfoWasChanged(zone, key, basicState);
					}
				}
			}
		}

		private void UpdateDevice(ICollection<MultiStatusPackage> packages)
		{
			var zoneStatusPackages = packages.OfType<ZoneStatusMultiStatusPackage>();
			foreach (var package in zoneStatusPackages)
			{
				package.Support = _currentDevice.Properties.Support;
			}
		}

		private void UpdateUsedZones(ICollection<MultiStatusPackage> packages)
		{
			// In packed mode the packages carry no usable zone number, so numbers are assigned in
			// arrival order: the first package becomes zone 0, the next zone 1.
			if (_currentDevice != null && _support.ControlPanelMultiStatusZoneStatusPacked)
			{
				byte i = 0;
				foreach (var package in packages.OfType<ZoneStatusMultiStatusPackage>())
				{
					package.ZoneNumber = i++;
					UpdateZoneMultiStatus(package);
				}
			}
			else if (_currentDevice is TransmitterDevice deviceTransmiter)
			{
				// For a transmitter, the zone list is rebuilt only when its size differs from the
				// wired input count. Each zone shows a 1-based number, so id 0 is displayed as
				// "1".
				if (Zones.Count != deviceTransmiter.Counts.WiredInputs)
				{
					Zones.Clear();
					for (byte i = 0; i < deviceTransmiter.Counts.WiredInputs; i++)
					{
						var zone = Mvx.IoCProvider.IoCConstruct<MonitorDeviceItem>();
						zone.Id = i;
						zone.DisplayedNumber = $"{i + 1}";

						Zones.Add(i, zone);
					}
				}
			}
			else
			{
				var zoneStatusMultistatusPackages = packages.Where(p => p is ZoneStatusMultiStatusPackage).Select(p => p as ZoneStatusMultiStatusPackage);
				foreach (var package in zoneStatusMultistatusPackages)
				{
					UpdateZoneMultiStatus(package);
				}
			}
		}

		private void UpdatePartitionStatus(PartitionStatusMultiStatusPackage partitionStatusPackage)
		{
			if (partitionStatusPackage != null)
			{
				foreach (var partitionId in Partitions.Keys)
				{
					var partition = Partitions[partitionId];
					var basicInfo = GetPartitionBasicInfo(partition);

					// Only partitions whose id is inside the package's state array are updated;
					// the others keep their previous state.
					if (partitionId < partitionStatusPackage.Partitions.Count())
					{
						Partitions[partitionId].State = partitionStatusPackage.Partitions[partitionId];
						CheckIfPartitionBasicInfoWasChanged(partition, basicInfo);
					}
				}
			}
		}

		private void UpdateOutputStatus(OutputAlarmsMultiStatusPackage outputAlarmStatusPackage)
		{
			if (outputAlarmStatusPackage != null)
			{
				foreach (var outputId in Outputs.Keys)
				{
					var output = Outputs[outputId];
					var basicInfo = GetOutputBasicInfo(output);
					if (outputId < outputAlarmStatusPackage.OutputsAlarmed.Count())
					{
						output.State = outputAlarmStatusPackage.OutputsAlarmed[outputId] ? OutputState.On : OutputState.Off;
						CheckIfOutputBasicInfoWasChanged(output, outputId, basicInfo);
					}
				}

				// Zones that show an output number take the alarm flag of that 1-based output:
				// OutputNumber 3 reads OutputsAlarmed[2]. A set flag turns the zone On, and a
				// clear flag leaves its state unchanged.
				foreach (var zoneId in Zones.Keys)
				{
					var zone = Zones[zoneId];
					if (zone.DisplayOutputNumber)
					{
						zone.State = outputAlarmStatusPackage.OutputsAlarmed[zone.OutputNumber - 1]
							? MonitorDeviceState.On
							: zone.State;
					}
				}
			}
		}

		private void UpdateUsedPartitions(ICollection<MultiStatusPackage> packages)
		{
			// When the flag is set, the used-partitions mask both adds and removes partitions; a
			// missing mask package leaves the list as it is.
			if (_support.UsingUsedOutputsInMultiStatus)
			{
				var usedPartitions = packages.FirstOrDefault(p => p is UsedPartitionsMultiStatusPackage) as UsedPartitionsMultiStatusPackage;
				if (usedPartitions != null)
				{
					for (byte id = 0; id < usedPartitions.Partitions.Length; id++)
					{
						if (usedPartitions.Partitions[id])
						{
							if (!Partitions.ContainsKey(id))
							{
								var partition = Mvx.IoCProvider.IoCConstruct<MonitorPartitionItem>();
								partition.Id = id;
								Partitions.Add(id, partition);
							}
						}
						else
						{
							Partitions.Remove(id);
						}
					}
				}
			}
			else
			{
				// Without the mask, partitions 0 up to the device count minus one are added if
				// absent, and none are removed.
				for (byte id = 0; id < _currentDevice.Counts.Partitions; id++)
				{
					if (!Partitions.ContainsKey(id))
					{
						var partition = Mvx.IoCProvider.IoCConstruct<MonitorPartitionItem>();
						partition.Id = id;
						Partitions.Add(id, partition);
					}
				}
			}
		}

		private void UpdateUsedOutputs(ICollection<MultiStatusPackage> packages)
		{
			if (_support.UsingUsedOutputsInMultiStatus)
			{
				var usedOutputs = packages.FirstOrDefault(p => p is UsedOutputsMultiStatusPackage) as UsedOutputsMultiStatusPackage;
				if (usedOutputs != null)
				{
					for (byte id = 0; id < usedOutputs.Outputs.Length; id++)
					{
						if (usedOutputs.Outputs[id])
						{
							if (!Outputs.ContainsKey(id))
							{
								var output = Mvx.IoCProvider.IoCConstruct<MonitorOutputItem>();
								output.Id = id;
								Outputs.Add(id, output);
							}
						}
						else
						{
							Outputs.Remove(id);
						}
					}
				}
			}
			else
			{
				// Wireless outputs are counted only when the device treats wireless sirens as
				// outputs: 4 wired plus 2 wireless gives ids 0 to 5, otherwise ids 0 to 3.
				var count = _currentDevice.Counts.WiredOutputs + (_support.WirelessSirenWithoutZones ? _currentDevice.Counts.WirelessOutputs : 0);
				for (byte id = 0; id < count; id++)
				{
					if (!Outputs.ContainsKey(id))
					{
						var output = Mvx.IoCProvider.IoCConstruct<MonitorOutputItem>();
						output.Id = id;
						Outputs.Add(id, output);
					}
				}
			}
		}

		private void UpdateZoneMultiStatus(ZoneStatusMultiStatusPackage zoneStatusPackage)
		{
			if (zoneStatusPackage != null)
			{
				var zoneId = zoneStatusPackage.ZoneNumber;
				// A zone not yet in the list is added only if it is in use. A zone already in the
				// list is removed when it becomes unused, or otherwise gets the new package and is
				// checked for visible changes.
				if (!Zones.ContainsKey(zoneId))
				{
					if (!IsReallyUnusedDevice(zoneStatusPackage))
					{
						var zone = Mvx.IoCProvider.IoCConstruct<MonitorDeviceItem>();
						zone.Package = zoneStatusPackage;

						Zones.Add(zoneId, zone);
					}
				}
				else
				{
					if (IsReallyUnusedDevice(zoneStatusPackage))
					{
						Zones.Remove(zoneId);
					}
					else
					{
						var zone = Zones[zoneId];
						var basicInfo = GetZoneBasicInfo(zone);
						zone.Package = zoneStatusPackage;

						CheckIfZoneBasicInfoWasChanged(zone, zoneId, basicInfo);
					}
				}

				// Raised once per package so bindings on the Zones property refresh even when no
				// item was added or removed.
				RaisePropertyChanged(() => Zones);
			}
		}

		/// <summary>
		/// Немає розширюючого модуля або виробу в сумісному режимі типу Sper6A
		/// </summary>
		private bool IsReallyUnusedDevice(ZoneStatusMultiStatusPackage package)
		{
			// Unused mode counts, and so does transmitter mode with serial number 0.
			return (package.ZoneMode == ZoneStatusZoneMode.Unused) ||
						(package.ZoneMode == ZoneStatusZoneMode.Transmitter && package.SerialNumber == 0);
		}

		private ZoneBasicInfo GetZoneBasicInfo(MonitorDeviceItem monitorDeviceItem)
		{
			return new ZoneBasicInfo
			{
				State = monitorDeviceItem.FullState,
				SignalStrengthText = monitorDeviceItem.SignalStrengthText,
				DisplayedNumber = monitorDeviceItem.DisplayedNumber,
				IconResourceName = monitorDeviceItem.IconResourceName
			};
		}

		private void CheckIfZoneBasicInfoWasChanged(MonitorDeviceItem monitorDeviceItem, int index, ZoneBasicInfo old)
		{
			// Only state, signal text, displayed number and icon are compared; other changes to
			// the item do not trigger DeviceEdited.
			if (monitorDeviceItem.FullState != old.State
			 || monitorDeviceItem.SignalStrengthText != old.SignalStrengthText
			 || monitorDeviceItem.DisplayedNumber != old.DisplayedNumber
			 || monitorDeviceItem.IconResourceName != old.IconResourceName)
			{
				// For zones the byte key is passed as the index.
				Zones.DeviceEdited?.Invoke(index);
			}
		}

		private class ZoneBasicInfo
		{
			public MonitorDeviceState State { get; set; }
			public string SignalStrengthText { get; set; }
			public string DisplayedNumber { get; set; }
			public string IconResourceName { get; set; }
		}

		private OutputBasicInfo GetOutputBasicInfo(MonitorOutputItem monitorOutputItem)
		{
			return new OutputBasicInfo
			{
				State = monitorOutputItem.State,
			};
		}

		private void CheckIfOutputBasicInfoWasChanged(MonitorOutputItem monitorOutputItem, int index, OutputBasicInfo old)
		{
			if (monitorOutputItem.State != old.State)
			{
				// For outputs the output id is passed as the index.
				Outputs.DeviceEdited?.Invoke(index);
			}
		}

		private class PartitionBasicInfo
		{
			public PartitionState State { get; set; }
		}

		private class OutputBasicInfo
		{
			public OutputState State { get; set; }
		}

		private PartitionBasicInfo GetPartitionBasicInfo(MonitorPartitionItem monitorPartitionItem)
		{
			return new PartitionBasicInfo
			{
				State = monitorPartitionItem.State,
			};
		}

		private void CheckIfPartitionBasicInfoWasChanged(MonitorPartitionItem monitorPartitionItem, PartitionBasicInfo old)
		{
			var id = monitorPartitionItem.Id;
			if (monitorPartitionItem.State != old.State)
			{
				// Unlike zones and outputs, partitions report a position rather than a key. The
				// loop steps through positions 0 to Count minus 1 with the int indexer, and
				// reports the first position whose item Id matches. If no item matches, nothing is
				// raised.
				var counter = 0;
				var done = false;
				while (!done && counter < Partitions.Count)
				{
					if (Partitions[counter].Id == id)
					{
						Partitions.DeviceEdited?.Invoke(counter);
						done = true;
					}
					else
					{
						counter++;
					}
				}
			}
		}

		#endregion
	}
}
