/*
 * Backs the Android firmware screen: it lists the firmware files recorded in the app
 * configuration, imports new firmware images into that list, removes entries after the user
 * confirms, and starts an update from a chosen file. Each list change edits the cast
 * AppConfigurationAndroid, saves it through the configuration service, and then replaces
 * FirmwareFiles with a fresh ObservableCollection so bound views see the new list. Opening a file
 * loads its bytes and builds a progress dialog. PropertyChanged keeps that dialog in step with the
 * base class's Progress, CurrentStep, ErrorText and DisplayConnectionButton, and the bytes go to
 * the base Update. The last opened file is kept so Retry can run the same update again.
 */
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Provider;
using AndroidX.Core.Content;
using Application.Core.DataContext;
using Application.Core.Interfaces.SerialPort;
using Application.Core.Models;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Models;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using Java.IO;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Droid.Support.Fragment;
using MvvmCross.Plugin.Color;
using MvvmCross.ViewModels;
using MvvmCross.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Timers;
using AppConfigurationAndroid = VALNOTEC.Config.Two.Android.Models.VALNOTEC.Config.Two.Android.Models.AppConfigurationAndroid;

namespace VALNOTEC.Config.Two.Android.ViewModels
{
    using Resource = global::Application.Core.Resources.Resource;

    public class FirmwareUpdateAndroidViewModel : FirmwareUpdateBaseViewModel, IFileViewModel
    {
        /// <summary>
        /// Always replaced with a whole new collection rather than edited in place, so the property
        /// setter raises the change notification.
        /// </summary>
        private ObservableCollection<FileBase> _firmwareFiles;

        public ObservableCollection<FileBase> FirmwareFiles
        {
            get => _firmwareFiles;
            set => SetProperty(ref _firmwareFiles, value);
        }

        private readonly IAppConfigurationService _appConfigurationService;
        private readonly IAndroidApplicationContext _androidApplicationContext;
        private readonly IFileService _fileService;
        private readonly IFirmwareService _firmwareService;
        /// <summary>
        /// Holds the item most recently passed to Open, or null when that item was not a
        /// FirmwareFile. Retry reopens whatever this holds.
        /// </summary>
        private FirmwareFile _firmwareFile;

        public FirmwareUpdateAndroidViewModel(IAndroidApplicationContext androidApplicationContext,
            IFirmwareService firmwareService,
            ISerialPortChecker serialPortChecker,
            IAppConfigurationService appConfigurationService,
            IFileService fileService) : base(appConfigurationService, firmwareService, serialPortChecker)
        {
            _appConfigurationService = appConfigurationService;
            _androidApplicationContext = androidApplicationContext;
            _fileService = fileService;
            _firmwareService = firmwareService;

            // Retry reruns Open with the remembered file. If the last Open received a non-firmware
            // item, the field is null and Open returns at once.
            Retry += () => { Open(_firmwareFile); };
        }

        public override void ViewAppearing()
        {
            // Reloads the list each time the view appears, so entries added or removed through the
            // stored configuration show up.
            InitConfiguration();
        }

        public async void Open(FileBase fileBase)
        {
            // The as-cast yields null for a null argument or any other FileBase subtype, and that
            // ends the call before any file is read.
            _firmwareFile = fileBase as FirmwareFile;
            if (_firmwareFile == null)
            {
                return;
            }

            var firmware = _fileService.LoadBinaryFile(_firmwareFile.FilePath);
            // The same token source goes to the dialog, for its Cancel button, and to Update, so
            // cancelling in the dialog reaches the running update.
            var cancelTokenSource = new CancellationTokenSource();

            // Steps
            UpdateSteps();
            // Progress Dialog
            var progressDialog = Mvx.IoCProvider.IoCConstruct<ProgressDialogViewModel>();
            progressDialog.Title = Resource.FirmwareUpdate;
            progressDialog.CancelText = Resource.Cancel1;
            progressDialog.Steps = Steps;
            // First() needs UpdateSteps to have filled Steps with at least one step. The first
            // step is marked current before the dialog is shown.
            progressDialog.Steps.First().IsCurrent = true;
            progressDialog.Progress = Progress;
            progressDialog.TokenSource = cancelTokenSource;

            // Relays the base class's change notifications to the dialog by property name, so the
            // dialog reflects progress, step, error text and the connection-button flag while
            // Update runs.
            PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(Progress))
                {
                    progressDialog.Progress = Progress;
                }

                if (args.PropertyName == nameof(CurrentStep))
                {
                    progressDialog.CurrentStep = CurrentStep;
                }

                if (args.PropertyName == nameof(ErrorText))
                {
                    progressDialog.ErrorText = ErrorText;
                }

                if (args.PropertyName == nameof(DisplayConnectionButton))
                {
                    progressDialog.DisplayConnectionButton = DisplayConnectionButton;
                }
            };

            // Update receives the image bytes, the shared token source and a callback that closes
            // the progress dialog through the navigation service.
            Update(firmware, cancelTokenSource, () => { _navigationService.Close(progressDialog); });

            await _navigationService.Navigate(progressDialog);
            // Once navigation returns, the dialog's current step is set to the type of the first
            // step.
            progressDialog.CurrentStep = Steps.First().Type;
        }

        public async void Remove(ICollection<FileBase> files)
        {
            if (files == null)
            {
                return;
            }

            var viewModel = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();
            // The dialog is given the number of selected items and returns true only on
            // confirmation. Any other answer leaves the configuration untouched.
            var confirm = await _navigationService.Navigate<int, bool>(viewModel, files.Count);
            if (!confirm)
            {
                return;
            }

            var configuration = (AppConfigurationAndroid) _appConfigurationService.GetConfiguration();
            foreach (var item in files)
            {
                if (item is not FirmwareFile file)
                {
                    return;
                }

                // List.Remove matches entries with FirmwareFile's Equals. An item with no match is
                // skipped silently.
                configuration.FirmwareFiles.Remove(file);
            }

            _appConfigurationService.SaveConfiguration();

            FirmwareFiles = new ObservableCollection<FileBase>(configuration.FirmwareFiles);
        }

        public void ImportFirmware(string filePath, byte[] firmwareData)
        {
            // The name read from the image bytes becomes the Description shown for the new entry.
            var firmwareName = _firmwareService.GetFirmwareName(firmwareData);
            // Drops only the last extension: "fw.v2.bin" gives "fw.v2", which is stored as
            // Firmwares/fw.v2.efi2. A path with no dot makes LastIndexOf return -1, so Substring
            // throws before anything is written.
            var fileName = filePath.Substring(0, filePath.LastIndexOf(".", StringComparison.Ordinal));

            // Extention records Efi even though the stored name ends in .efi2.
            var file = new FirmwareFile
            {
                Description = firmwareName,
                FilePath = $"Firmwares/{fileName}.efi2",
                FileDictionary = "Firmwares",
                FileName = fileName,
                EditedTime = DateTime.Now,
                Extention = FileExtension.Efi
            };

            // Makes sure a Firmwares folder exists in the app's files directory before the image
            // is saved under the Firmwares/ path.
            var dictionary = new Java.IO.File(_androidApplicationContext.Context.FilesDir, file.FileDictionary);
            dictionary.Mkdir();
            _fileService.SaveBinaryFile(file.FilePath, firmwareData);

            var configuration = (AppConfigurationAndroid) _appConfigurationService.GetConfiguration();
            configuration.FirmwareFiles.Add(file);
            _appConfigurationService.SaveConfiguration();

            FirmwareFiles = new ObservableCollection<FileBase>(configuration.FirmwareFiles);
        }

        private void InitConfiguration()
        {
            var configuration = (AppConfigurationAndroid) _appConfigurationService.GetConfiguration();
            // A null configuration leaves FirmwareFiles as it was, which is null on the first
            // appearance.
            if (configuration == null)
            {
                return;
            }

            FirmwareFiles = new ObservableCollection<FileBase>(configuration.FirmwareFiles);
        }
    }
}
