/*
 * Extends the shared control panel log for Android so that each incoming single event can also be
 * appended to a file, and adds save, listen-to-file, filter and auto-scroll commands.
 * StartListeningCommand gets the target file from a dialog and turns file logging on, and
 * ReceivedLogEvent then writes each event to that file before the base handling runs. The save and
 * listen dialogs are loaded through the loader service and filled in before navigation, and both
 * offer CSV and TXT with CSV preselected.
 */
using System;
using Application.Core.Domain.Monitor;
using VALNOTEC.Config.Two.Core.Messages;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Plugin.Messenger;
using Application.Core.Services;
using VALNOTEC.Config.Two.Android.Models;
using Application.Core.Models;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Android.ViewModels
{
    public class ControlPanelLogAndroidViewModel : Core.ViewModels.ControlPanelLogBaseViewModel
    {
        #region Whole Class

        private bool _isFileLogging;
        /// <summary>
        /// Holds the file returned by the last listening dialog that returned one; it is kept after
        /// logging stops and replaced on the next successful listen.
        /// </summary>
        private HistoryEventsFile _file;
        private IFileService _fileService;
        
        public ControlPanelLogAndroidViewModel(IMonitorService monitorService, IFileService fileService) : base(
            monitorService)
        {
            _fileService = fileService;
            // Events arrive on the main thread, so file appends and base handling run there, and
            // the subscription token is kept in the base list.
            _subscriptionTokens.Add(_messenger.SubscribeOnMainThread<ReceivedSingleEventMessage>(ReceivedLogEvent));
        }

        public bool IsFileLogging
        {
            get => _isFileLogging;
            set => SetProperty(ref _isFileLogging, value);
        }

        public void SaveCommand()
        {
            MvxViewModelRequest request = MvxViewModelRequest<SaveEventsHistoryAndroidViewModel>.GetDefaultRequest();
            // The dialog is loaded here rather than navigated to by type, so its properties can be
            // set before it is shown.
            SaveEventsHistoryAndroidViewModel saveEventsHistoryAndroidViewModel = (SaveEventsHistoryAndroidViewModel)_loaderService.LoadViewModel(request, default);
            saveEventsHistoryAndroidViewModel.LogEvents = LogEvents;
            saveEventsHistoryAndroidViewModel.FileName = DefaultSaveFileName;
            saveEventsHistoryAndroidViewModel.MonitorService = MonitorService;
            saveEventsHistoryAndroidViewModel.FileExtensions = new List<FileExtension>()
                {FileExtension.Csv, FileExtension.Txt};
            // CSV is listed first, so it is the preselected format.
            saveEventsHistoryAndroidViewModel.SelectedFileExtension =
                saveEventsHistoryAndroidViewModel.FileExtensions.First();
            _navigationService.Navigate(saveEventsHistoryAndroidViewModel);
        }

        public async void StartListeningCommand()
        {
            MvxViewModelRequest request =
                MvxViewModelRequest<StartEventsListeningAndroidViewModel>.GetDefaultRequest();
            StartEventsListeningAndroidViewModel startEventsListeningViewModel =
                (StartEventsListeningAndroidViewModel)_loaderService.LoadViewModel(request, default);
            startEventsListeningViewModel.FileName = DefaultSaveFileName;
            startEventsListeningViewModel.MonitorService = MonitorService;

            startEventsListeningViewModel.Title = Application.Core.Resources.Resource.StartListeningEventsToFile;
            startEventsListeningViewModel.FileExtensions = new List<FileExtension>()
                {FileExtension.Csv, FileExtension.Txt};
            startEventsListeningViewModel.SelectedFileExtension =
                startEventsListeningViewModel.FileExtensions.First();
            
            // Logging turns on when this dialog returns a file, and _file is replaced by its
            // result.
            var result = await _navigationService.Navigate<HistoryEventsFile>(startEventsListeningViewModel);
            // Null means no file was chosen, so logging and the earlier file stay as they were.
            if (result == null)
            {
                return;
            }
            _file = result;
            IsFileLogging = true;
        }

        public void StopListeningCommand()
        {
            // Only the flag changes; _file is neither cleared nor closed.
            IsFileLogging = false;
        }

        protected override void ReceivedLogEvent(ReceivedSingleEventMessage message)
        {
            // The file write comes first, so an append that throws also stops base handling of
            // that event.
            if (IsFileLogging)
            {
                LogEventToFile(message.LogEvent);
            }

            base.ReceivedLogEvent(message);
        }

        public void LogEventToFile(LogEvent e)
        {
            
            // The format follows the end of the file name and the check is case-sensitive:
            // 'events.csv' gets ToStringCSV, while 'events.txt' or 'EVENTS.CSV' gets ToString.
            // Each event becomes one line. _file must already be set, which StartListeningCommand
            // does before it turns logging on.
            _fileService.Append(_file.FilePath, LogEventToString(e, _file.FileName.EndsWith("csv")) + Environment.NewLine);

        }

       

        private string LogEventToString(LogEvent logEvent, bool isCsv)
        {
            if (!isCsv)
            {
                return logEvent.ToString();
            }

            return logEvent.ToStringCSV();
        }

        public void FilterCommand()
        {
            // The filter dialog is handed this instance; it reads the current filter from it in
            // Prepare and writes the values back on close.
            ControlPanelLogFilterDialogAndroidViewModel controlPanelLogFilter = new ControlPanelLogFilterDialogAndroidViewModel
            {
                ControlPanelLogAndroidViewModel = this
            };

            _navigationService.Navigate(controlPanelLogFilter);
        }

        public void DisableAutoScrollCommand()
        {
            // The auto-scroll commands only set IsAutoScroll; the base class acts on it.
            IsAutoScroll = false;
        }

        public void EnableAutoScrollCommand()
        {
            IsAutoScroll = true;
        }
        #endregion
    }
}
