/*
 * Backs the Android Open screen: it lists the stored configuration files, loads one into the
 * active configuration, imports new files and removes selected ones. Opening reads the file's
 * bytes and hands them to IConfigurationService.LoadConfiguration, and only on success does it
 * update the title and close the screen. Import and removal change the AppConfigurationAndroid
 * list, save it, and then replace ConfigurationFiles with a fresh ObservableCollection so bound
 * views refresh.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Application.Core.DataContext;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using VALNOTEC.Config.Two.Android.Models;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using VALNOTEC.Config.Two.Core.ViewModels.ConfigurationViewModels;
using MvvmCross;
using MvvmCross.Commands;
using Application.Core.Utils;
using Functions = Application.Core.Utils.Functions;
using VALNOTEC.Config.Two.Core.Services.ConfigurationService;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap;
using Application.Core.Models;
using Application.Core.MvvmApp.Utils;
using AppConfigurationAndroid = VALNOTEC.Config.Two.Android.Models.VALNOTEC.Config.Two.Android.Models.AppConfigurationAndroid;

namespace VALNOTEC.Config.Two.Android.ViewModels
{
    using Resource = global::Application.Core.Resources.Resource;

    public class OpenConfigurationAndroidViewModel
        : BaseViewModel, IOpenConfigurationViewModel, IContextChecker, IFileViewModel
    {
        public override string Title => Resource.OpenDots;

        private ObservableCollection<FileBase> _configurationFiles;

        /// <summary>
        /// Replaced as a whole on every change, so bindings are notified through SetProperty rather
        /// than through collection events.
        /// </summary>
        public ObservableCollection<FileBase> ConfigurationFiles
        {
            get => _configurationFiles;
            set => SetProperty(ref _configurationFiles, value);
        }

        private readonly IMemoryMapService _memoryMapService;
        private readonly IDeviceService _deviceService;
        private readonly IDataContext _context;
        private readonly IEmiService _emiService;
        private readonly IAppConfigurationService _appConfigurationService;
        private readonly IConfigurationService _configurationService;
        private readonly IFileService _fileService;

        public OpenConfigurationAndroidViewModel(IDataContext context,
            IAppConfigurationService appConfigurationService,
            IConfigurationService configurationService,
            IMemoryMapService memoryMapService,
            IEmiService emiService,
            IDeviceService deviceService,
            IFileService fileService)
        {
            _memoryMapService = memoryMapService;
            _deviceService = deviceService;
            _context = context;
            _emiService = emiService;
            _appConfigurationService = appConfigurationService;
            _configurationService = configurationService;
            _fileService = fileService;
        }

        public override void ViewAppearing()
        {
            // Reloads the stored list each time the view appears.
            InitConfiguration();
        }

        public async void Open(FileBase file)
        {
            // The whole file is read into memory. The Emi extension flag tells LoadConfiguration
            // which format to parse.
            var result = _fileService.LoadBinaryFile(file.FilePath);

            // When LoadConfiguration returns false, the screen stays open and nothing more happens
            // here.
            if (await _configurationService.LoadConfiguration(result, file.Extention == FileExtension.Emi, null, true))
            {
                // The title is built from the stored relative path and the device type of the
                // context that is current after loading.
                _configurationService.UpdateTitle(file.FilePath, _context.CurrentContext.Type, true);
                await CloseCommand();
            }
        }

        public async void Remove(ICollection<FileBase> files)
        {
            if (files == null)
            {
                return;
            }

            var viewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();
            // The dialog receives the number of selected items and returns true only on
            // confirmation.
            var confirm = await _navigationService.Navigate<int, bool>(viewModel, files.Count);
            if (!confirm)
            {
                return;
            }

            var configuration = (AppConfigurationAndroid)_appConfigurationService.GetConfiguration();
            foreach (var item in files)
            {
                if (item is not ConfigurationFile file)
                {
                    return;
                }

                // Entries are matched by ConfigurationFile's Equals, and a missing one is skipped
                // silently.
                configuration.ConfigurationFiles.Remove(file);
            }

            _appConfigurationService.SaveConfiguration();

            ConfigurationFiles = new ObservableCollection<FileBase>(configuration.ConfigurationFiles);
        }

        public void ImportConfiguration(string filePath, byte[] result)
        {
            try
            {
                DeviceType deviceType;
                // The bytes are parsed before anything is written, so input that fails to
                // deserialize reaches the catch block and nothing is stored.
                if (IsEmiFile(filePath))
                {
                    var emi = _emiService.Deserialize(result);
                    deviceType = emi.DeviceType;
                }
                else
                {
                    // A memory map is parsed with DeviceType.None, and a device model is created
                    // only to read its Type.
                    var config = _memoryMapService.Deserialize(result, true, DeviceType.None);
                    var deviceModel = _deviceService.CreateNewDevice(config, false);
                    deviceType = deviceModel.Type;
                }

                // The file keeps its imported name. For example, "plant.emi" becomes
                // Configurations/plant.emi with Extention Emi, while a name without the emi ending
                // is recorded as Mm122.
                var file = new ConfigurationFile
                {
                    Description = Functions.EnumDescriptionToString(deviceType),
                    FilePath = $"Configurations/{filePath}",
                    FileName = filePath,
                    EditedTime = DateTime.Now,
                    Extention = IsEmiFile(filePath) ? FileExtension.Emi : FileExtension.Mm122
                };

                _fileService.SaveBinaryFile(file.FilePath, result);

                var configuration = (AppConfigurationAndroid)_appConfigurationService.GetConfiguration();
                configuration.ConfigurationFiles.Add(file);
                _appConfigurationService.SaveConfiguration();

                ConfigurationFiles = new ObservableCollection<FileBase>(configuration.ConfigurationFiles);
            }
            catch (Exception ex)
            {
                // Failures in parsing, writing or saving are logged and shown as an info dialog,
                // so the call never throws to the view.
                _logger.Error($"Cannot import configuration {ex}");
                DialogAssistant.ShowInfoDialog(_navigationService, this,
                    Resource.CanNotLoadFile, Resource.ReadingConfiguration, false);
            }
        }

        private bool IsEmiFile(string filePath)
        {
            // A case-sensitive suffix test with no dot: "a.emi" and "xemi" both match, while
            // "a.EMI" does not and is parsed as a memory map instead.
            return filePath.EndsWith("emi");
        }

        private void InitConfiguration()
        {
            var configuration = (AppConfigurationAndroid)_appConfigurationService.GetConfiguration();
            // Without a configuration the list keeps its previous value, which is null on the
            // first appearance.
            if (configuration == null)
            {
                return;
            }

            ConfigurationFiles = new ObservableCollection<FileBase>(configuration.ConfigurationFiles);
        }
    }
}
