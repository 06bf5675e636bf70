/*
 * Wraps a transmitter partition for data-bound editing. The constructor copies a
 * TransmitterPartition's values and resolves its arming input from a list. Setters raise change
 * notices for the derived Number and name properties, and Clone passes the edited state back to
 * the partition factory.
 */
using System;
using System.Collections.Generic;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.Partitions;
using Application.Core.Factories;
using Application.Core.Resources;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Core.Models;
using VALNOTEC.Config.Two.Core.Models.ListModels;


namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
	public class PartitionTransmitterObservable : MvvmCross.ViewModels.MvxNotifyPropertyChanged, System.ComponentModel.INotifyPropertyChanged, Application.Core.Domain.Partitions.ITransmitterPartition, Application.Core.Domain.Partitions.IPartition, System.ICloneable, VALNOTEC.Config.Two.Core.Models.IListItem, VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels.IPartitionDisplayer
	{
		public short Id
		{
			get => _id;
			set
			{
				SetProperty(ref _id, value);
				// Number and the full name are derived from Id, so their bindings are refreshed
				// here.
				RaisePropertyChanged(() => Number);
				RaisePropertyChanged(() => DisplayNameFull);
			}
		}

		public IList<ListItemPartitionModel> PartitionInfo
		{
			get => _partitionInfo;
			set => SetProperty(ref _partitionInfo, value);
		}

		public short Number
		{
			get
			{
				// Id is zero-based and Number one-based: Id 0 shows as 1.
				return (short)(Id + 1);
			}
		}

		public string Name
		{
			get => _name;
			set
			{
				SetProperty(ref _name, value);
				RaisePropertyChanged(() => DisplayName);
				RaisePropertyChanged(() => DisplayNameFull);
			}
		}

		public IInput ArmingInput
		{
			get => _armingInput;
			set
			{
				SetProperty(ref _armingInput, value);
				RaisePropertyChanged(() => ArmingInputName);
			}
		}

		public string IconResourceName
		{
			get
			{
				return "Home";
			}
		}

		public String ArmingInputName
		{
			// Falls back to the localized no-input text when no arming input is set.
			get => ArmingInput?.ToString() ?? Resource.NoArmingInput;
		}


		public string DisplayName
		{
			get
			{
				string result;
				// A null, empty or whitespace-only name counts as unset and gets the default
				// partition name; a non-blank name is returned untrimmed.
				if (!string.IsNullOrEmpty(_name?.Trim()))
				{
					result = _name;
				}
				else
				{
					result = TalrolorPartition.GetDefaultName(_id);
				}
				return result;
			}
		}

		public string DisplayNameFull
		{
			get
			{
				return DisplayName ?? "";
			}
		}

		public short TimeForExit
		{
			get => _timeForExit;
			set => SetProperty(ref _timeForExit, value);
		}

		public short TimeForEntry
		{
			get => _timeForEntry;
			set => SetProperty(ref _timeForEntry, value);
		}

		/// <summary>
		/// Always false; assignments are ignored.
		/// </summary>
		public bool IsDefault
		{
			get
			{
				return false;
			}
			set
			{
			}
		}

		public PartitionTransmitterObservable()
		{
		}

		public PartitionTransmitterObservable(TransmitterPartition partition, IList<IInput> inputs)
		{
			Id = partition.Id;
			Name = Functions.StringClone(partition.Name, false);
			TimeForExit = partition.TimeForExit;
			TimeForEntry = partition.TimeForEntry;
			// ArmingInputNumber is one-based, with 0 meaning no input: number 3 selects inputs[2],
			// and a number past the end of the list throws.
			if (partition.ArmingInputNumber != 0)
			{
				ArmingInput = inputs[(int)partition.ArmingInputNumber - 1];
			}
		}

		public override string ToString()
		{
			return DisplayNameFull;
		}

		public object Clone()
		{
			return PartitionFactory.GetTransmitterPartition(this);
		}

		short _id;
		IList<ListItemPartitionModel> _partitionInfo;
		string _name;
		IInput _armingInput;
		short _timeForExit;
		short _timeForEntry;
	}
}
