using Application.Core.Domain.SmartDevices;
using Application.Core.Tcl.Domain.Actions;
using MvvmCross.ViewModels;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
    /// <summary>
    /// Plain observable holder pairing a smart device, a name and an action; every setter raises a
    /// change notification.
    /// </summary>
    public class SmartHomeActionObservable : MvxNotifyPropertyChanged
    {
        public ISmartDevice SmartDevice
        {
            get => _smartDevice;
            set
            {
                SetProperty(ref _smartDevice, value);
                // DisplayName is taken from the device, so it changes with it.
                RaisePropertyChanged(() => DisplayName);
            }
        }

        /// <summary>
        /// The device's full name (its own name, else the manufacturer-type-node name).
        /// </summary>
        public string DisplayName => SmartDevice?.DisplayNameFull;

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public Action Action
        {
            get => _action;
            set => SetProperty(ref _action, value);
        }


        private ISmartDevice _smartDevice;

        private string _name;

        private Action _action;
    }
}
