/*
 * Backs the Android migration screen: it shows the configuration files recorded in the app
 * configuration, imports new ones, removes selected ones after confirmation, and passes a chosen
 * file's path to the migration logic in MigrationBaseViewModel. Import first parses the bytes, as
 * an EMI file or as a memory map, to learn the device type. It then writes the bytes under
 * Configurations/, adds an entry to AppConfigurationAndroid and saves that configuration. Every
 * list change ends by replacing ConfigurationFiles with a new ObservableCollection built from the
 * saved list.
 */
using Android.OS;
using Application.Core.DataContext;
using Application.Core.Models;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Models;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using Java.IO;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Color;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Application.Core.Resources;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap;
using Converters = Application.Core.Utils.Converters;
using Functions = Application.Core.Utils.Functions;
using VALNOTEC.Config.Two.Core.Services.ConfigurationService;
using AppConfigurationAndroid = VALNOTEC.Config.Two.Android.Models.VALNOTEC.Config.Two.Android.Models.AppConfigurationAndroid;

namespace VALNOTEC.Config.Two.Android.ViewModels
{
    using Resource = global::Application.Core.Resources.Resource;

    public class MigrationAndroidViewModel : MigrationBaseViewModel, IFileViewModel
    {
        private ICollection<FileBase> _configurationFiels;
        /// <summary>
        /// Declared as ICollection but always assigned a fresh ObservableCollection, so changes
        /// arrive as a whole new value through SetProperty.
        /// </summary>
        public ICollection<FileBase> ConfigurationFiles
        {
            get => _configurationFiels;
            set => SetProperty(ref _configurationFiels, value);
        }

        private IDataContext _context;
        private IAppConfigurationService _appConfigurationService;
        private IFileService _fileService;

        public MigrationAndroidViewModel(IEmiService emiService,
            IDataContext context,
            IMemoryMapService memoryMapService,
            IDeviceService deviceService,
            IConfigurationService configurationService,
            IAppConfigurationService appConfigurationService,
            IFileService fileService) : 
            base(fileService, emiService, memoryMapService, deviceService, configurationService)
        {
            _context = context;
            _appConfigurationService = appConfigurationService;
            _fileService = fileService;
        }

        public override void ViewAppearing()
        {
            // Rebuilds the list from the stored configuration on every appearance of the view.
            InitConfiguration();
        }

        public void Open(FileBase file)
        {
            // The file is not loaded here. Its path is stored in the base's FilePath, and then the
            // base is asked to refresh its available devices.
            FilePath = file.FilePath;
            RefreshAvaliableDevices();
        }

        private void InitConfiguration()
        {
            // A null configuration leaves ConfigurationFiles unchanged, which is null on the first
            // appearance.
            var configuration = (AppConfigurationAndroid)_appConfigurationService.GetConfiguration();
            if (configuration == null)
            {
                return;
            }

            ConfigurationFiles = new ObservableCollection<FileBase>(configuration.ConfigurationFiles);
        }

        public void ImportConfiguration(string filePath, byte[] result)
        {
            try
            {
                DeviceType deviceType;
                // Parsing comes before any write, so bytes that fail to deserialize land in the
                // catch block and leave both storage and the list unchanged.
                if (IsEmiFile(filePath))
                {
                    var emi = EmiService.Deserialize(result);
                    deviceType = emi.DeviceType;
                }
                else
                {
                    // A memory map is parsed with DeviceType.None and turned into a device model
                    // only to read its Type for the description.
                    var config = MemoryMapService.Deserialize(result, true, DeviceType.None);
                    var deviceModel = DeviceService.CreateNewDevice(config, false);
                    deviceType = deviceModel.Type;
                }

                // The imported name keeps its extension. Importing "site.emi" stores
                // Configurations/site.emi with Extention Emi, and any other name is recorded as
                // Mm122.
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
                // Any failure, whether in parsing, writing the file or saving the configuration,
                // is logged and shown as an info dialog instead of being thrown to the caller.
                _logger.Error($"Cannot import configuration {ex}");
                DialogAssistant.ShowInfoDialog(_navigationService, this,
                    Resource.CanNotLoadFile, Resource.ReadingConfiguration, false);
            }
        }

        public async void Remove(ICollection<FileBase> files)
        {
            if (files == null)
            {
                return;
            }

            var viewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();
            // The confirmation dialog gets the selection count and returns true only when the user
            // agrees.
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

                // List.Remove matches by ConfigurationFile's Equals. An entry that is not found is
                // skipped without error.
                configuration.ConfigurationFiles.Remove(file);
            }

            _appConfigurationService.SaveConfiguration();

            // The list is rebuilt from the saved configuration so the view drops the removed
            // entries.
            ConfigurationFiles = new ObservableCollection<FileBase>(configuration.ConfigurationFiles);
        }
    }
}
