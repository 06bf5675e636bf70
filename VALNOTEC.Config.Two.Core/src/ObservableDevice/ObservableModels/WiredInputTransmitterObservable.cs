/*
 * Holds one wired transmitter input as a bindable model for editing and list display, raising
 * change notifications for each setting. It is either created empty or copied from any
 * ITransmitterWiredInput, and Clone turns it back into a domain input through InputFactory. Arming
 * status and the named-lines flag are not stored. They are read from the IDataContext resolved at
 * construction, so they reflect the device state at the moment they are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using MvvmCross;
using MvvmCross.ViewModels;

using VALNOTEC.Config.Two.Core.Models;

using Application.Core.DataContext;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.Partitions;
using Application.Core.Factories;
using Application.Core.Resources;
using Application.Core.Utils;
using Application.Core.Domain.Outputs;

using VALNOTEC.Config.Two.Core.Models.ListModels;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
	public class WiredInputTransmitterObservable
		: MvxNotifyPropertyChanged, IListItem, ITransmitterWiredInput, ICloneable
	{
		private short _id;
		private string _name;

		private InputMode _mode;
		private InputResponseType _responseType;
		private uint _sensitivity;
		private bool _isInterlocking;
		private uint _interlockingViolations;
		private uint _interlockingPeriod;
		private IDictionary<short, bool> _partitions;
		private IList<ListItemPartitionModel> _partitionInfo;

		private bool _isLocked;

		/// <summary>
		/// Recomputed on every access. It finds the first partition whose ArmingInput has this
		/// input's Id, or null when no partition is armed by this input.
		/// </summary>
		private IPartition _armingPartition => _context.ObservableDevice.Partitions.FirstOrDefault(e => e is PartitionTransmitterObservable && (((e as PartitionTransmitterObservable).ArmingInput != null) && ((e as PartitionTransmitterObservable).ArmingInput.Id == Id)));

		private readonly IDataContext _context;

		public short Id
		{
			get { return _id; }
			set
			{
				// DisplayName falls back to a name built from Id, so bindings must be told it
				// changed too.
				SetProperty(ref _id, value);
				RaisePropertyChanged(() => DisplayName);
			}
		}

		public string Name
		{
			get { return _name; }
			set
			{
				SetProperty(ref _name, value);
				RaisePropertyChanged(() => DisplayName);
			}
		}

		public InputMode Mode
		{
			get { return _mode; }
			set
			{
				SetProperty(ref _mode, value);
				RaisePropertyChanged(() => DisplayMode);
			}
		}

		public InputResponseType ResponseType
		{
			get { return _responseType; }
			set
			{
				// Bindings on IsLocked are notified alongside the response type so that they
				// re-read it.
				SetProperty(ref _responseType, value);
				RaisePropertyChanged(() => IsLocked);
			}
		}

		public uint Sensitivity
		{
			get { return _sensitivity; }
			set { SetProperty(ref _sensitivity, value); }
		}

		public string DisplayMode => Functions.EnumDescriptionToString(Mode);

		public bool IsInterlocking
		{
			get { return _isInterlocking; }
			set { SetProperty(ref _isInterlocking, value); }
		}

		public uint InterlockingViolations
		{
			get { return _interlockingViolations; }
			set { SetProperty(ref _interlockingViolations, value); }
		}

		public uint InterlockingDuration
		{
			get { return _interlockingPeriod; }
			set { SetProperty(ref _interlockingPeriod, value); }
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

		public bool IsArmingInput => _armingPartition != null;

		public string ArmingInputText
		{
			// Partition ids are zero-based, but the text is one-based: partition Id 2 gives "3" in
			// place of "{0}".
			get { if (!this.IsArmingInput) { return String.Empty; } return Resource.ArmingPartitionTemplate.Replace("{0}", (_armingPartition.Id + 1).ToString()); }
		}

		public bool SupportNamedLines
		{
			get { return _context.CurrentContext.Properties.Support.NamedLines; }
		}

		public string IconResourceName => "In";

		public string DisplayName
		{
			get
			{
				// A null, empty or whitespace-only Name falls back to the default template with a
				// one-based number, e.g. Id 0 shows as input 1. Otherwise Name is returned
				// untrimmed.
				return string.IsNullOrEmpty(Name?.Trim()) ? String.Format(Resource.InputDefaultNameTemplate, Id + 1) : Name;
			}
		}

		public override string ToString()
		{
			return DisplayName;
		}

		public bool IsLocked
		{
			get { return _isLocked; }
			set { SetProperty(ref _isLocked, value); }
		}

		public WiredInputTransmitterObservable()
		{
			// The IoC container must have IDataContext registered before any instance is created,
			// including through the copy constructor.
			_context = Mvx.IoCProvider.Resolve<IDataContext>();

			Partitions = new Dictionary<short, bool>();
		}

		public WiredInputTransmitterObservable(ITransmitterWiredInput input)
			: this()
		{
			this.Id = input.Id;
			this.Name = Functions.StringClone(input.Name, false);
			this.Mode = input.Mode;
			// A new dictionary is built so toggling partitions here does not alter the source
			// input's dictionary. PartitionInfo is not set by this constructor.
			this.Partitions = new Dictionary<short, bool>(input.Partitions);
			this.Sensitivity = input.Sensitivity;

			this.IsInterlocking = input.IsInterlocking;
			this.InterlockingDuration = input.InterlockingDuration;
			this.InterlockingViolations = input.InterlockingViolations;
			this.ResponseType = input.ResponseType;

			this.IsLocked = input.IsLocked;
		}

		public virtual object Clone()
		{
			return InputFactory.GetTransmitterWiredInput(this);
		}
	}
}
