/*
 * Holds one wired transmitter output as a bindable model. It covers its partitions, reaction time,
 * the watchdog and connectivity conditions that activate it, an activation phone number and
 * per-input activation states. The two-argument constructor copies these from a domain output and
 * keeps the owning device, which later formats the display name. Clone converts the model back to
 * a domain output through OutputFactory.
 */
using System;
using System.Collections.Generic;

using MvvmCross.ViewModels;

using VALNOTEC.Config.Two.Core.Models;

using Application.Core.Domain.Device;
using Application.Core.Domain.Outputs;
using Application.Core.Factories;

using VALNOTEC.Config.Two.Core.Models.ListModels;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
	public class WiredOutputTransmitterObservable
		: MvxNotifyPropertyChanged, IListItem, ITransmitterWiredOutput, ICloneable
	{
		private ushort _id;
		private IDictionary<short, bool> _partitions;

		private IList<ListItemPartitionModel> _partitionInfo;

		private uint _reactionTime;
		private bool _activateWhenMobileDataWatchdog;
		private bool _activateWhenMobileNetworkWatchdog;
		private bool _activateWhenEthernetWatchdog;
		private bool _activateWhenNoConnectionToServer;
		private bool _activateWhenNoGsmSignal;
		private string _activatePhoneNumber;

		/// <summary>
		/// Set only by the two-argument constructor and used solely to format DisplayName.
		/// </summary>
		private IDevice _device;

		private IList<ActiveOutputByInputStates> _activeOutputByInputStates;

		public virtual ushort Id
		{
			get { return _id; }
			set
			{
				SetProperty(ref _id, value);
				// DisplayName is formatted from this output, so a new Id must refresh it.
				RaisePropertyChanged(() => DisplayName);
			}
		}

		public IDictionary<short, bool> Partitions
		{
			get { return _partitions; }
			set { SetProperty(ref _partitions, value); }
		}

		public IList<ListItemPartitionModel> PartitionInfo
		{
			get { return _partitionInfo; }
			set { SetProperty(ref _partitionInfo, value); }
		}

		public uint ReactionTime
		{
			get { return _reactionTime; }
			set { SetProperty(ref _reactionTime, value); }
		}

		public bool ActivateWhenMobileDataWatchdog
		{
			get { return _activateWhenMobileDataWatchdog; }
			set { SetProperty(ref _activateWhenMobileDataWatchdog, value); }
		}

		public bool ActivateWhenMobileNetworkWatchdog
		{
			get { return _activateWhenMobileNetworkWatchdog; }
			set { SetProperty(ref _activateWhenMobileNetworkWatchdog, value); }
		}

		public bool ActivateWhenEthernetWatchdog
		{
			get { return _activateWhenEthernetWatchdog; }
			set { SetProperty(ref _activateWhenEthernetWatchdog, value); }
		}

		public bool ActivateWhenNoConnectionToServer
		{
			get { return _activateWhenNoConnectionToServer; }
			set { SetProperty(ref _activateWhenNoConnectionToServer, value); }
		}

		public bool ActivateWhenNoGsmSignal
		{
			get { return _activateWhenNoGsmSignal; }
			set { SetProperty(ref _activateWhenNoGsmSignal, value); }
		}

		public string ActivatePhoneNumber
		{
			get { return _activatePhoneNumber; }
			set { SetProperty(ref _activatePhoneNumber, value); }
		}

		/// <summary>
		/// Only a null number counts as inactive; an empty string still makes this true.
		/// </summary>
		public bool IsActivePhoneNumber => _activatePhoneNumber != null;

		/// <summary>
		/// Requires the device given to the two-argument constructor to implement
		/// IOutputFormattingDevice. With the parameterless constructor or another device type, the
		/// cast yields null and reading this throws.
		/// </summary>
		public virtual string DisplayName => (_device as IOutputFormattingDevice).FormatOutputName(this);

		public string IconResourceName => "Out";

		public IList<ActiveOutputByInputStates> ActiveOutputByInputStates
		{
			get { return _activeOutputByInputStates; }
			set { SetProperty(ref _activeOutputByInputStates, value); }
		}

		public override string ToString()
		{
			return DisplayName;
		}

		public WiredOutputTransmitterObservable()
		{
			Partitions = new Dictionary<short, bool>();
		}

		public WiredOutputTransmitterObservable(IDevice device, ITransmitterWiredOutput output)
			: this()
		{
			this.Id = output.Id;
			// Copied into a new dictionary so edits do not reach the source output's partitions.
			this.Partitions = new Dictionary<short, bool>(output.Partitions);

			this.ReactionTime = output.ReactionTime;

			this.ActivateWhenMobileNetworkWatchdog = output.ActivateWhenMobileNetworkWatchdog;
			this.ActivateWhenMobileDataWatchdog = output.ActivateWhenMobileDataWatchdog;
			this.ActivateWhenEthernetWatchdog = output.ActivateWhenEthernetWatchdog;
			this.ActivateWhenNoGsmSignal = output.ActivateWhenNoGsmSignal;
			this.ActivateWhenNoConnectionToServer = output.ActivateWhenNoConnectionToServer;

			this.ActivatePhoneNumber = output.ActivatePhoneNumber;

			// A new list holding the same elements, so adding or removing entries leaves the
			// source list unchanged.
			this.ActiveOutputByInputStates = new List<ActiveOutputByInputStates>(output.ActiveOutputByInputStates);

			// Assigned last, after all property setters have run, so DisplayName is only usable
			// once construction completes.
			_device = device;
		}

		#region ICloneable

		public object Clone()
		{
			return OutputFactory.GetTransmitterWiredOutput(this);
		}

		#endregion
	}
}
