/*
 * Dialog for starting a blank configuration for a chosen device. The constructor splits the
 * supported devices into control panels and transmitters for the view. NewConfigurationCommand
 * loads the blank file for the chosen type and makes it the current context, together with its
 * observable wrapper and events. It then informs the rest of the app through the configuration
 * service and the messenger. MigrateCommand opens the migration dialog instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.Device.TalrolorDevice.Models;
using Application.Core.MvvmApp.Converters;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Factories;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.ObservableDevice;
using Application.Core.Exceptions;
using MvvmCross.ViewModels;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using VALNOTEC.Config.Two.Core.ViewModels;
using Application.Core.MvvmApp.Models;
using VALNOTEC.Config.Two.Core.Services.ConfigurationService;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class NewConfigurationViewModel : BaseDialogViewModel, IContextChecker
    {
        public override string Title => Resource.NewConfiguration;

        public event Action CreatedConfiguration;

        /// <summary>
        /// Used when NewConfigurationCommand receives null; only its type and blank-file name are
        /// read.
        /// </summary>
        private readonly Application.Core.Domain.Device.IDevice DefaultDevice = new Application.Core.Domain.Device.TalrolorDevice.Models.Talrolor300w();

        #region Properties
        private IEnumerable<IDevice> _controlPanels;
        public IEnumerable<IDevice> ControlPanels
        {
            get => _controlPanels;
            set => SetProperty(ref _controlPanels, value);
        }

        private IEnumerable<IDevice> _transmitters;
        public IEnumerable<IDevice> Transmitters
        {
            get => _transmitters;
            set => SetProperty(ref _transmitters, value);
        }
        #endregion

        private readonly IDeviceService _deviceService;
        private readonly IDataContext _context;
        private readonly IEventMonitoringService _eventService;
        private readonly IAssetsService _assetsService;
        private readonly IConfigurationService _configurationService;

        public NewConfigurationViewModel(IDataContext context,
            IAssetsService assetsService,
            IDeviceService deviceService,
            IEventMonitoringService eventService,
            IConfigurationService configurationService)
        {
            _assetsService = assetsService;
            _context = context;
            _deviceService = deviceService;
            _eventService = eventService;
            _configurationService = configurationService;
            InitializeDevicesGroups();
        }

        public async void NewConfigurationCommand(IDevice selectedDevice)
        {
            // A null selection loads the default device quietly: no success snack bar is shown and
            // the dialog is not closed.
            var goBack = selectedDevice == null;
            if(goBack)
            {
                selectedDevice = DefaultDevice;
            }
            try
            {
                // Each device type names its own blank template among the text assets.
                string devName = selectedDevice.Properties.BlankFileName;
                string configFile = _assetsService.GetResourceTextAssets(devName);
                IDevice device = _deviceService.DeserializeDevice(selectedDevice.Type, configFile);
                // The new device becomes current before its observable wrapper is built, and the
                // wrapper must exist before UpdateTitle reads its type below.
                _context.CurrentContext = device;
                var events = _eventService.GetEvents(device);
                _context.ObservableDevice = ObservableDeviceFactory.Create(device, events);
                _configurationService.PublishNewConfiguration();
                _messenger.Publish(new ConfigurationLoadedMessage(this, true, true));
                if(!goBack)
                {
                    // The success snack bar names the device type by its description, formatted
                    // into the template.
                    object deviceTypeStr = new EnumDescriptionToStringConverter().Convert(device.Type, typeof(string), null, null);
                    string message = String.Format(Resource.ConfigurationCreationSuccessTemplate, deviceTypeStr);
                    _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.CorrectMessage(message)));
                }
                _configurationService.UpdateTitle(null, _context.ObservableDevice.Type, true);
                CreatedConfiguration?.Invoke();
                // Set last, so it turns true only after every step above has succeeded.
                _configurationService.ConfigurationReRead = true;
            }
            catch(NotSupportedDeviceException ex)
            {
                // A device type that cannot be handled gets its own alert; any other failure gets
                // the generic one below.
                _logger.Error($"Device is not supported {ex}");
                _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.DeviceIsNotSupported)));
            }
            catch (Exception ex)
            {
                _logger.Error($"Can not create new configuration {ex}");
                _messenger.Publish(new SnackBarMessage(this, SnackBarMessageFactory.AlertMessage(Resource.ConfigurationCreationFail)));
            }
            // The dialog closes after a failure as well, unless the default device was used.
            if(!goBack)
            {
                await CloseCommand();
            }
        }

        private void InitializeDevicesGroups()
        {
            IList<IDevice> groups = _deviceService.GetAllSupportedDevices();
            // Where is lazy, so both groups are queries over the list that run when the view reads
            // them; a device of neither kind appears in no group.
            ControlPanels = groups.Where(e => e is ITalrolorDevice);
            Transmitters = groups.Where(e => e is ITransmitterDevice);
        }

        public async void MigrateCommand()
        {
            // The migration dialog comes from the IoC container; the cast requires the registered
            // implementation to be a BaseViewModel<int, bool>, or it throws.
            var viewModel = (BaseViewModel<int, bool>)Mvx.IoCProvider.Resolve<IMigrationViewModel>();
            // The bool the navigation returns is not used here.
            await _navigationService.Navigate<bool>(viewModel);
        }
    }
}
