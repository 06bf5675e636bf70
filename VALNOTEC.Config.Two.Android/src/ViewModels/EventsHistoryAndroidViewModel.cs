/*
 * Android screen model for the event history that adds three commands to the shared base, each
 * opening a separate view model. OpenCommand gives the base's GetDataFromLogFile parser to the
 * open dialog and, when that dialog closes with a list, replaces the shown events with it.
 * SaveCommand passes the current events, the default file name, the encryption byte source and the
 * monitor to the save screen. FilterCommand passes this instance to the filter dialog, which reads
 * and writes the filter settings on it directly.
 */
using System;
using Application.Core.Domain.Monitor;
using Application.Core.MvvmApp.Utils;
using Application.Core.Resources;
using Application.Core.Services;
using Application.Core.Services.HistoryService;
using Application.Core.Services.LogService;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.ViewModels;

namespace VALNOTEC.Config.Two.Android.ViewModels
{
    using Resource = global::Application.Core.Resources.Resource;

    /// <summary>
    /// Вью модель истории событий под Android
    /// </summary>
    public class EventsHistoryAndroidViewModel : EventsHistoryViewModelBase
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="appConfigurationService">Сервис работы с конфигурацией</param>
        /// <param name="logService">Сервис работы с логом</param>
        /// <param name="historyService">Сервис работы с историей событий</param>
        /// <param name="deviceService">Сервис работы с устройством</param>
        /// <param name="serialPortChecker">Проверяльщик порта</param>
        /// <param name="monitorService">Монитор</param>
        public EventsHistoryAndroidViewModel(
            IAppConfigurationService appConfigurationService,
            ILogService logService,
            IHistoryService historyService,
            IDeviceService deviceService,
            Application.Core.Interfaces.SerialPort.ISerialPortChecker serialPortChecker,
            IMonitorService monitorService)
           : base(
                 appConfigurationService,
                 logService,
                 serialPortChecker,
                 historyService,
                 monitorService,
                 deviceService)
        {
            // Saving starts enabled and is switched off only once events are loaded from a file in
            // OpenCommand.
            CanSaveToFile = true;
        }

        /// <summary>
        /// Открвает лог событий
        /// </summary>
        public async void OpenCommand()
        {
            // Used only as the line index in the error log message below.
            var readEventCounter = 0;
            try
            {
                var viewModelRequest = MvxViewModelRequest<OpenEventsHistoryAndroidViewModel>.GetDefaultRequest();
                // Built through the loader service so the parser delegate can be set on the
                // instance before navigation shows it.
                var vm = (OpenEventsHistoryAndroidViewModel)_loaderService.LoadViewModel(viewModelRequest, null, null);

                vm.GetDataFromLogFile = GetDataFromLogFile;
                // Waits until the open dialog closes; the result is the list it passes on close,
                // or null when it is dismissed without one, in which case the current events stay
                // as they were.
                var logEvents = await _navigationService.Navigate<System.Collections.Generic.List<LogEvent>>(vm);
                if (logEvents != null)
                {
                    // The old data is cleared before the loaded list takes its place, and saving
                    // is turned off for events that came from a file.
                    ClearCommand();

                    LogEvents = logEvents;
                    CanSaveToFile = false;

                    UpdateFilteredCollection();
                }
            }
            catch (Exception exc)
            {
                // Any failure while building the dialog, navigating or handling the result is
                // logged and shown as a load-error dialog; because the method is async void,
                // nothing is rethrown to the caller.
                _logger.Info(string.Format("Error parsing element in line {0}. Error: {1}", readEventCounter, exc));
                await DialogAssistant.ShowInfoDialog(_navigationService, this, Application.Core.Resources.Resource.CanNotLoadFile, Resource.EventsHistory);
            }
        }

        /// <summary>
        /// Открвает окно сохранения лога событий
        /// </summary>
        public void SaveCommand()
        {
            var viewModelRequest = MvxViewModelRequest<SaveEventsHistoryAndroidViewModel>.GetDefaultRequest();
            var vm = (SaveEventsHistoryAndroidViewModel)_loaderService.LoadViewModel(viewModelRequest, null, null);

            // The save screen gets the currently loaded events and the base's source of bytes for
            // encryption, so it writes what this screen holds now.
            vm.LogEvents = LogEvents;
            vm.FileName = DefaultSaveFileName;
            vm.GetLogBytesForEncryption = GetLogBytesForEncryption;
            vm.MonitorService = MonitorService;

            // Navigation is not awaited, so this method returns as soon as the save screen is
            // requested.
            _navigationService.Navigate(vm);
        }

        /// <summary>
        /// Открвает диалог фильтрации 
        /// </summary>
        public void FilterCommand()
        {
            // The filter dialog copies its values from this instance in Prepare and writes them
            // back on close, so the property must be set before navigation.
            var vm = new EventsHistoryFilterDialogViewModel()
            {
                EventsHistoryAndroidViewModel = this
            };

            _navigationService.Navigate(vm);
        }
    }
}
