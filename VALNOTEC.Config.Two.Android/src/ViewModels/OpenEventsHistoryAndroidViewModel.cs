/*
 * Android dialog that lists saved event-history files from the app configuration and turns a
 * chosen file into a list of log events returned to its caller. The list is reloaded from
 * AppConfigurationAndroid each time the view appears and rebuilt after files are imported or
 * removed, with the configuration saved after each change. Open branches on the stored extension:
 * CSV text is parsed line by line, ELG data is AES-256 decoded and handed to the
 * GetDataFromLogFile delegate, which the caller must assign, and LOG files go to the
 * OpenFileInExternalApp action. Only the CSV and ELG paths close the dialog with a result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Application.Core.Domain.Monitor;
using Application.Core.Models;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Services.LogService;
using VALNOTEC.Config.Two.Android.Models;
using VALNOTEC.Config.Two.Android.Models.VALNOTEC.Config.Two.Android.Models;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace VALNOTEC.Config.Two.Android.ViewModels
{
    using Resource = global::Application.Core.Resources.Resource;

    /// <summary>
    /// Вью модель открытия истории событий Android
    /// </summary>
    public class OpenEventsHistoryAndroidViewModel :
        BaseViewModel<int, List<LogEvent>>,
        IFileViewModel
    {
        /// <summary>
        /// Replaced as a whole after each change rather than edited in place, so the view gets a
        /// single property-change notification.
        /// </summary>
        private ObservableCollection<FileBase> _historyEventsFiles;

        /// <summary>
        /// Экземпляр базового контекста приложения
        /// </summary>
        private readonly Application.Core.DataContext.IDataContext _context;

        /// <summary>
        /// Сервис работы с конфигурацией
        /// </summary>
        private readonly IAppConfigurationService _appConfigurationService;

        /// <summary>
        /// Сервис работы с файлами
        /// </summary>
        private readonly IFileService _fileService;

        /// <summary>
        /// Сервис навигации
        /// </summary>
        private readonly IMvxNavigationService _navigationService;

        /// <summary>
        /// Сервис работы с криптографией
        /// </summary>
        private readonly ICryptographyService _cryptographyService;

        /// <summary>
        /// Заголовок
        /// </summary>
        public string Title => Application.Core.Resources.Resource.OpenDots;

        /// <summary>
        /// Действие открытия файла во внешней программе
        /// </summary>
        public Action<FileBase> OpenFileInExternalApp { get; set; }

        /// <summary>
        /// Сохраненные значения настроек для истории
        /// </summary>
        public ObservableCollection<FileBase> HistoryEventsFiles
        {
            get { return _historyEventsFiles; }
            set => SetProperty(ref _historyEventsFiles, value);
        }

        /// <summary>
        /// Лог файл, загруженный с устройства
        /// </summary>
        public Func<string, IEnumerable<LogEvent>> GetDataFromLogFile { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="context">Экземпляр базового контекста приложения</param>
        /// <param name="navigationService">Сервис навигации</param>
        /// <param name="appConfigurationService">Сервис работы с конфигурацией</param>
        /// <param name="cryptographyService">Сервис работы с криптографией</param>
        /// <param name="fileService">Сервис работы с файлами</param>
        public OpenEventsHistoryAndroidViewModel(
            Application.Core.DataContext.IDataContext context,
            IMvxNavigationService navigationService,
            IAppConfigurationService appConfigurationService,
            ICryptographyService cryptographyService,
            IFileService fileService)
        {
            _context = context;
            _cryptographyService = cryptographyService;
            _appConfigurationService = appConfigurationService;
            _navigationService = navigationService;
            _fileService = fileService;
        }

        /// <summary>
        /// Подготавливает вью модель
        /// </summary>
        /// <param name="parameter">Параметры, приходящие при открытии окна</param>
        public override void Prepare(int parameter) { }

        /// <summary>
        /// Вызывается при отображении вью
        /// </summary>
        public override void ViewAppearing()
        {
            // Reloads on every appearance rather than once in Prepare, so changes made to the
            // configuration while this view was hidden are picked up.
            InitHistoryEvents();
        }

        /// <summary>
        /// Открывает файл
        /// </summary>
        /// <param name="file">Файл для открытия</param>
        public async void Open(FileBase file)
        {
            try
            {
                var result = new List<LogEvent>();

                if (file.Extention == FileExtension.Csv)
                {
                    int logEventNumber = 0;
                    var dataForParse = _fileService.LoadTextFile(file.FilePath);
                    // Lines are split on '\n' only and empty entries are dropped, so a trailing
                    // newline adds no line; with CRLF files a '\r' stays at the end of each line
                    // passed to the parser.
                    foreach (var line in dataForParse.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        try
                        {
                            // The counter grows before parsing, so numbers follow line position
                            // even when earlier lines were skipped or failed: with lines A, B and
                            // C where B fails, A gets 0 and C gets 2.
                            var logElement = LogEvent.FromStringCSV(line, logEventNumber++);
                            if (logElement == null)
                            {
                                continue;
                            }
                            result.Add(logElement);
                        }
                        catch
                        {
                            // A bad line is logged and skipped, and the rest of the file still
                            // loads.
                            _logger.Warn("Cannot deserialize " + line);
                        }
                    }
                    // Closing with the list completes the caller's awaited navigation and hands it
                    // the parsed events.
                    await _navigationService.Close(this, result);
                    return;
                }
                else if (file.Extention == FileExtension.Elg)
                {
                    var dataForParse = _fileService.LoadBinaryFile(file.FilePath);
                    // The decoded bytes are turned into text with Encoding.Default and passed to
                    // the delegate; if the delegate is unset, the call throws and ends in the
                    // error dialog.
                    var decodedData = _cryptographyService.AES256Decode(dataForParse);
                    var strData = Encoding.Default.GetString(decodedData);

                    var log = GetDataFromLogFile(strData);

                    result.AddRange(log);
                    
                    await _navigationService.Close(this, result);
                    return;
                }
                else if(file.Extention == FileExtension.Log)
                {
                    // In this case the dialog stays open and returns nothing; a file with any
                    // other extension, such as Unknown, does nothing at all.
                    OpenFileInExternalApp?.Invoke(file);
                }
            }
            catch (Exception exc)
            {
                // A failure to read, decode or parse the whole file is logged and shown as a load
                // error, and the dialog stays open.
                _logger.Info(string.Format("Error loaing file. Error: {0}", exc));
                await DialogAssistant.ShowInfoDialog(_navigationService, this, Resource.CanNotLoadFile, Resource.EventsHistory);
            }
        }

        /// <summary>
        /// Удаляет сохраненные события с устройства
        /// </summary>
        /// <param name="files">События для удаления</param>
        public async void Remove(ICollection<FileBase> files)
        {
            if (files == null)
            {
                return;
            }

            var vm = Mvx.IoCProvider.IoCConstruct<RemoveItemsDialogViewModel>();
            // The confirmation dialog receives the number of selected files and returns whether to
            // delete them.
            var result = await _navigationService.Navigate<int, bool>(vm, files.Count);
            if (!result)
            {
                return;
            }

            var appConfiguratuion = (AppConfigurationAndroid)_appConfigurationService.GetConfiguration();
            foreach (var file in files)
            {
                // An item that is not a HistoryEventsFile ends the method at that point: items
                // before it stay removed in memory, but the configuration is not saved and the
                // list is not rebuilt.
                var item = file as HistoryEventsFile;
                if (item == null)
                {
                    return;
                }
                // Only the configuration entry is removed; this method makes no call to delete the
                // file at its path.
                appConfiguratuion.HistoryEventsFiles.Remove(item);
            }

            _appConfigurationService.SaveConfiguration();
            HistoryEventsFiles = new ObservableCollection<FileBase>(appConfiguratuion.HistoryEventsFiles);
        }

        public void ImportHistoryEvents(string filePath, byte[] result)
        {
            var historyEventsFile = new HistoryEventsFile()
            {
                FilePath = "HistoryEvents/" + filePath,
                FileName = filePath,
                EditedTime = DateTime.Now,
                Extention = GetFileExtension(filePath)
            };

            // The bytes are written before the entry is added, so if the write throws, the
            // configuration is left unchanged.
            _fileService.SaveBinaryFile(historyEventsFile.FilePath, result);
            var appConfiguratuion = (AppConfigurationAndroid)_appConfigurationService.GetConfiguration();
            appConfiguratuion.HistoryEventsFiles.Add(historyEventsFile);
            _appConfigurationService.SaveConfiguration();
            HistoryEventsFiles = new ObservableCollection<FileBase>(appConfiguratuion.HistoryEventsFiles);
        }

        private void InitHistoryEvents()
        {
            // A configuration of another type makes the cast throw, while a null configuration
            // leaves the current list as it was.
            var appConfiguration = (AppConfigurationAndroid)_appConfigurationService.GetConfiguration();

            if (appConfiguration == null)
            {
                return;
            }

            HistoryEventsFiles = new ObservableCollection<FileBase>(appConfiguration.HistoryEventsFiles);
        }

        FileExtension GetFileExtension(string filePath)
        {
            var extention = FileExtension.Unknown;
            // The check looks at the trailing letters without a dot and is case-sensitive:
            // data.log gives Log and data.csv gives Csv, while data.CSV and data.elg give Unknown,
            // so imported files are never marked Elg.
            if (filePath.EndsWith("log"))
            {
                extention = FileExtension.Log;
            }
            else if (filePath.EndsWith("csv"))
            {
                extention = FileExtension.Csv;
            }

            return extention;
        }
    }
}
