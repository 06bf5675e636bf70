/*
 * Save-as dialog for the current device configuration on Android. The user picks a file name,
 * defaulting to the current context type's description, and, under the advanced options, an emi or
 * cmi format. TrySaveConfiguration writes the file under Configurations, records it in the app
 * configuration and reports the result in a snackbar. If anything fails, the data context's
 * FileContext is restored from a clone taken beforehand. ShareConfiguration sends the same bytes
 * to Android sharing instead of saving them.
 */
using Android.App;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Application.Core.Models;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Services;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Services.ConfigurationService;
using VALNOTEC.Config.Two.Core.ViewModels;
using VALNOTEC.Config.Two.Core.ViewModels.ConfigurationViewModels;
using Application.Core.Resources;
using Application.Core.Utils;
using Application.Core.Factories;
using Application.Core.DataContext;
using Application.Core.Domain.Device;

namespace VALNOTEC.Config.Two.Android.ViewModels
{
    using Resource = global::Application.Core.Resources.Resource;

    public class SaveConfigurationAndroidViewModel : BaseDialogViewModel, ISaveConfigurationViewModel, IContextChecker
    {
        #region Properties

        public override string Title => Resource.SaveAsDots;

        private string _fileName;
        public string FileName
        {
            get => _fileName;
            set => SetProperty(ref _fileName, value);
        }

        private bool _isAdvancedOptions;
        public bool IsAdvancedOptions
        {
            get => _isAdvancedOptions;
            set => SetProperty(ref _isAdvancedOptions, value);
        }

        private ICollection<FileExtension> _fileExtensions;
        public ICollection<FileExtension> FileExtensions
        {
            get => _fileExtensions;
            set => SetProperty(ref _fileExtensions, value);
        }

        private FileExtension _selectedFileExtension;
        public FileExtension SelectedFileExtension
        {
            get => _selectedFileExtension;
            set => SetProperty(ref _selectedFileExtension, value);
        }

        /// <summary>
        /// Cmi is used only when the advanced options are open and Cmi is selected. For example,
        /// with advanced options hidden and Cmi selected, the file is still emi.
        /// </summary>
        private bool IsEmiFile =>
            !IsAdvancedOptions || _selectedFileExtension != FileExtension.Cmi;

        private readonly IAppConfigurationService _appConfigurationService;
        private readonly IConfigurationService _configurationService;
        private readonly IFileService _fileService;
        private readonly IDataContext _context;
        private readonly IDeviceService _deviceService;

        #endregion

        #region Constructors

        public SaveConfigurationAndroidViewModel(
            IAppConfigurationService appConfigurationService,
            IConfigurationService configurationService,
            IDeviceService deviceService,
            IFileService fileService,
            IDataContext context)
        {
            _appConfigurationService = appConfigurationService;
            _configurationService = configurationService;
            _deviceService = deviceService;
            _fileService = fileService;
            _context = context;

            // The list offers Emi then Cmi, and Emi is selected by default.
            FileExtensions = new List<FileExtension> { FileExtension.Emi, FileExtension.Cmi };
            SelectedFileExtension = FileExtensions.First();
        }

        #endregion

        #region Commands

        public override void ViewAppearing()
        {
            // The name is reset each time the view appears, so an edited name does not carry over
            // between openings.
            FileName = _context.CurrentContext.Type.EnumDescriptionToString();
        }

        public void ShareConfiguration(Activity activity)
        {
            var configurationBytes = _configurationService.GetFileContent(IsEmiFile);
            // The extension follows IsEmiFile, so a name "Alarm" becomes "Alarm.emi" or
            // "Alarm.cmi".
            var fileName = $"{FileName}.{(IsEmiFile ? "emi" : "cmi")}";
            VALNOTEC.Config.Two.Android.Utils.Functions.ShareFile(activity, "shared_configurations", fileName ?? "", configurationBytes);
        }

        public void ChangeAdvancedOptionsVisibilityCommand()
        {
            IsAdvancedOptions = !IsAdvancedOptions;
        }

        public async void TrySaveConfiguration()
        {
            // Cloned before saving, because SaveConfiguration overwrites FileContext.
            IDevice backupFileContext = _deviceService.GetDeviceClone(_context.FileContext);

            try
            {
                await SaveConfiguration();
            }
            catch (System.Exception e)
            {
                _logger.Error($"Can not save configuration {e}");
                _messenger.Publish(new SnackBarMessage(
                    this,
                    SnackBarMessageFactory.AlertMessage(Resource.SavingConfigurationFailed)));
                _context.FileContext = backupFileContext;
            }
        }

        #endregion

        #region Methods

        private async Task SaveConfiguration()
        {
            var device = _deviceService.GetDeviceClone(_context.CurrentContext);
            // FileContext is replaced by a clone of CurrentContext before the bytes are produced.
            // This is the change that the backup in TrySaveConfiguration undoes.
            _context.FileContext = device;

            var configurationBytes = _configurationService.GetFileContent(IsEmiFile);
            var fileName = $"{FileName}.{(IsEmiFile ? "emi" : "cmi")}";
            // For example, FileName "Alarm" with advanced Cmi gives FileName "Alarm.cmi", FilePath
            // "Configurations/Alarm.cmi" and Extention Cmi.
            var file = new VALNOTEC.Config.Two.Android.Models.ConfigurationFile()
            {
                Description = _context.CurrentContext.Type.EnumDescriptionToString(),
                FilePath = $"Configurations/{fileName}",
                FileName = fileName,
                EditedTime = System.DateTime.Now,
                Extention = IsEmiFile ? FileExtension.Emi : FileExtension.Cmi
            };
            // The file is written first. The message, the title update and the configuration
            // record follow only if the write does not throw.
            _fileService.SaveBinaryFile(file.FilePath, configurationBytes);

            _messenger.Publish(new ConfigurationWrittenMessage(this));
            _configurationService.UpdateTitle(file.FilePath, _context.CurrentContext.Type, true);
            ((VALNOTEC.Config.Two.Android.Models.VALNOTEC.Config.Two.Android.Models.AppConfigurationAndroid)_appConfigurationService.GetConfiguration())
                .ConfigurationFiles.Add(file);
            _appConfigurationService.SaveConfiguration();
            // The success snackbar is published after the dialog has closed.
            await CloseCommand();
            _messenger.Publish(new SnackBarMessage(
                this,
                SnackBarMessageFactory.CorrectMessage(Resource.ConfigurationSavedSuccefully)));
        }

        #endregion
    }
}
