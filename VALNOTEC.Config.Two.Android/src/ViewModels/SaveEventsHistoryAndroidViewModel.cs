/*
 * Backs the dialog that saves or shares the event history. The caller supplies LogEvents for text
 * output and GetLogBytesForEncryption for the encrypted format. While advanced options are hidden,
 * the format is the first entry of FileExtensions; while they are shown, it is
 * SelectedFileExtension. Saving writes the file under HistoryEvents/, records it in
 * AppConfigurationAndroid, saves that configuration, closes the dialog and then announces success.
 * Sharing builds the same content and passes it to the share helper without storing anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Application.Core.DataContext;
using Application.Core.Domain.Monitor;
using Application.Core.Factories;
using Application.Core.Models;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Services;
using VALNOTEC.Config.Two.Android.Models;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.Services.ConfigurationService;
using MvvmCross.Commands;
using Application.Core.Resources;
using Converters = Application.Core.Utils.Converters;
using Functions = Application.Core.Utils.Functions;
using AppConfigurationAndroid = VALNOTEC.Config.Two.Android.Models.VALNOTEC.Config.Two.Android.Models.AppConfigurationAndroid;

namespace VALNOTEC.Config.Two.Android.ViewModels
{
    using Resource = global::Application.Core.Resources.Resource;

    public class SaveEventsHistoryAndroidViewModel : BaseDialogViewModel
    {
        #region Propeties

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
        /// The &amp;&amp; operator binds tighter than ||, so each flag means either hidden options
        /// with a matching first entry, or shown options with a matching selection. With the
        /// constructor's list, hidden options give Elg, so only IsElgFile is true. Showing options
        /// and picking Csv makes only IsCsvFile true.
        /// </summary>
        private bool IsLogFile => !IsAdvancedOptions && FileExtensions.First() == FileExtension.Log ||
                                  IsAdvancedOptions && _selectedFileExtension == FileExtension.Log;

        private bool IsCsvFile => !IsAdvancedOptions && FileExtensions.First() == FileExtension.Csv ||
                                  IsAdvancedOptions && _selectedFileExtension == FileExtension.Csv;

        private bool IsElgFile => !IsAdvancedOptions && FileExtensions.First() == FileExtension.Elg ||
                                  IsAdvancedOptions && _selectedFileExtension == FileExtension.Elg;

        /// <summary>
        /// Must be set before log or csv output, because GetTextFileContent iterates it directly.
        /// </summary>
        public ICollection<LogEvent> LogEvents { get; set; }

        public IMonitorService MonitorService { get; set; }

        /// <summary>
        /// Called only for the elg format. Its bytes are AES-256 encoded before being written or
        /// shared.
        /// </summary>
        public Func<byte[]> GetLogBytesForEncryption { get; set; }

        #endregion

        private readonly IAppConfigurationService _appConfigurationService;
        private readonly IConfigurationService _configurationService;
        private readonly IFileService _fileService;
        private readonly IDataContext _context;
        private readonly IDeviceService _deviceService;
        private readonly ICryptographyService _cryptographyService;

        #region Contructor

        public SaveEventsHistoryAndroidViewModel(IAppConfigurationService appConfigurationService,
            IConfigurationService configurationService,
            IDeviceService deviceService,
            ICryptographyService cryptographyService,
            IFileService fileService,
            IDataContext context)
        {
            _cryptographyService = cryptographyService;
            _appConfigurationService = appConfigurationService;
            _configurationService = configurationService;
            _deviceService = deviceService;
            _fileService = fileService;
            _context = context;

            // The order matters: the first entry, Elg, is the format used while advanced options
            // are hidden, and it is also the initial selection.
            FileExtensions =
                new List<FileExtension>
                {
                    FileExtension.Elg, FileExtension.Csv, FileExtension.Log
                };
            SelectedFileExtension = FileExtensions.First();
        }

        #endregion


        public void ShareHistoryEvents(Activity activity)
        {
            // With FileName "events" and options hidden, this yields "events.elg". The name is
            // passed only to the share helper and is not recorded in the configuration.
            string filePath =
                FileName + "." + (IsLogFile ? "log" : IsCsvFile ? "csv" : "elg");

            // An "elg" file is shared encrypted, as saving writes it; the other types share the
            // text rendering. A null FileName still yields ".log" and the like, so the ""
            // fallback only guards the concatenated string.
            Utils.Functions.ShareFile(activity, "shared_history_events", filePath ?? "",
                IsElgFile ? _cryptographyService.AES256Encode(GetLogBytesForEncryption())
                    : Application.Core.Utils.Converters.ToBytes(GetTextFileContent()));
        }

        /// <summary>
        /// Toggling changes where the format flags read from: the first list entry while hidden,
        /// the selection while shown.
        /// </summary>
        public void ChangeAdvancedOptionsVisibilityCommand()
        {
            IsAdvancedOptions = !IsAdvancedOptions;
        }

        /// <summary>
        /// An async void entry point. Exceptions from SaveEventsHistory are caught here, logged and
        /// reported as an alert snackbar, so a failure before the close leaves the dialog open.
        /// </summary>
        public async void TrySaveHistoryEvents()
        {
            try
            {
                await SaveEventsHistory();
            }
            catch (Exception ex)
            {
                _logger.Error($"Can not save history events {ex}");
                _messenger.Publish(new SnackBarMessage(this,
                    SnackBarMessageFactory.AlertMessage(Resource.SavingEventsFailed)));
            }
        }

        private async Task SaveEventsHistory()
        {
            // For FileName "events" with Csv selected and options shown, this gives "events.csv",
            // stored as HistoryEvents/events.csv.
            var fileName = FileName + "." +
                           (IsLogFile ? "log" : IsCsvFile ? "csv" : "elg");

            // Extention records the same type as the suffix chosen by IsLogFile, IsCsvFile and
            // IsElgFile, whether or not advanced options are shown.
            var file = new HistoryEventsFile
            {
                Description = Functions.EnumDescriptionToString(_context.CurrentContext.Type),
                FilePath = $"HistoryEvents/{fileName}",
                FileName = fileName,
                EditedTime = DateTime.Now,
                Extention = IsLogFile ? FileExtension.Log : IsCsvFile ? FileExtension.Csv : FileExtension.Elg
            };

            // Elg content is binary and encrypted, while log and csv content is written as text.
            if (IsElgFile)
            {
                var bytesForEncryption = GetLogBytesForEncryption();
                var bytes = _cryptographyService.AES256Encode(bytesForEncryption);
                _fileService.SaveBinaryFile(file.FilePath, bytes);
            }
            else
            {
                var textFileContent = GetTextFileContent();
                _fileService.SaveTextFile(file.FilePath, textFileContent);
            }

            // The entry is added and the configuration saved only after the file write returns
            // without throwing.
            var configuration = (AppConfigurationAndroid) _appConfigurationService.GetConfiguration();
            configuration.HistoryEventsFiles.Add(file);
            _appConfigurationService.SaveConfiguration();
 
            // The success snackbar is published only after the dialog has closed.
            await CloseCommand();

            _messenger.Publish(new SnackBarMessage(this,
                SnackBarMessageFactory.CorrectMessage(Resource.EventsSavedSuccefully)));
        }

        private string GetTextFileContent()
        {
            var builder = new StringBuilder();
            foreach (var item in LogEvents)
            {
                // One line per event: the log format uses ToString and csv uses ToStringCSV. Elg
                // never reaches here, because both the save path and the share path branch off
                // before calling this method.
                builder.AppendLine(IsLogFile ? item.ToString() : item.ToStringCSV());
            }

            return builder.ToString();
        }
    }
}
