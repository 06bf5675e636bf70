/*
 * Mirrors one partition's settings as bindable properties. The constructor copies them from an
 * ITalrolorPartition, and Clone turns the object back into a domain partition through
 * PartitionFactory. Id and Name feed the computed Number, DisplayName and DisplayNameFull, so
 * their setters also raise changes for those derived values. The copying constructor assigns
 * through the setters, so each copied value raises a change notification while the object is being
 * built.
 */
using System;
using System.Collections.Generic;
using Application.Core.Domain.Partitions;
using VALNOTEC.Config.Two.Core.Models;
using Application.Core.Utils;
using Application.Core.Resources;
using MvvmCross.ViewModels;
using VALNOTEC.Config.Two.Core.Models.ListModels;
using Application.Core.Factories;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
    public class TalrolorPartitionObservable : MvxNotifyPropertyChanged, ITalrolorPartition, IListItem, IPartitionDisplayer
    {
        private short _id;
        private IList<ListItemPartitionModel> _partitionInfo;
        private bool _isDefault;
        private string _name;
        private short _timeForExit;
        private short _alarmTime;
        private bool _isSoundSignallingOfTimeForEntry;
        private bool _isSoundSignallingOfTimeForExit;
        private bool _isAutoArmingTime;
        private TimeSpan _autoArmingTime;
        private bool _isAutoDisarmingTime;
        private TimeSpan _autoDisarmingTime;

        public short Id 
        { 
            get => _id; 
            set
            {
                SetProperty (ref _id, value);
                // Number and DisplayNameFull are both derived from Id, so they are raised
                // alongside it.
                RaisePropertyChanged (() => Number);
                RaisePropertyChanged(() => DisplayNameFull);
            }
        }

        public IList<ListItemPartitionModel> PartitionInfo 
        { 
            get => _partitionInfo;
            set => SetProperty(ref _partitionInfo, value);
        }
        /// <summary>
        /// Id is zero-based and Number is the one-based value shown to users: Id 0 gives Number 1.
        /// The sum is an int and is cast back to short.
        /// </summary>
        public short Number { get => (short)(Id + 1); }
        public string Name 
        {
            get => _name;
            set 
            {
                SetProperty(ref _name, value);
                RaisePropertyChanged (() => DisplayName);
                RaisePropertyChanged(() => DisplayNameFull);
            }
        }

        public string IconResourceName => "Home";
        /// <summary>
        /// A null, empty or whitespace-only name falls back to TalrolorPartition.GetDefaultName for
        /// this Id. Any other name is returned as stored, without trimming.
        /// </summary>
        public string DisplayName => string.IsNullOrEmpty(_name?.Trim()) ? TalrolorPartition.GetDefaultName(_id) : _name;
        /// <summary>
        /// Example: Id 2 and Name "Garage" give "3. Garage".
        /// </summary>
        public string DisplayNameFull => $"{Number}. {DisplayName}";
        
        public bool IsDefault 
        { 
            get => _isDefault;
            set => SetProperty(ref _isDefault, value); 
        }

        public string DefaultText => Resource.ForNewDevicesAndUsers;

        public short TimeForExit 
        {
            get => _timeForExit;
            set => SetProperty(ref _timeForExit, value);
        }

        public short AlarmTime
        {
            get => _alarmTime;
            set => SetProperty(ref _alarmTime, value);
        }

        public bool IsSoundSignallingOfTimeForEntry 
        { 
            get => _isSoundSignallingOfTimeForEntry;
            set => SetProperty(ref _isSoundSignallingOfTimeForEntry, value); 
        }

        public bool IsSoundSignallingOfTimeForExit 
        { 
            get => _isSoundSignallingOfTimeForExit;
            set => SetProperty(ref _isSoundSignallingOfTimeForExit, value); 
        }

        public bool IsAutoArmingTime 
        {
            get => _isAutoArmingTime;
            set => SetProperty(ref _isAutoArmingTime, value); 
        }

        public TimeSpan AutoArmingTime 
        { 
            get => _autoArmingTime;
            set => SetProperty(ref _autoArmingTime, value); 
        }
 
        public bool IsAutoDisarmingTime 
        { 
            get => _isAutoDisarmingTime;
            set => SetProperty(ref _isAutoDisarmingTime, value); 
        }

        public TimeSpan AutoDisarmingTime 
        { 
            get => _autoDisarmingTime;
            set => SetProperty(ref _autoDisarmingTime, value); 
        } 

        /// <summary>
        /// Leaves every field at its default: Id 0, null Name and PartitionInfo, zero times and
        /// false flags.
        /// </summary>
        public TalrolorPartitionObservable() { }

        public TalrolorPartitionObservable(ITalrolorPartition partition)
        {
            Id = partition.Id;
            // Name passes through StringClone. PartitionInfo is not taken from the source and
            // stays null until it is set.
            Name = partition.Name.StringClone();
            IsDefault = partition.IsDefault;
            TimeForExit = partition.TimeForExit;
            AlarmTime = partition.AlarmTime;
            IsSoundSignallingOfTimeForEntry = partition.IsSoundSignallingOfTimeForEntry;
            IsSoundSignallingOfTimeForExit = partition.IsSoundSignallingOfTimeForExit;
            IsAutoArmingTime = partition.IsAutoArmingTime;
            AutoArmingTime = partition.AutoArmingTime;
            IsAutoDisarmingTime = partition.IsAutoDisarmingTime;
            AutoDisarmingTime = partition.AutoDisarmingTime;
        }

        public override string ToString() => DisplayNameFull;

        /// <summary>
        /// Returns whatever PartitionFactory.GetPartition builds from this object, typed as object.
        /// </summary>
        public object Clone() => PartitionFactory.GetPartition(this);
    }
}
