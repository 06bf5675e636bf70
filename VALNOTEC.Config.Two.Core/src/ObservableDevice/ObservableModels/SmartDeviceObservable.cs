/*
 * Observable wrapper for a smart device. The device-taking constructor copies identity fields,
 * name, class and icon from an ISmartDevice and keeps the original as BaseDevice. A service
 * resolved from the MvvmCross IoC container supplies the manufacturer name and the
 * advanced-parameter descriptors, and stored parameter values are matched to those descriptors by
 * position. DisplayName is derived from manufacturer, type and node, while DisplayNameFull prefers
 * Name. Setters of fields that feed these strings raise extra notifications so bound views
 * refresh. Clone returns a clone of the base device, not an observable.
 */
using VALNOTEC.Config.Two.Core.Models;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Application.Core.Domain.SmartDevices;
using Application.Core.Services;
using MvvmCross;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
    public class SmartDeviceObservable : MvxNotifyPropertyChanged, ISmartDevice, ICloneable, IListItem
    {
        #region Properties

        #region Private fields
        
        private int _serialNumber;
        private int _productId;
        private int _typeId;
        private int _manufacturer;
        private int _node;
        private int _rule;
        private string _name;
        private SmartDeviceClass _class;
        private ICollection<SmartDeviceTriggerObservable> _triggers;
        private bool _showTriggers;
        /// <summary>
        /// Resolved in the parameterless constructor, which the device-taking constructor chains
        /// to, so the service is available to every instance.
        /// </summary>
        private readonly ISmartDeviceService _smartDeviceService;

        #endregion

        #region Public properties

        public int SerialNumber
        {
            get => _serialNumber;
            set => SetProperty(ref _serialNumber, value);
        }

        public int ProductId
        {
            get => _productId;
            set => SetProperty(ref _productId, value);
        }

        public int TypeId
        {
            get => _typeId;
            set {
                SetProperty(ref _typeId, value);
                // DisplayName and TypeIdText both depend on TypeId, so bound views are told to
                // re-read them.
                RaisePropertyChanged(() => DisplayName);
                RaisePropertyChanged(()=> TypeIdText);
                }

        }

        /// <summary>
        /// Four-digit uppercase hex, for example 26 becomes "001A".
        /// </summary>
        public string TypeIdText => TypeId.ToString("X4");

        public int Manufacturer
        {
            get => _manufacturer;
            set {
                SetProperty(ref _manufacturer, value);
                RaisePropertyChanged(() => DisplayName);
                RaisePropertyChanged(() => ManufacturerText);
            }

        }
        
        /// <summary>
        /// Computed through the service on every read rather than cached.
        /// </summary>
        public string ManufacturerText => _smartDeviceService.ProductIdToManufacturerName(Manufacturer);
        public int Node
        {
            get => _node;
            // Only the constructor can set Node. A change affects both display strings, because
            // DisplayNameFull falls back to DisplayName.
            private set
            {
                
                SetProperty(ref _node, value);

                RaisePropertyChanged(() => DisplayName);
                RaisePropertyChanged(() => DisplayNameFull);
            }
        }

        public int Rule
        {
            get => _rule;
            set => SetProperty(ref _rule, value);
        }

        public string Name
        {
            get => _name;
            set
            {

                SetProperty(ref _name, value);

                // Name feeds only DisplayNameFull; DisplayName does not use it.
                RaisePropertyChanged(() => DisplayNameFull);
            }

        }

        public SmartDeviceClass Class
        {
            get => _class;
            set => SetProperty(ref _class, value);
        }

        public ICollection<SmartDeviceTriggerObservable> Triggers
        {
            get => _triggers;
            set => SetProperty(ref _triggers, value);
        }


        /// <summary>
        /// Null for instances made with the parameterless constructor, or when the source device is
        /// not a SmartDevice.
        /// </summary>
        public SmartDevice BaseDevice { get; }
        public ICollection<SmartDeviceAdvancedParameter> AdvancedParameters { get; }

        public bool ShowTriggers
        {
            get => _showTriggers;
            set => SetProperty(ref _showTriggers, value);
        }

        #endregion
        public SmartDeviceObservable(){
            // Requires the IoC container to be set up before any instance is created.
            _smartDeviceService = Mvx.IoCProvider.Resolve<ISmartDeviceService>();
            // Starts as an empty observable collection; subclasses such as the dimmer replace it
            // with their own list.
            Triggers = new ObservableCollection<SmartDeviceTriggerObservable>();
        }
        public SmartDeviceObservable(ISmartDevice device) :this()
        {
            SerialNumber = device.SerialNumber;
            ProductId = device.ProductId;
            TypeId = device.TypeId;
            Manufacturer = device.Manufacturer;
            Node = device.Node;
            Rule = device.Rule;
            Name = device.Name;
            Class = device.Class;
            IconResourceName = device.IconResourceName;
            BaseDevice = device as SmartDevice;
            AdvancedParameters = _smartDeviceService.GetAdvancedParameters(BaseDevice);
            // Stored values are copied by index only when the counts match, for example 3 stored
            // values and 3 descriptors give descriptor i the value i. A null stored list makes the
            // comparison false, so it falls through to the else branch.
            if (BaseDevice.AdvancedParameters?.Count == AdvancedParameters.Count)
            {
                for (int i = 0; i < AdvancedParameters.Count; i++)
                {
                    AdvancedParameters.ElementAt(i).Value = BaseDevice.AdvancedParameters[i];
                }
                
            }
            else
            {

                // On a count mismatch, such as 2 stored values against 3 descriptors, the stored
                // values are discarded and replaced by the descriptors' defaults.
                BaseDevice.AdvancedParameters = AdvancedParameters.Select(ap => ap.DefaultValue).ToList();
            }


        }
    
        #endregion

        #region Properties

        /// <summary>
        /// Getter-only and set only in the device-taking constructor.
        /// </summary>
        public string IconResourceName { get; }

        /// <summary>
        /// For example, Manufacturer 0x10, TypeId 0x2A and Node 7 give "0010-002A-00007".
        /// </summary>
        public string DisplayName => $"{Manufacturer:X4}-{TypeId:X4}-{Node:D5}";

        /// <summary>
        /// Null, empty or whitespace-only names fall back to DisplayName.
        /// </summary>
        private string DisplayNameReal=>
        !string.IsNullOrWhiteSpace(Name) ? Name : DisplayName;


        public string DisplayNameFull => DisplayNameReal ?? "";

        #endregion

        #region Methods

        public override string ToString()
        {
            return DisplayName;
        }

        public virtual object Clone()
        {
            // The as cast yields null if the clone is not a SmartDevice; subclasses override this
            // to return observables.
            return BaseDevice.Clone() as SmartDevice;
        }

        #endregion

    }
}
