/*
 * Base for the migration dialog, which moves a configuration from a source file onto a chosen
 * target device type. Setting FilePath loads the file, either as an EMI or as a raw memory map,
 * and sets FromDevice and FromEmiConfig. Each of those setters clears the chosen target and
 * rebuilds Devices from the supported devices that can import from the source type. The view then
 * picks a target through SetTargetDeviceCommand, which enables CanMigrate, and MigrateCommand
 * hands source and target to the configuration service before closing with true.
 */
using System.Collections.Generic;
using System.Linq;
using Application.Core.Domain.Connection;
using Application.Core.Domain.Device;
using Application.Core.Domain.Device.TalrolorDevice;
using Application.Core.Domain.Emi;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using VALNOTEC.Config.Two.Core.Models;
using MvvmCross.Commands;
using VALNOTEC.Config.Two.Core.Services.ConfigurationService;
using MvvmCross.Navigation;
using Application.Core.Utils;
using System.Threading.Tasks;
using Application.Core.Domain.MemoryMap;
using VALNOTEC.Config.Two.Core.ViewModels;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public abstract class MigrationBaseViewModel : BaseDialogViewModel<int, bool>, IMigrationViewModel
    {
        #region Properties
        private string _error;
        public string Error
        {
            get => _error;
            set => SetProperty(ref _error, value);
        }

        private string _info;
        public string Info
        {
            get => _info;
            set => SetProperty(ref _info, value);
        }

        private string _filePath;
        public string FilePath
        {
            get => _filePath;
            set { SetProperty(ref _filePath, value); RefreshAvaliableDevices(); }
        }

        private IList<IDevice> _devices;
        public IList<IDevice> Devices
        {
            get => _devices;
            set => SetProperty(ref _devices, value);
        }

        private IDevice _fromDevice;
        public IDevice FromDevice
        {
            get => _fromDevice;
            set
            {
                SetProperty(ref _fromDevice, value);
                SetAvailableDevices();
            }
        }

        private EmiConfig _fromEmiConfig;
        public EmiConfig FromEmiConfig
        {
            get => _fromEmiConfig;
            set
            {
                SetProperty(ref _fromEmiConfig, value);
                SetAvailableDevices();
            }
        }

        /// <summary>
        /// True once a target is picked; it turns false again whenever the source changes.
        /// </summary>
        public bool CanMigrate => _targetDevice != null;

        public override string Title => Resource.Migration;

        protected readonly IEmiService EmiService;
        protected readonly IDeviceService DeviceService;
        protected readonly IMemoryMapService MemoryMapService;

        protected List<Step> BaseSteps { get; set; }

        private IDevice _targetDevice;
        private readonly IList<IDevice> _allSupportedDevices;
        private readonly IConfigurationService _configurationService;
        private readonly IFileService _fileService;
        #endregion

        protected MigrationBaseViewModel( IFileService fileService, IEmiService emiService,
            IMemoryMapService memoryMapService, IDeviceService deviceService, IConfigurationService configurationService)
        {
            _configurationService = configurationService;
            _fileService = fileService;
            EmiService = emiService;
            MemoryMapService = memoryMapService;
            DeviceService = deviceService;
            // Read once here; SetAvailableDevices filters this list each time the source changes.
            _allSupportedDevices = deviceService.GetAllSupportedDevices();
            InitInfo();
        }

        #region Device Loadnig
        protected void RefreshAvaliableDevices()
        {
            // An empty path clears the source, which also clears Devices and the target; Error
            // keeps its last text.
            if (string.IsNullOrEmpty(FilePath))
            {
                FromDevice = null;
                return;
            }
            Application.Core.Domain.MemoryMap.Config config = null;
            IDevice device = null;
            // Reset before loading, so a raw memory-map file, which has no EMI wrapper, leaves it
            // null.
            FromEmiConfig = null;
            try
            {
                byte[] data = _fileService.LoadBinaryFile(FilePath);
                if(IsEmiFile(FilePath))
                {
                    EmiConfig emiConfig = EmiService.Deserialize(data);
                    config = emiConfig.Config;
                    device = DeviceService.CreateNewDevice(
                        emiConfig,
                        AuthorizationType.Installer);
                    FromEmiConfig = emiConfig;
                }
                else
                {
                    // Raw memory-map route: the data is parsed straight into a config, and the
                    // device is built from that.
                    config = MemoryMapService.Deserialize(data, true);
                    device = DeviceService.CreateNewDevice(
                        config,
                        false
                        );
                }
                // The setter rebuilds Devices, so the check below sees the targets for this
                // source.
                FromDevice = device;
            }
            catch
            {
                FromDevice = null;
            }
            // config is still null when loading or parsing failed, so the file is reported as
            // unreadable.
            if (config == null)
            {
                Error = Resource.CanNotLoadFile;
                FromEmiConfig = null;
                return;
            }
            // A file that loads but whose type no supported device imports from gets the template
            // error: a source type missing from every CanImportFrom list leaves Devices empty.
            if (device != null && Devices.Count != 0)
            {
                Error = "";
            }
            else
            {
                string error = Resource.DeviceCannotBeMigrationSourceTemplate;
                // Only the {1} placeholder is filled, with the description of the source's device
                // type.
                Error = error.Replace("{1}", config.DeviceType.EnumDescriptionToString());
            }
        }

        protected bool IsEmiFile(string fileName)
        {
            // The test is on the raw ending of the path, so any path ending in those three letters
            // takes the EMI route.
            return fileName.EndsWith("emi");
        }
        #endregion

        /// <summary>
        /// The int parameter is not used.
        /// </summary>
        public override void Prepare(int parameter)
        {
        }

        public override Task CloseCommand()
        {
            // Every close of this dialog reports true to the caller.
            return base.CloseCommand(true);
        }

        public void SetTargetDeviceCommand(IDevice device)
        {
            _targetDevice = device;
            RaisePropertyChanged(() => CanMigrate);
        }

        public async void MigrateCommand()
        {
            try
            {
                // The dialog closes only after the migration finishes; if the migration throws,
                // the dialog stays open.
                await _configurationService.MigrateConfiguration(FromDevice, FromEmiConfig, _targetDevice);
                await CloseCommand();
            }
            catch
            {
                
            }
        }

        private void SetAvailableDevices()
        {
            // An earlier target may not import from the new source, so it is dropped before
            // Devices is rebuilt.
            _targetDevice = null;
            RaisePropertyChanged(() => CanMigrate);
            if (_fromDevice == null)
            {
                Devices = null;
                return;
            }
            // A device is offered when the source type appears in its CanImportFrom list.
            Devices = _allSupportedDevices.Where(e => e.Properties.CanImportFrom.Contains(_fromDevice.Type)).ToList();
        }

        private void InitInfo()
        {
            // The set keeps each importable type once, even when several devices can import it.
            var devices = new HashSet<DeviceType>();
            foreach (var device in DeviceService.GetAllSupportedDevices())
            {
                foreach (var type in device.Properties.CanImportFrom)
                {
                    devices.Add(type);
                }
            }
            // Info lists those types one per line, under the two resource headings.
            Info = Resource.MigrationBetweenSelectedDeviceTypes + System.Environment.NewLine
                + Resource.SupportedTypes + ":" + System.Environment.NewLine
                + string.Join(System.Environment.NewLine, devices.Select(e => e.EnumDescriptionToString()));
        }
    }
}
