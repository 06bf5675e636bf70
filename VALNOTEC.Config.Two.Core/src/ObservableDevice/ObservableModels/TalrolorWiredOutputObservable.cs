/*
 * Observable, editable model of a wired output: id, name, type, duration, emergency flags,
 * bistable flag and partition map, plus Snap section values. The device-taking constructor copies
 * these fields from an ITalrolorOutput, builds a new partition dictionary from the source entries,
 * and keeps the device for name formatting. Display strings are derived from Name and Id, and both
 * setters raise notifications for them. The group defaults to WiredOutput and moves to Output when
 * the device supports wireless sirens without zones. Clone passes this object to OutputFactory.
 */
using Application.Core.Domain.Device;
using Application.Core.Domain.Outputs;
using Application.Core.Interfaces;
using Application.Core.Models;
using VALNOTEC.Config.Two.Core.Models;
using VALNOTEC.Config.Two.Core.Models.ListModels;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Factories;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
    public class TalrolorWiredOutputObservable : MvxNotifyPropertyChanged, ITalrolorOutput, ICloneable, IListItem, IPartitionDisplayer, IGroupedModel
    {
        #region Properties

        #region Private fields

        private ushort _id;

        private string _name;

        private OutputType _type;

        private uint _duration;

        private bool _isEmergencyButtonFire;

        private bool _isEmergencyButtonHelp;

        private bool _isEmergencyButtonPanic;

        private bool _isBistable;

        private IDictionary<short, bool> _partitions;

        private IList<ListItemPartitionModel> _partitionInfo;

        private IDevice _device;

        #endregion

        #region Public properties

        /// <summary>
        /// Holds at most one section per Type as long as entries are added through
        /// AddOrUpdateSection.
        /// </summary>
        public ICollection<SectionValue> SnapLSections { get; set; } =
            new List<SectionValue>();

        /// <summary>
        /// Virtual so that the wireless subclass can also notify OutputZone.
        /// </summary>
        public virtual ushort Id
        {
            get => _id;
            set
            {
                SetProperty(ref _id, value);
                RaisePropertyChanged(() => DisplayName);
                RaisePropertyChanged(() => DisplayNameWithNumber);
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                SetProperty(ref _name, value);
                RaisePropertyChanged(() => DisplayName);
                RaisePropertyChanged(() => DisplayNameWithNumber);
            }
        }

        public OutputType Type
        {
            get => _type;
            set => SetProperty(ref _type, value);
        }

        public uint Duration
        {
            get => _duration;
            set => SetProperty(ref _duration, value);
        }

        public bool IsEmergencyButtonFire
        {
            get => _isEmergencyButtonFire;
            set => SetProperty(ref _isEmergencyButtonFire, value);
        }

        public bool IsEmergencyButtonHelp
        {
            get => _isEmergencyButtonHelp;
            set => SetProperty(ref _isEmergencyButtonHelp, value);
        }

        public bool IsEmergencyButtonPanic
        {
            get => _isEmergencyButtonPanic;
            set => SetProperty(ref _isEmergencyButtonPanic, value);
        }

        public bool IsBistable
        {
            get => _isBistable;
            set => SetProperty(ref _isBistable, value);
        }

        public IDictionary<short, bool> Partitions
        {
            get => _partitions;
            set => SetProperty(ref _partitions, value);
        }

        public IList<ListItemPartitionModel> PartitionInfo
        {
            get => _partitionInfo;
            set => SetProperty(ref _partitionInfo, value);
        }

        #endregion

        public virtual string IconResourceName => "Out";

        /// <summary>
        /// A blank or whitespace-only Name falls back to the device formatter when _device
        /// implements IOutputFormattingDevice, which only the device-taking constructor sets;
        /// otherwise Name is returned as is.
        /// </summary>
        public virtual string DisplayName => !string.IsNullOrEmpty(Name?.Trim())
            ? Name
            : (_device as IOutputFormattingDevice)?.FormatOutputName(this) ?? Name;

        /// <summary>
        /// Id is zero-based but shown one-based, for example Id 0 with name "Pump" gives "1. Pump".
        /// </summary>
        public virtual string DisplayNameWithNumber => $"{Id + 1}. {DisplayName}";

        public override string ToString()
        {
            return DisplayNameWithNumber;
        }

        /// <summary>
        /// The initializer runs for each instance, so the group changes made in
        /// CheckIfDoesntContainZoneNumber affect only this object.
        /// </summary>
        public ModelGroup Group { get; set; } = new ModelGroup()
        {
            GroupId = (int)ViewModels.GroupType.WiredOutput,
            GroupTitle = Application.Core.Utils.Functions.EnumDescriptionToString(ViewModels.GroupType.WiredOutput)
        };


        #endregion

        public TalrolorWiredOutputObservable()
        {
            // The default constructor leaves Partitions as an empty dictionary, never null; the
            // device constructor replaces it.
            Partitions = new Dictionary<short, bool>();
            SnapLSections = new List<SectionValue>();

        }
        public TalrolorWiredOutputObservable(IDevice device, ITalrolorOutput output) : this()
        {
            Id = output.Id;
            Name = Application.Core.Utils.Functions.StringClone(output.Name, false);
            Type = output.Type;
            Duration = output.Duration;
            IsBistable = output.IsBistable;
            // A new dictionary, so edits here leave the source output's own dictionary untouched.
            Partitions = new Dictionary<short, bool>(output.Partitions);
            IsEmergencyButtonFire = output.IsEmergencyButtonFire;
            IsEmergencyButtonHelp = output.IsEmergencyButtonHelp;
            IsEmergencyButtonPanic = output.IsEmergencyButtonPanic;
            // Stored for the DisplayName fallback, which formats a blank name through the device.
            _device = device;
            CheckIfDoesntContainZoneNumber(device);
        }

        /// <summary>
        /// A null device leaves the group as WiredOutput.
        /// </summary>
        private void CheckIfDoesntContainZoneNumber(IDevice device)
        {
            if (device == null)
            {
                return;
            }
            if (device.Properties.Support.WirelessSirenWithoutZones)
            {
                Group.GroupId = (int)ViewModels.GroupType.Output;
                Group.GroupTitle = Application.Core.Utils.Functions.EnumDescriptionToString(ViewModels.GroupType.Output);
            }
        }
        
        #region Snap

        #region Methods

        public void AddOrUpdateSection(SectionValue section)
        {
            // Entries are matched by Type. An existing entry is updated in place with CopyFrom, so
            // anything holding that entry sees the new values. Otherwise the given section object
            // itself is added.
            if (SnapLSections.Any(s => s.Type == section.Type))
            {
                SnapLSections.First(s => s.Type == section.Type).CopyFrom(section);
            }
            else
            {
                SnapLSections.Add(section);
            }
        }

        #endregion

        #endregion

        public virtual object Clone()
        {
            // Returns whatever the factory builds from this observable's current values.
            return OutputFactory.GetTalrolorWiredOutput(this);
        }
    }
}
