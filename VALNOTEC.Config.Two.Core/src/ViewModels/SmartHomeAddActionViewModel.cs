/*
 * Collects a list of smart device actions in a dialog and publishes them when saved. Each time the
 * view appears, the device list is rebuilt from the data context, with one view model per device
 * chosen by its class. Picking a device opens the properties dialog for it, and the action that
 * dialog returns is appended to AddedActions, which the user can also trim. SaveCommand sends
 * AddedActions in a message and closes, so the result goes out through the messenger rather than
 * the dialog's integer result.
 */
namespace VALNOTEC.Config.Two.Core.ViewModels
{
    using Application.Core.MvvmApp.ViewModels;
    using System;
    using Application.Core.Utils.Attributes;
    using Application.Core.Resources;
    using Application.Core.Tcl.Domain.Actions;
    using ObservableDevice.ObservableModels;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Application.Core.DataContext;
    using Application.Core.Domain.SmartDevices;
    using MvvmCross;
    using MvvmCross.Core;
    using MvvmCross.Localization;
    using VALNOTEC.Config.Two.Core.Messages;

    public class SmartHomeAddActionViewModel : BaseDialogViewModel<int, int>
    {
        #region Fildes

        private ObservableCollection<SmartDeviceViewModel> _smartDeviceViewModels;
        private ObservableCollection<SmartHomeActionObservable> _addedActions;
        private int _selectedIndexAddedSmartDevice;
        private readonly IDataContext _context;

        #endregion

        #region Properties

        public ObservableCollection<SmartDeviceViewModel> SmartDeviceViewModels
        {
            get => _smartDeviceViewModels;
            set => SetProperty(ref _smartDeviceViewModels, value);
        }

        public ObservableCollection<SmartHomeActionObservable> AddedActions
        {
            get => _addedActions;
            set => SetProperty(ref _addedActions, value);
        }

        public int SelectedIndexAddedAction 
        { 
            get => _selectedIndexAddedSmartDevice; 
            set => SetProperty(ref _selectedIndexAddedSmartDevice, value); 
        }

        public override string Title => Resource.AddingActions;
        #endregion

        #region Constructors

        public SmartHomeAddActionViewModel(IDataContext context)
        {
            _context = context;
            AddedActions = new ObservableCollection<SmartHomeActionObservable>();
            // Adding or removing an item does not change the property's reference, so the change
            // is raised by hand to make bindings on AddedActions read it again.
            AddedActions.CollectionChanged += (sender, e) => RaisePropertyChanged(() => AddedActions);

            CreateObservableCollections();
        }
        #endregion

        #region Private methods

        private void CreateObservableCollections()
        {
            SmartDeviceViewModels = new ObservableCollection<SmartDeviceViewModel>();
        }

        /// <summary>
        /// Runs on every appearance, so the device list is rebuilt each time while AddedActions
        /// keeps its items.
        /// </summary>
        public override void ViewAppearing()
        {
            base.ViewAppearing();
            InitializeCollection();
        }

        /// <summary>
        /// Disposes the current device view models before swapping in a new empty collection.
        /// AddedActions is not touched, and the selected index goes back to -1.
        /// </summary>
        public void Clear()
        {
            foreach (var item in SmartDeviceViewModels)
            {
                item.Dispose();
            }

            CreateObservableCollections();

            SelectedIndexAddedAction = -1;
        }

        public void SetContentCommand(object item)
        {
            // The argument is the view's list of selected rows. Only the first row is used, and an
            // empty selection does nothing.
            var selectedVms = ((System.Collections.IList) item).Cast<SmartDeviceViewModel>();
            var contentVm = selectedVms?.FirstOrDefault();
            if (contentVm == null)
                return;

            SetContent(contentVm.SmartDevice);
        }

        public async void SetContent(SmartDeviceObservable smartDeviceObservable)
        {
            // Looks up the view model by its device, so the properties dialog gets the instance
            // built in InitializeCollection. With no match, the dialog receives null.
            var selectedContentVm = SmartDeviceViewModels.FirstOrDefault(s => s.SmartDevice.Equals(smartDeviceObservable));

            var smartHomeAddActionSelectPropertiesViewModel = Mvx.IoCProvider.IoCConstruct<SmartHomeAddActionSelectPropertiesViewModel>();
            // Waits until the properties dialog closes and takes its action result. A null result
            // adds nothing.
            var newAction = await _navigationService.Navigate(smartHomeAddActionSelectPropertiesViewModel, selectedContentVm);
            
            if (newAction != null)
            {
                AddedActions.Add(newAction);
            }
        }
        
        private void InitializeCollection()
        {
            // Starts from a fresh, empty collection so devices from an earlier appearance are not
            // listed twice.
            Clear();

            foreach (var item in _context.ObservableDevice.SmartDevices)
            {
                var smartDevice = item as SmartDeviceObservable;

                SmartDeviceViewModel device;
                
                // Classes without a dedicated view model fall back to the base
                // SmartDeviceViewModel.
                switch (item.Class)
                {
                    case SmartDeviceClass.DoorWindow:
                        device = Mvx.IoCProvider.IoCConstruct<SmartDeviceDoorWindowViewModel>();
                        break;
                    case SmartDeviceClass.Thermostat:
                        device = Mvx.IoCProvider.IoCConstruct<SmartDeviceThermostatViewModel>();
                        break;
                    case SmartDeviceClass.Wallplug:
                        device = Mvx.IoCProvider.IoCConstruct<SmartDeviceWallplugViewModel>();
                        break;
                    case SmartDeviceClass.Dimmer:
                        device = Mvx.IoCProvider.IoCConstruct<SmartDeviceDimmerViewModel>();
                        break;
                    case SmartDeviceClass.PIR:
                        device = Mvx.IoCProvider.IoCConstruct<SmartDevicePIRViewModel>();
                        break;
                    default:
                        device = Mvx.IoCProvider.IoCConstruct<SmartDeviceViewModel>();
                        break;
                }
                
                device.Initialize(smartDevice);
                SmartDeviceViewModels.Add(device);
            }
            // The collection was replaced in Clear, so the property is raised once more after all
            // devices have been added.
            RaisePropertyChanged(() => SmartDeviceViewModels);
        }

        public async void SaveCommand()
        {
            // The message is built from AddedActions as it stands, with no copy made here. The
            // dialog then closes without a result value.
            _messenger.Publish(new AddSmartActionMessage(this, AddedActions));
            
            await CloseCommand();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// The integer parameter is not used; the dialog takes its data from the injected context.
        /// </summary>
        public override void Prepare(int value)
        {
        }
        public void RemoveAddedActionsCommand(object elements)
        {
            // Copies the elements into an array first, so removing items does not disturb the
            // sequence being walked if that sequence is the view's live selection.
            var items = ((System.Collections.IEnumerable) elements).Cast<SmartHomeActionObservable>().ToArray();
            if (items.Length == 0)
                return;

            foreach (var item in items)
            {
                AddedActions.Remove(item);
            }
        }
        #endregion
    }
}
