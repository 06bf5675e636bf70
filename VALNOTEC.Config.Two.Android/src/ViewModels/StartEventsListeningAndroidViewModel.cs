using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Models;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using VALNOTEC.Config.Two.Android.Models;
using VALNOTEC.Config.Two.Android.Models.VALNOTEC.Config.Two.Android.Models;
using MvvmCross.ViewModels;

namespace VALNOTEC.Config.Two.Android.ViewModels
{
    using Resource = global::Application.Core.Resources.Resource;

    /// <summary>
    /// Вью модель диалога запуска прослушки событий
    /// </summary>
    public class StartEventsListeningAndroidViewModel : BaseDialogViewModel<int, HistoryEventsFile>
    {
        /// <summary>
        /// Заголовок
        /// </summary>
        private string _title;

        private string _fileName;
        /// <summary>
        /// Расширенные настройки
        /// </summary>
        private bool _isAdvancedOptions;

        /// <summary>
        /// Список форматов сохраняемого файла
        /// </summary>
        private ICollection<FileExtension> _fileExtensions;

        /// <summary>
        /// Выбранный формат сохраняемого файла
        /// </summary>
        private FileExtension _selectedFileExtension;

        /// <summary>
        /// Сервис работы с конфигурацией
        /// </summary>
        private readonly IAppConfigurationService _appConfigurationService;

        /// <summary>
        /// Экземпляр базового контекста приложения
        /// </summary>
        private readonly Application.Core.DataContext.IDataContext _context;

        /// <summary>
        /// Заголовок
        /// </summary>
        public override string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        /// <summary>
        /// Имя файла
        /// </summary>
        public string FileName
        {
            get => _fileName;
            set => SetProperty(ref _fileName, value);
        }

        /// <summary>
        /// Расширенные настройки
        /// </summary>
        public bool IsAdvancedOptions
        {
            get => _isAdvancedOptions;
            set => SetProperty(ref _isAdvancedOptions, value);
        }


        /// <summary>
        /// Список форматов сохраняемого файла
        /// </summary>
        public ICollection<FileExtension> FileExtensions
        {
            get => _fileExtensions;
            set => SetProperty(ref _fileExtensions, value);
        }

        /// <summary>
        /// Выбранный формат сохраняемого файла
        /// </summary>
        public FileExtension SelectedFileExtension
        {
            get => _selectedFileExtension;
            set => SetProperty(ref _selectedFileExtension, value);
        }

        /// <summary>
        /// Является ли файл сохранения логом
        /// </summary>
        bool IsLogFile => IsAdvancedOptions && _selectedFileExtension == FileExtension.Log;

        /// <summary>
        /// Монитор событий
        /// </summary>
        public IMonitorService MonitorService { get; set; }

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="appConfigurationService">Сервис работы с конфигурацией</param>
        /// <param name="context">Экземпляр базового контекста приложения</param>
        public StartEventsListeningAndroidViewModel(IAppConfigurationService appConfigurationService, Application.Core.DataContext.IDataContext context)
        {
            _appConfigurationService = appConfigurationService;
            _context = context;

            FileExtensions = new List<FileExtension>()
            {
                FileExtension.Csv,
                FileExtension.Log
            };
            // Csv is selected first, so a plain save without advanced options always produces a
            // CSV file.
            SelectedFileExtension = FileExtensions.First();
            Title = Resource.SaveAsDots;
        }

        /// <summary>
        /// Изменяет видимость расширенных настроек
        /// </summary>
        public void ChangeAdvancedOptionsVisibilityCommand()
        {
            // Hiding the advanced options keeps SelectedFileExtension; only IsLogFile stops
            // treating it as a log.
            IsAdvancedOptions = !IsAdvancedOptions;
        }

        /// <summary>
        /// Запускает прослушку событий
        /// </summary>
        public async void StartListening()
        {
            try
            {
                // The extension comes from IsLogFile, so "log" is used only when advanced options
                // are open and Log is selected; otherwise the name always ends in "csv". An empty
                // FileName gives ".csv".
                var fileName = $"{FileName}.{(IsLogFile ? "log" : "csv")}";
                // Extention is copied from SelectedFileExtension without the advanced-options
                // check, so it can say Log while the name ends in "csv" if the options panel was
                // closed after choosing Log.
                var historyEventsFile = new HistoryEventsFile()
                {
                    Description = Application.Core.Utils.Functions.EnumDescriptionToString(_context.CurrentContext.Type),
                    FilePath = $"HistoryEvents/{fileName}",
                    FileName = fileName,
                    EditedTime = DateTime.Now,
                    Extention = SelectedFileExtension,
                };

                ((AppConfigurationAndroid)_appConfigurationService.GetConfiguration()).HistoryEventsFiles.Add(historyEventsFile);
                // The new entry is saved to the configuration before the dialog closes, so it
                // appears in the saved histories list even if listening never starts.
                _appConfigurationService.SaveConfiguration();

                // The caller receives the new file description as the dialog result; null means no
                // file was created.
                await CloseCommand(historyEventsFile);
            }
            catch (Exception ex)
            {
                _logger.Error($"Can not start event listening {ex}");
                // Any failure, including a configuration that is not AppConfigurationAndroid,
                // closes the dialog with null instead of leaving it open.
                await CloseCommand(null);
            }
        }

        /// <summary>
        /// The dialog takes no input from its parameter; all state comes from the constructor and
        /// the bindings.
        /// </summary>
        public override void Prepare(int parameter)
        {
        }
    }
}
