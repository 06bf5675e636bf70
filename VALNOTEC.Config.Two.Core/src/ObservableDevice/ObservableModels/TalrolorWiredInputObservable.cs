/*
 * Bindable model of one wired input's settings. It is copied from an ITalrolorInput and turned
 * back into a domain input through InputFactory in Clone. The setters for Id, Name, Mode,
 * ResponseType and Delay raise changes for the display strings derived from them, so views showing
 * names, mode text or the response description refresh. Display text is localized through
 * Resource, and the numbered name switches to a NamedLine label when the current device in the
 * data context reports support for named lines. Section values are kept per type through
 * AddOrUpdateSection, and the wireless input classes build on this class.
 */
using System;
using System.Collections.Generic;
using Application.Core.DataContext;
using Application.Core.Domain.Inputs;
using Application.Core.Domain.Snap.Packets;
using Application.Core.Factories;
using Application.Core.Interfaces;
using Application.Core.Utils;
using Application.Core.Resources;
using Application.Core.Models;
using VALNOTEC.Config.Two.Core.Models;
using VALNOTEC.Config.Two.Core.Models.ListModels;
using MvvmCross;
using MvvmCross.ViewModels;
using VALNOTEC.Config.Two.Core.ViewModels;
using System.Linq;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
    public class TalrolorWiredInputObservable : MvxNotifyPropertyChanged, ITalrolorInput, IListItem, IPartitionDisplayer, IGroupedModel
    {
        private short _id;
        private string _name;
        private InputMode _mode;
        private InputResponseType _responseType;
        private bool _isInterlocking;
        private byte _interlockingDisruptions;
        private uint _sensitivity;
        private bool _isInterlockingPermanent;
        private bool _isInterlockingAfterTimeForExit;
        private uint _delay;
        private bool _isAlarmAfterTimeForExit;
        private bool _isIgnoreDuringArming;
        private bool _isChime;
        /// <summary>
        /// Partition flags keyed by partition id. Both constructors start from a new dictionary, so
        /// the source input's dictionary instance is never held here.
        /// </summary>
        private IDictionary<short, bool> _partitions;
        private IList<ListItemPartitionModel> _partitionInfo;
        private bool _isLocked;


        public short Id
        {
            get => _id;
            set
            {
                SetProperty(ref _id, value);
                RaisePropertyChanged (() => DisplayName);
                RaisePropertyChanged(() => DisplayNameWithNumber);
            }
        }
        public string Name
        {
            get => _name;
            set
            {
                SetProperty(ref _name, value);
                RaisePropertyChanged (() => DisplayName);
                RaisePropertyChanged(() => DisplayNameWithNumber);
            }
        }
        public InputMode Mode
        {
            get => _mode;
            set
            {
                SetProperty(ref _mode, value);
                RaisePropertyChanged(() => DisplayMode);
            }
        }

        public string DisplayMode
        {
            get
            {
                string result = _mode.EnumDescriptionToString();
                // Only AntimaskingAbsoluteNc gets a suffix: Id 0 to 7 gives " A", and Id 8 or
                // above gives " B".
                if (_mode == InputMode.AntimaskingAbsoluteNc)
                    result += Id < 8 ? " A" : " B";

                return result;
            }
        }

        public InputResponseType ResponseType
        {
            get => _responseType;
            set
            {
                SetProperty(ref _responseType, value);
                RaisePropertyChanged(() => ResponseTypeInfo);
            }
        }

        public bool IsInterlocking
        {
            get => _isInterlocking;
            set => SetProperty(ref _isInterlocking, value);
        }

        public byte InterlockingDisruptions
        {
            get => _interlockingDisruptions;
            set => SetProperty(ref _interlockingDisruptions, value);
        }

        public uint Sensitivity
        {
            get => _sensitivity;
            set => SetProperty(ref _sensitivity, value);
        }

        public bool IsInterlockingPermanent
        {
            get => _isInterlockingPermanent;
            set => SetProperty(ref _isInterlockingPermanent, value);
        }

        public bool IsInterlockingAfterTimeForExit
        {
            get => _isInterlockingAfterTimeForExit;
            set => SetProperty(ref _isInterlockingAfterTimeForExit, value);
        }

        public uint Delay
        {
            get => _delay;
            set
            {
                SetProperty(ref _delay, value);
                RaisePropertyChanged(() => ResponseTypeInfo);
            }
        }

        public bool IsAlarmAfterTimeForExit
        {
            get => _isAlarmAfterTimeForExit;
            set => SetProperty(ref _isAlarmAfterTimeForExit, value);
        }

        public bool IsIgnoreDuringArming
        {
            get => _isIgnoreDuringArming;
            set => SetProperty(ref _isIgnoreDuringArming, value);
        }

        public bool IsChime
        {
            get => _isChime;
            set => SetProperty(ref _isChime, value);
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

        public bool IsLocked
        {
            get => _isLocked;
            set => SetProperty(ref _isLocked, value);
        }

        /// <summary>
        /// Resolved from the MvvmCross IoC container in the parameterless constructor. The copying
        /// constructor also runs that constructor through this(), so SupportNamedLines can read the
        /// context on any instance.
        /// </summary>
        protected readonly IDataContext _context;

        public bool SupportNamedLines => _context.CurrentContext.Properties.Support.NamedLines;

        public virtual string IconResourceName => "In";

        /// <summary>
        /// A blank name falls back to the localized default template filled with the one-based
        /// number, for example number 5 for Id 4.
        /// </summary>
        public string DisplayName => string.IsNullOrEmpty(Name?.Trim()) ? string.Format(Resource.InputDefaultNameTemplate, Id + 1) : Name;

        /// <summary>
        /// With named-line support, the one-based number is cast to the NamedLine enum, so the
        /// label is that enum value's text instead of the digit. Without it, Id 4 named "Door"
        /// shows "5. Door".
        /// </summary>
        public string DisplayNameWithNumber => SupportNamedLines 
            ? $"{(NamedLine)(Id + 1)}. {DisplayName}"
            : $"{Id + 1}. {DisplayName}";
        
        public override string ToString() => DisplayNameWithNumber;

        public string ResponseTypeInfo
        {
            get
            {
                // The response type's attribute decides whether the delay is appended. When it is
                // not, the localized description is returned alone.
                bool withTime = _responseType.GetAttributeDelayed();
                // The description attribute is used as a resource key, so the text follows the
                // current resource culture.
                string result = Resource.ResourceManager.GetString(_responseType.GetAttributeDescription());
                string time = result;
                if (withTime)
                {
                    // Splits Delay into minutes and seconds: 150 gives min 2 and sec 30, and the
                    // template receives "2 " plus the minute unit and "30" plus the second unit. A
                    // zero part becomes an empty string, so 120 shows only minutes and 0 leaves
                    // both parts empty.
                    int min = (int)Math.Floor(_delay / 60.0);
                    int sec = (int)(_delay % 60.0);
                    string minStr = min > 0 ? $"{min} {Resource.UnitMinute} " : string.Empty;
                    string secStr = sec > 0 ? $"{sec} {Resource.UnitSecond}" : string.Empty;

                    time = string.Format(Resource.ResponseTypeDelayedTemplate, 
                        result,
                        minStr,
                        secStr);
                }

                return time;
            }
        }
        
        /// <summary>
        /// Section values received for this input, with at most one per Type when they are added
        /// through AddOrUpdateSection.
        /// </summary>
        public ICollection<SectionValue> SnapLSections { get; set; } = new List<SectionValue>();
        
        /// <summary>
        /// Every instance starts in group 0, titled with the DevicesWithZones description. The
        /// constructors shown do not change it.
        /// </summary>
        public ModelGroup Group { get; set; } = new ModelGroup() { GroupId = 0, GroupTitle = Functions.EnumDescriptionToString(GroupType.DevicesWithZones) };

        public TalrolorWiredInputObservable()
        {
            _context = Mvx.IoCProvider.Resolve<IDataContext>();
            // This runs before the copying constructor body, which then replaces Partitions with a
            // copy of the source's flags.
            Partitions = new Dictionary<short, bool>();
            SnapLSections = new List<SectionValue>();
        }

        public TalrolorWiredInputObservable(ITalrolorInput input) : this()
        {
            Id = input.Id;
            Name = input.Name.StringClone();
            Mode = input.Mode;
            ResponseType = input.ResponseType;
            IsInterlocking = input.IsInterlocking;
            InterlockingDisruptions = input.InterlockingDisruptions;
            Sensitivity = input.Sensitivity;
            IsInterlockingPermanent = input.IsInterlockingPermanent;
            IsInterlockingAfterTimeForExit = input.IsInterlockingAfterTimeForExit;
            Delay = input.Delay;
            IsAlarmAfterTimeForExit = input.IsAlarmAfterTimeForExit;
            IsIgnoreDuringArming = input.IsIgnoreDuringArming;
            IsChime = input.IsChime;
            // A new dictionary is built from the source's entries, so later edits here leave the
            // source's flags unchanged. SnapLSections stays empty and PartitionInfo stays null.
            Partitions = new Dictionary<short, bool>(input.Partitions);
        }

        public void AddOrUpdateSection(SectionValue section)
        {
            // An existing section of the same Type is updated in place through CopyFrom, keeping
            // the stored instance. Otherwise the given object itself is added. Example: adding two
            // sections of one Type leaves a single entry holding the second section's values.
            if (SnapLSections.Any(s => s.Type == section.Type))
                SnapLSections.First(s => s.Type == section.Type).CopyFrom(section);
            else
                SnapLSections.Add(section);
        }

        /// <summary>
        /// Virtual so that the wireless subclasses can return their own factory-built type.
        /// </summary>
        public virtual object Clone() => InputFactory.GetTalrolorWiredInput(this);
    }
}
