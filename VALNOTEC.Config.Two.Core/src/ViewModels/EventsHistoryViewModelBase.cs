/*
 * Reads a device's event history through the connection service, keeps the parsed events in a list
 * and shows a filtered, date-grouped view of them. StartConnectionCommand resets state and calls
 * StartReadHistory, which runs TryReadHistory on a worker thread. ReadHistory then builds a
 * ReadHistoryInputModel whose callbacks ask for codes and passwords on the main thread and pass
 * each received sector to OnHistorySectorReceived. Accepted sectors add their events to the front
 * of LogEvents and their raw bytes to _fifoMap, which GetLogBytesForEncryption writes out as text
 * that GetDataFromLogFile can parse back. Every filter property change rebuilds FilteredLogEvents
 * through UpdateFilteredCollection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using VALNOTEC.Config.Two.Core.Messages;
using Application.Core.Domain.Device;
using Application.Core.Domain.Monitor;
using Application.Core.Domain.Monitor.MonitorEvents;
using Application.Core.Domain.History;
using Application.Core.Exceptions;
using Application.Core.Services.HistoryService;
using Application.Core.Services.OsmCommandClient;
using Application.Core.Interfaces.SerialPort;
using Application.Core.MvvmApp;
using Application.Core.MvvmApp.Utils;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Services;
using Application.Core.Services.LogService;
using Resources = Application.Core.Resources;
using VALNOTEC.Config.Two.Core.Utils;
using Application.Core.Domain.Connection;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    using Models = Application.Core.Models;
    /// <summary>
    /// Abstract base for the events history dialog. Derived types pass in the services and can use
    /// MonitorService, DefaultSaveFileName, GetDataFromLogFile and UpdateFilteredCollection.
    /// </summary>
    public abstract class EventsHistoryViewModelBase : BaseDialogViewModel, IEventsHistoryViewModel
    {
        #region Fields

        /// <summary>
        /// All events read so far, unfiltered. Each accepted sector's events are inserted at the
        /// front, so the sector received last sits first.
        /// </summary>
        private List<LogEvent> _logEvents;
        /// <summary>
        /// The events from LogEvents that pass FilterFunction, kept in the same relative order,
        /// with group-starter flags and group ids set per run of equal GroupDate.
        /// </summary>
        private ObservableCollection<LogEvent> _filteredLogEvents;
        private ObservableCollection<MonitorFilteringEventType> _filteringEventTypes;
        /// <summary>
        /// True when a date or type filter is currently narrowing the list. Recomputed by
        /// UpdateFilteredCollection and ExtraFilteringCommand.
        /// </summary>
        private bool _isExtraFiltering;
        private bool _isExtraFilteringVisible;

        private string _connectionContent;
        private string _pauseResumeContent;
        private bool _isReadingHistory;

        /// <summary>
        /// Total sectors reported by the device. SectorCurrent counts accepted sectors and never
        /// goes above it.
        /// </summary>
        private int _sectorCount;
        private int _sectorCurrent;
        private int _progressPercent;

        private string _filterText;
        private DateTime? _filterDateStart;
        private DateTime? _filterDateEnd;
        private bool _isFilterDate;
        private bool _isFilterTypes;
        /// <summary>
        /// Tri-state summary of the type checkboxes: true when all are selected, false when none
        /// are, null when some are.
        /// </summary>
        private bool? _isAnyFilterTypesSelected;
        private DateTime? _filterTimeStart;
        private DateTime? _filterTimeEnd;
        private bool _canSaveToFile;
        private string _windowTitle;

        private bool _isDeviceBasicInfo;
        private string _serialNumber;
        private string _hardwareVersion;
        private string _firmwareVersion;
        private DeviceType _type;

        #endregion

        #region Properties

        public List<LogEvent> LogEvents
        {
            get => _logEvents;
            set => SetProperty(ref _logEvents, value);
        }

        public ObservableCollection<LogEvent> FilteredLogEvents
        {
            get => _filteredLogEvents;
            set => SetProperty(ref _filteredLogEvents, value);
        }

        public ObservableCollection<MonitorFilteringEventType> FilteringEventTypes
        {
            get => _filteringEventTypes;
            set => SetProperty(ref _filteringEventTypes, value);
        }

        public bool IsExtraFiltering
        {
            get => _isExtraFiltering;
            set => SetProperty(ref _isExtraFiltering, value);
        }

        public bool IsExtraFilteringVisible
        {
            get => _isExtraFilteringVisible;
            set
            {
                // The checkboxes bound to IsFilterDate and IsFilterTypes are notified again
                // whenever the panel is shown or hidden.
                SetProperty(ref _isExtraFilteringVisible, value);
                RaisePropertyChanged(() => IsFilterDate);
                RaisePropertyChanged(() => IsFilterTypes);
            }
        }

        public string ConnectionContent
        {
            get => _connectionContent;
            set => SetProperty(ref _connectionContent, value);
        }

        public string PauseResumeContent
        {
            get => _pauseResumeContent;
            set => SetProperty(ref _pauseResumeContent, value);
        }

        public bool IsReadingHistory
        {
            get => _isReadingHistory;
            private set
            {
                SetProperty(ref _isReadingHistory, value);
                // The connect button label follows the reading state: a stop label while reading,
                // a start label otherwise.
                ConnectionContent = value ? Resources.Resource.HistoryStop : Resources.Resource.HistoryStart;
            }
        }

        public int SectorCount
        {
            get => _sectorCount;
            set => SetProperty(ref _sectorCount, value);
        }

        public int SectorCurrent
        {
            get => _sectorCurrent;
            set => SetProperty(ref _sectorCurrent, value);
        }

        public int ProgressPercent
        {
            get => _progressPercent;
            set => SetProperty(ref _progressPercent, value);
        }

        public string FilterText
        {
            get => _filterText;
            set
            {
                // An unchanged value returns early, so the list is not rebuilt for a repeated
                // assignment.
                if (_filterText == value) return;
                SetProperty(ref _filterText, value);
                UpdateFilteredCollection();
            }
        }

        public DateTime? FilterDateStart
        {
            get => _filterDateStart;
            set
            {
                SetProperty(ref _filterDateStart, value);
                // The date range only affects the list while IsFilterDate is on, so the rebuild is
                // skipped otherwise. The display text and the range warning are refreshed in
                // either case.
                if (IsFilterDate) UpdateFilteredCollection();
                RaisePropertyChanged(() => FilterDateStartText);
                RaisePropertyChanged(() => InvalidText);
            }
        }

        /// <summary>
        /// Day.month.year text of the start date, or null when no date is set.
        /// </summary>
        public string FilterDateStartText => FilterDateStart?.ToString("dd.MM.yyyy");

        public DateTime? FilterDateEnd
        {
            get => _filterDateEnd;
            set
            {
                SetProperty(ref _filterDateEnd, value);
                if (IsFilterDate) UpdateFilteredCollection();
                RaisePropertyChanged(() => FilterDateEndText);
                RaisePropertyChanged(() => InvalidText);
            }
        }

        public string FilterDateEndText => FilterDateEnd?.ToString("dd.MM.yyyy");

        public bool IsFilterDate
        {
            get => _isFilterDate;
            set
            {
                SetProperty(ref _isFilterDate, value);
                // Turning the date filter on makes FilterFunction read all four date and time
                // values with .Value, so none of them may be null at that point.
                UpdateFilteredCollection();
            }
        }

        public bool IsFilterTypes
        {
            get => _isFilterTypes;
            set
            {
                SetProperty(ref _isFilterTypes, value);
                UpdateFilteredCollection();
            }
        }

        public bool? IsAnyFilterTypesSelected
        {
            get => _isAnyFilterTypesSelected;
            set
            {
                SetProperty(ref _isAnyFilterTypesSelected, value);
                // The flag stops UpdateFilteredCollection from recomputing this tri-state from the
                // individual types. Without it, the value just set would be overwritten before
                // AllTypesFilteringCommand applies it to every type.
                skipFilterUpdate = true;
                UpdateFilteredCollection();
                skipFilterUpdate = false;
            }
        }

        public DateTime? FilterTimeStart
        {
            get => _filterTimeStart;
            set
            {
                SetProperty(ref _filterTimeStart, value);
                if (IsFilterDate) UpdateFilteredCollection();
                RaisePropertyChanged(() => FilterTimeStartText);
                RaisePropertyChanged(() => InvalidText);
            }
        }

        /// <summary>
        /// Only the time of day of FilterTimeStart is used. FilterFunction adds it to the date of
        /// FilterDateStart.
        /// </summary>
        public string FilterTimeStartText => FilterTimeStart?.ToString("HH:mm");

        public DateTime? FilterTimeEnd
        {
            get => _filterTimeEnd;
            set
            {
                SetProperty(ref _filterTimeEnd, value);
                if (IsFilterDate) UpdateFilteredCollection();
                RaisePropertyChanged(() => FilterTimeEndText);
                RaisePropertyChanged(() => InvalidText);
            }
        }

        public string FilterTimeEndText => FilterTimeEnd?.ToString("HH:mm");

        public bool CanSaveToFile
        {
            get => _canSaveToFile;
            set => SetProperty(ref _canSaveToFile, value);
        }

        public string WindowTitle
        {
            get => _windowTitle;
            set => SetProperty(ref _windowTitle, value);
        }
        
        public bool IsDeviceBasicInfo
        {
            get => _isDeviceBasicInfo;
            set => SetProperty(ref _isDeviceBasicInfo, value);
        }
        
        public string SerialNumber
        {
            get => _serialNumber;
            set => SetProperty(ref _serialNumber, value);
        }

        public string HardwareVersion
        {
            get => _hardwareVersion;
            set => SetProperty(ref _hardwareVersion, value);
        }

        public string FirmwareVersion
        {
            get => _firmwareVersion;
            set => SetProperty(ref _firmwareVersion, value);
        }

        public DeviceType Type
        {
            get => _type;
            set => SetProperty(ref _type, value);
        }

        /// <summary>
        /// Empty while the range is valid or incomplete, otherwise the invalid-date message. Every
        /// date and time setter raises it again.
        /// </summary>
        public string InvalidText => GetInvalidText(FilterDateStart, FilterTimeStart, FilterDateEnd, FilterTimeEnd);

        public override string Title => Resources.Resource.EventsHistory;

        #endregion

        #region Events

        /// <summary>
        /// Raised at the end of CloseCommand, after the navigation service has closed this view
        /// model.
        /// </summary>
        public event Action Closing;

        /// <summary>
        /// Raised only by a full rebuild of FilteredLogEvents. The incremental path used while
        /// sectors arrive raises a property change instead.
        /// </summary>
        public event Action CollectionChanged;

        #endregion

        #region Protected stuff

        /// <summary>
        /// Builds a name such as "{Type}_{SerialNumber}_" followed by a timestamp. The device
        /// prefix appears only after basic info was received. The "hh" specifier gives a 12-hour
        /// clock.
        /// </summary>
        protected string DefaultSaveFileName => $"{(IsDeviceBasicInfo ? $"{Type}_{SerialNumber}_" : string.Empty)}{DateTime.Now:yyyy_MM_dd_hh_mm_ss}";

        #endregion

        #region Converter

        /// <summary>
        /// RTF header whose outer group is left open. GetLogBytesForEncryption appends a text line
        /// and the closing brace.
        /// </summary>
        readonly string RtfBase = @"{\rtf1\ansi\ansicpg1250\deff0\deflang1045{\fonttbl{\f0\fnil\fcharset238 Microsoft Sans Serif;}}";

        #endregion
        
        #region Readonly

        protected readonly IMonitorService MonitorService;

        #endregion

        #region Fields

        /// <summary>
        /// Input model of the current read. PauseResumeCommand flips its IsPaused flag while the
        /// connection service works on it.
        /// </summary>
        Models.ReadHistoryInputModel historyInputModel;
        /// <summary>
        /// Cancellation source of the current read, created again by each StartReadHistory. It is
        /// cancelled by stopping, by closing, and by dismissing any of the password dialogs.
        /// </summary>
        CancellationTokenSource historyToken;
        readonly IAppConfigurationService _appConfigurationService;
        readonly ILogService _logService;
        readonly ISerialPortChecker _serialPortChecker;
        private readonly IHistoryService _historyService;
        private readonly IDeviceService _deviceService;

        /// <summary>
        /// Sequence number of the last accepted sector. -1 means none has been accepted yet, so the
        /// next sector is taken without an order check.
        /// </summary>
        private int _lastSectorNumber;
        /// <summary>
        /// Fifo version from the device's basic info. It is written into the file header by
        /// GetLogBytesForEncryption.
        /// </summary>
        private int _fifoVersion;
        /// <summary>
        /// Raw bytes of the accepted sectors in the order received. It stays null until the first
        /// read, and GetLogBytesForEncryption returns no bytes in that state.
        /// </summary>
        private List<byte> _fifoMap;
        /// <summary>
        /// When set, a full rebuild leaves IsAnyFilterTypesSelected and IsExtraFiltering as they
        /// are.
        /// </summary>
        private bool skipFilterUpdate;
        /// <summary>
        /// One-shot flags set after a failed code attempt. The next GetSnapCode call ignores the
        /// stored code, picks the dialog type from them and then clears both.
        /// </summary>
        private bool _codeError;
        private bool _deviceTemporarilyBlocked;
        /// <summary>
        /// First-try markers that the password dialogs receive. The OSM password has its own flag;
        /// the code and OSM data dialogs share _isFirstTry.
        /// </summary>
        private bool _isFirstTryOsmPassword;
        private bool _isFirstTry;
        /// <summary>
        /// Counter for group ids. It only ever increases, so every new date run gets an id not used
        /// before, even across full rebuilds.
        /// </summary>
        private long _groupId;

        #endregion

        #region Constructor

        protected EventsHistoryViewModelBase(IAppConfigurationService appConfigurationService
            , ILogService logService
            , ISerialPortChecker serialPortChecker
            , IHistoryService historyService
            , IMonitorService monitorService
            , IDeviceService deviceService)
        {
            MonitorService = monitorService;
            _appConfigurationService = appConfigurationService;
            _logService = logService;
            _serialPortChecker = serialPortChecker;
            _historyService = historyService;
            _deviceService = deviceService;

            // A strong reference makes the messenger hold the handler itself, so the subscription
            // does not depend on the handler being referenced elsewhere.
            _messenger.Subscribe<ThemeChangedMessage>(RefreshTheme, MvxReference.Strong);

            // The collections are created before IsFilterTypes is assigned below, because that
            // setter runs UpdateFilteredCollection, which reads LogEvents and FilteringEventTypes.
            InitializeFilteringEventTypes();
            LogEvents = new List<LogEvent>();
            FilteredLogEvents = new ObservableCollection<LogEvent>();
            SectorCurrent = 0;
            
            IsReadingHistory = false;
            // Default range runs from yesterday at the current time to tomorrow at the current
            // time, because the time values below keep only their time of day. IsFilterDate is
            // still false here, so these assignments do not filter.
            FilterDateStart = DateTime.Now - new TimeSpan(24, 0, 0);
            FilterDateEnd = DateTime.Now + new TimeSpan(24, 0, 0);
            FilterTimeStart = DateTime.Now;
            FilterTimeEnd = DateTime.Now;
            IsFilterTypes = false;

            WindowTitle = Resources.Resource.EventsHistory + " - " + Constants.AppName;

            // No sector has been accepted yet.
            _lastSectorNumber = -1;
        }

        #endregion
        
        #region Private methods
        
        /// <summary>
        /// recreate filteringEventTypes list so it fits the actual window state
        /// </summary>
        private void RefreshTheme(ThemeChangedMessage obj)
        {
            // Rebuilding the list creates new type entries bound to the current theme.
            InitializeFilteringEventTypes();
        }
        
        private void InitializeFilteringEventTypes()
        {
            // The callback given to the monitor service rebuilds the filtered view, so the type
            // entries can trigger refiltering.
            FilteringEventTypes = new ObservableCollection<MonitorFilteringEventType>(MonitorService.GetMonitorFilteringEventTypes(() => UpdateFilteredCollection()));
        }
        
        #endregion

        #region Commands
        
        public override async Task CloseCommand()
        {
            // The shutdown steps run on the main thread: end the OSM connection if there is one,
            // cancel the read and the base token, close the view, then raise Closing.
            await Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>().ExecuteOnMainThreadAsync(async () =>
            {
                CloseConnection();

                historyToken?.Cancel();
                TokenSource?.Cancel();
                await _navigationService.Close(this);
                Closing?.Invoke();
            });
        }

        public void PauseResumeCommand()
        {
            if(IsReadingHistory)
            {
                // The label shows the action now available. Resuming from a pause shows the pause
                // label, and pausing shows the resume label. The flag is flipped after the label
                // is chosen.
                PauseResumeContent = historyInputModel.IsPaused ? Resources.Resource.HistoryPause : Resources.Resource.HistoryResume;
                historyInputModel.IsPaused = !historyInputModel.IsPaused;
            }
        }

        /// <summary>
        /// Resets progress, device info and events, then rebuilds an empty filtered list. _fifoMap
        /// is kept; ReadHistory replaces it at the next read.
        /// </summary>
        public void ClearCommand()
        {
            ProgressPercent = 0;
            SectorCurrent = 0;
            SectorCount = 0;
            IsDeviceBasicInfo = false;

            LogEvents.Clear();
            UpdateFilteredCollection();
        }

        public void AllTypesFilteringCommand()
        {
            // A mixed selection counts as "none". The value becomes false and the method runs
            // again, which deselects every type.
            if (IsAnyFilterTypesSelected == null)
            {
                IsAnyFilterTypesSelected = false;
                AllTypesFilteringCommand();
                return;
            }

            bool newVal = (bool)IsAnyFilterTypesSelected;
            // The entries are copied into a new collection and assigned, so the binding sees a new
            // FilteringEventTypes instance. The rebuild afterwards recomputes the tri-state from
            // the updated entries.
            var types = new ObservableCollection<MonitorFilteringEventType>(FilteringEventTypes.ToArray());
            for (int i = 0; i < types.Count; i++)
            {
                types[i].IsSelected = newVal;
            }
            FilteringEventTypes = types;
            RaisePropertyChanged(() => FilteringEventTypes);
            UpdateFilteredCollection();
        }

        public void ExtraFilteringCommand()
        {
            IsExtraFilteringVisible = !IsExtraFilteringVisible;

            // && binds tighter than ||, so this reads as (some type selected and type filtering
            // on) or date filtering on.
            bool isAnyFiltering = FilteringEventTypes.Any(ft => ft.IsSelected) && IsFilterTypes || IsFilterDate;
            IsExtraFiltering = isAnyFiltering;

            if (isAnyFiltering) // To turn off filtering
            {
                // With the flag set, the rebuild keeps the IsExtraFiltering value computed just
                // above instead of deriving its own.
                skipFilterUpdate = true;
                UpdateFilteredCollection();
                skipFilterUpdate = false;
            }
        }

        public void ClearFilterTextCommand()
        {
            FilterText = string.Empty;
        }

        public void StartConnectionCommand()
        {
            // While a read is in progress this command acts as stop. It clears the flag first so
            // the label switches, ends the connection and cancels the read's token.
            if (IsReadingHistory)
            {
                IsReadingHistory = false;
                CloseConnection();
                historyToken.Cancel();
            }
            else
            {
                // A read is not started while the configuration port is busy. An info dialog is
                // shown instead.
                if (_serialPortChecker.IsConfigurationPortInUse)
                {
                    DialogAssistant.ShowInfoDialog(_navigationService, this, Resources.Resource.DeviceIsOccupied, Resources.Resource.EventsHistory, false);
                    return;
                }

                // Both first-try flags are reset so the first prompt of this read is shown as a
                // first attempt. Earlier events are then cleared before reading.
                _isFirstTry = true;
                _isFirstTryOsmPassword = true;
                CanSaveToFile = true;
                ClearCommand();
                StartReadHistory();
            }
        }
        
        #endregion

        #region Public methods

        /// <summary>
        /// Async void: callers return at the first await. The read runs on the thread pool, and the
        /// OSM connection is ended once TryReadHistory has finished, including all its retries.
        /// </summary>
        public async void StartReadHistory()
        {
            PauseResumeContent = Resources.Resource.HistoryPause;
            historyToken = new CancellationTokenSource();

            await Task.Run(() => TryReadHistory(historyToken));
            CloseConnection();
        }

        /// <summary>
        /// Runs one read attempt. Code and OSM credential errors set flags and start another
        /// attempt, so the user is prompted again. Connection, port, OSM client and unexpected
        /// errors show a dialog unless the read was cancelled.
        /// </summary>
        public async Task TryReadHistory(CancellationTokenSource cancellationToken)
        {
            try
            {
                IsReadingHistory = true;
                // A new base token source is created for each attempt. The OSM checks below
                // therefore test the source of the attempt that just failed.
                TokenSource = new CancellationTokenSource();
                ReadHistory(cancellationToken.Token);
            }
            catch (WrongCodeException wrongCodeException)
            {
                IsReadingHistory = false;
                _logger.Error($"Wrong pin code {wrongCodeException}");
                // Makes the next GetSnapCode call skip the stored code and prompt the user.
                _codeError = true;
                await TryReadHistory(historyToken);
            }
            catch (DeviceTemporarilyBlockedException deviceTemporarilyBlockedException)
            {
                IsReadingHistory = false;
                _logger.Error($"Device temporarily blocked {deviceTemporarilyBlockedException}");
                _codeError = true;
                // Also makes the next prompt use the temporarily-blocked dialog type.
                _deviceTemporarilyBlocked = true;
                await TryReadHistory(historyToken);
            }
            catch (WrongOsmPaswordException wrongOsmPasswordException)
            {
                IsReadingHistory = false;
                // When the base token was cancelled, for example by CloseCommand, the OSM error
                // ends the read quietly instead of prompting again.
                if (TokenSource.Token.IsCancellationRequested)
                    return;
                _logger.Error($"Wrong OSM password {wrongOsmPasswordException}");
                await TryReadHistory(historyToken);
            }
            catch (OsmConnectionDataException ex)
            {
                IsReadingHistory = false;
                if (TokenSource.Token.IsCancellationRequested)
                    return;
                _logger.Error($"Wrong OSM data {ex}");
                await TryReadHistory(historyToken);
            }
            catch (ConnectionException connectionException)
            {
                IsReadingHistory = false;
                // A cancelled read, from stop, close or a dismissed dialog, ends without an error
                // dialog.
                if (cancellationToken.Token.IsCancellationRequested) return;
                _logger.Error($"Connection failed {connectionException}");
                await DialogAssistant.ShowInfoDialog(_navigationService, this, Resources.Resource.ConnectionFailed, Resources.Resource.EventsHistory, false, true);
            }
            catch (SerialPortException serialPortException)
            {
                IsReadingHistory = false;
                if (cancellationToken.Token.IsCancellationRequested) return;

                _logger.Error($"Cannot start connection on selected port {serialPortException}");
                await DialogAssistant.ShowInfoDialog(_navigationService, this, Resources.Resource.PortConnectionFailed, Resources.Resource.EventsHistory, false, true);
            }
            catch (NotSupportedDeviceException notSupportedDeviceException)
            {
                if (cancellationToken.Token.IsCancellationRequested) return;
                _logger.Error($"Device is not supported {notSupportedDeviceException}");
                await DialogAssistant.ShowInfoDialog(_navigationService, this, Resources.Resource.DeviceIsNotSupported, Resources.Resource.EventsHistory, false, false);
            }
            catch (OsmClientException osmClientException)
            {
                IsReadingHistory = false;
                if (cancellationToken.Token.IsCancellationRequested) return;

                _logger.Error($"OSM client exception \"{osmClientException.Message}\" {osmClientException}");
                await DialogAssistant.ShowInfoDialog(_navigationService, this, Resources.Resource.OsmConnectionError, Resources.Resource.EventsHistory, false, true);
            }
            catch (HistoryOverridenException)
            {
                // An overwritten history is treated as the end of the read: progress is shown as
                // complete and no dialog appears.
                IsReadingHistory = false;
                ProgressPercent = 100;
            }
            catch (Exception exception)
            {
                IsReadingHistory = false;
                if (cancellationToken.Token.IsCancellationRequested) return;
                _logger.Error($"Problem with reading events history {exception}");
                await DialogAssistant.ShowInfoDialog(_navigationService, this, Resources.Resource.ProblemWithReadingEventsHistory, Resources.Resource.EventsHistory, false, true);
            }
        }

        /// <summary>
        /// Two modes. With a count, only the first eventsInserted items of LogEvents, which were
        /// just prepended, are filtered and added to the front of FilteredLogEvents. With the
        /// default -1, the whole filtered list is rebuilt. Both modes mark the first item of each
        /// GroupDate run as its group starter and give the run a group id.
        /// </summary>
        protected void UpdateFilteredCollection(int eventsInserted = -1)
        {
            if (eventsInserted != -1)
            {
                // The new items are filtered and reversed. Inserting each one at index 0 then
                // leaves them in LogEvents order at the front of the filtered list.
                var collection = LogEvents.Take(eventsInserted).Where(FilterFunction).Reverse().ToArray();
                var oldTop = FilteredLogEvents.FirstOrDefault();
                var lastDate = oldTop?.GroupDate ?? DateTime.MinValue;
                // When the newest added item shares its date with the current top item, the two
                // runs merge, so the old top is no longer a starter.
                if (oldTop != null && collection.Length > 0 && oldTop.GroupDate == collection[0].GroupDate)
                    oldTop.IsGroupStarter = false;

                for (int i = 0; i < collection.Length; i++)
                {
                    var newEvent = collection[i];
                    newEvent.IsGroupStarter = false;

                    // Example: the old top is dated D1 and the new filtered batch in LogEvents
                    // order is a(D0), b(D0), c(D1). Reversed, that is c, b, a. c joins the D1 run
                    // and the old top loses its starter flag. At b the date changes, so c becomes
                    // a starter and a new id starts. After the loop, a is marked as starter.
                    // Result: a*, b, c*, old top.
                    if (lastDate != newEvent.GroupDate)
                    {
                        if(i>0)
                            collection[i-1].IsGroupStarter = true;

                        lastDate = newEvent.GroupDate;
                        _groupId++;
                    }
                    // When the first new item continues the old top's run, it reuses the current
                    // _groupId.
                    newEvent.Group.GroupId = _groupId;
                    FilteredLogEvents.Insert(0, newEvent);
                }

                if (collection.Length > 0)
                    collection[collection.Length - 1].IsGroupStarter = true;

                RaisePropertyChanged(() => FilteredLogEvents);
                return;
            }

            var temps = LogEvents.Where(FilterFunction).ToArray();
            var ret = new List<LogEvent>();

            // The tri-state is recomputed from the individual types: all selected gives true, some
            // gives null, none gives false. It is written to the backing field so the setter's own
            // rebuild is not triggered.
            if (!skipFilterUpdate)
            {
                if (FilteringEventTypes.All(ft => ft.IsSelected))
                    _isAnyFilterTypesSelected = true;
                else if (FilteringEventTypes.Any(ft => ft.IsSelected))
                    _isAnyFilterTypesSelected = null;
                else
                    _isAnyFilterTypesSelected = false;
                RaisePropertyChanged(() => IsAnyFilterTypesSelected);

                var ar = _isAnyFilterTypesSelected;
                // A null (partial) selection counts as filtering, like true.
                bool isAnyFiltering = ar != false && IsFilterTypes || IsFilterDate;
                IsExtraFiltering = isAnyFiltering;
            }

            var lastDateTime = DateTime.MinValue;
            for (int i = 0; i < temps.Length; i++)
            {
                var newEvent = temps[i];
                newEvent.IsGroupStarter = false;

                // In the full rebuild, the first item of each run of equal GroupDate is the
                // starter, and each run gets a fresh group id.
                if (lastDateTime != newEvent.GroupDate)
                {
                    newEvent.IsGroupStarter = true;

                    lastDateTime = newEvent.GroupDate;
                    _groupId++;
                }
                newEvent.Group.GroupId = _groupId;

                ret.Add(newEvent);
            }

            FilteredLogEvents = new ObservableCollection<LogEvent>(ret);

            CollectionChanged?.Invoke();
        }

        private void ReadHistory(CancellationToken token)
        {
            // The service is resolved on each read.
            var connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();
            
            // The sector order check and the raw byte buffer start fresh for every read.
            _lastSectorNumber = -1;
            _fifoMap = new List<byte>();

            historyInputModel = new Models.ReadHistoryInputModel
            {
                Token = historyToken.Token,
                IsFirstTryConnection = _isFirstTry,
                ConnectionFeedback = new Models.ConnectionFeedbackModel
                {
                    UpdateStepNumber = (e) => { },
                    ChangeProgressValue = (e) => ProgressPercent = e,
                    ReceivedMessageFromDevice = () => { },
                    GetSnapCode = async (serialNumber) =>
                    {
                        // Uses the service or installer code stored for this serial number, unless
                        // the previous attempt failed. A missing or skipped code opens the
                        // password dialog on the main thread.
                        var code = _codeError ? null : _appConfigurationService.GetServiceOrInstallerCode(serialNumber);
                        if (code == null)
                        {
                            await AsyncDispatcher.ExecuteOnMainThreadAsync(async () =>
                            {
                                Models.PasswordDialogType type = Models.PasswordDialogType.ServiceCode;
                                if (_deviceTemporarilyBlocked)
                                    type = Models.PasswordDialogType.DeviceTemporarilyBlocked;

                                var passwordDialogParams = new Models.PasswordDialogParams { 
                                    SerialNumber = serialNumber.ToString(), 
                                    IsFirstTry = _isFirstTry,
                                    DialogType = type };
                                var vm = Mvx.IoCProvider.IoCConstruct<PasswordDialogViewModel>();
                                vm.HostingModel = this;
                                var result = await _navigationService.Navigate<Models.PasswordDialogParams, Models.PasswordDialogParams>(vm, passwordDialogParams, cancellationToken: token);
                                // A dismissed dialog cancels the whole read and the method returns
                                // null as the code.
                                if(result == null)
                                    historyToken.Cancel();
                                else
                                    code = result.DeviceCode;
                                _isFirstTry = false;
                            });
                        }

                        // The failure flags are cleared after every call, so only the first prompt
                        // after a failure bypasses the stored code.
                        _codeError = false;
                        _deviceTemporarilyBlocked = false;

                        return code;
                    },
                    GetOsmData = async (ex) =>
                    {
                        string extraInfo = String.Empty;
                        // The exception that caused the prompt selects an explanatory message for
                        // the OSM data dialog. Other exception types, or none, leave it empty.
                        if (ex is ConnectionException)
                        {
                            extraInfo = Resources.Resource.ProblemWithSerialNumber;
                        }
                        else if (ex is WrongCodeException)
                        {
                            extraInfo = Resources.Resource.InvalidAccessCode;
                        }
                        else if (ex is DeviceTemporarilyBlockedException)
                        {
                            extraInfo = Resources.Resource.DeviceIsTemporarilyBlocked;
                        }
                        Models.OsmDataModel osmData = null;
                        await AsyncDispatcher.ExecuteOnMainThreadAsync(async () =>
                        {
                            var passwordDialogParams = new Models.PasswordDialogParams()
                            {
                                DialogType = Models.PasswordDialogType.OsmData,
                                IsFirstTry = _isFirstTry,
                                SerialNumber = _appConfigurationService.GetOsmSerial(),
                                DeviceCode = _appConfigurationService.GetOsmDeviceCode(),
                                DeviceType = _appConfigurationService.GetOsmDeviceType()
                            };
                            var vm = Mvx.IoCProvider.IoCConstruct<PasswordDialogViewModel>();
                            vm.ExtraInfo = extraInfo;
                            vm.HostingModel = this;
                            var result = await _navigationService.Navigate<Models.PasswordDialogParams, Models.PasswordDialogParams>(vm, passwordDialogParams, cancellationToken: token);
                            if (result == null)
                                historyToken.Cancel();
                            else
                                osmData = new Models.OsmDataModel
                                {
                                    DeviceCode = result.DeviceCode,
                                    SerialNumber = result.SerialNumber
                                };
                            _isFirstTry = false;
                        });
                        // Null when the dialog was dismissed. In that case the read has already
                        // been cancelled.
                        return osmData;
                    },
                    GetOsmPassword = async () => {
                        string retVal = null;
                        await AsyncDispatcher.ExecuteOnMainThreadAsync(async () =>
                        {
                            // The password field is prefilled from configuration. This dialog
                            // tracks its own first-try state.
                            var passwordDialogParams = new Models.PasswordDialogParams() { DialogType = Models.PasswordDialogType.OsmPassword, IsFirstTry = _isFirstTryOsmPassword, Password = _appConfigurationService.GetOsmPassword() };
                            var vm = Mvx.IoCProvider.IoCConstruct<PasswordDialogViewModel>();
                            vm.HostingModel = this;
                            var result = await _navigationService.Navigate<Models.PasswordDialogParams, Models.PasswordDialogParams>(vm, passwordDialogParams, cancellationToken: token);
                            if (result == null)
                                historyToken.Cancel();
                            else
                                retVal = result.Password;
                            _isFirstTryOsmPassword = false;
                        });
                        return retVal;
                    }
                },
                OnHistorySectorReceived = (e) => OnHistorySectorReceived(e),
                OnHistoryInfoReceived = (e) => SectorCount = e.SectorsCount,
                OnDeviceBasicInfoReceived = (e) => OnDeviceBasicInfoReceived(e)
            };

            // The log service is reset before reading, so events left over from an earlier read do
            // not carry into this one.
            _logService.Reset();
            // ReadEventsHistory runs synchronously on this worker thread and reports progress
            // through the callbacks above. The reading flag is cleared only when it returns
            // without throwing.
            connectionService.ReadEventsHistory(historyInputModel);

            IsReadingHistory = false;
        }

        private void OnDeviceBasicInfoReceived(DeviceBasicInfo deviceBasicInfo)
        {
            Type = deviceBasicInfo.Type;
            SerialNumber = deviceBasicInfo.SerialNumber;
            HardwareVersion = deviceBasicInfo.HardwareVersion;
            FirmwareVersion = deviceBasicInfo.FirmwareVersion;
            // Stored so GetLogBytesForEncryption can write it into the file header.
            _fifoVersion = deviceBasicInfo.FifoVersion;
            // Enables the device prefix in DefaultSaveFileName.
            IsDeviceBasicInfo = true;
        }

        /// <summary>
        /// An event passes only if it meets every active filter. Text matches as a case-insensitive
        /// substring. Date and time limits are inclusive. Event classes that have no entry in
        /// FilteringEventTypes pass the type filter.
        /// </summary>
        private bool FilterFunction(LogEvent e)
        {
            bool isRequired = true;

            if (!string.IsNullOrWhiteSpace(_filterText))
            {
                isRequired &= e.Text.ToLower().Contains(_filterText.ToLower());
            }

            if (IsFilterDate)
            {
                // Each limit joins the date part of one property with the time of day of another.
                // Example: start date at any hour plus a start time of 08:30 gives that day at
                // 08:30. All four values must be non-null, or .Value throws.
                DateTime start = FilterDateStart.Value.Date.Add(FilterTimeStart.Value.TimeOfDay);
                DateTime end = FilterDateEnd.Value.Date.Add(FilterTimeEnd.Value.TimeOfDay);

                isRequired &= e.DateTime >= start;
                isRequired &= e.DateTime <= end;
            }

            if (IsFilterTypes)
            {
                // SingleOrDefault throws if two entries share the same EventClass.
                var filteringEvent = FilteringEventTypes.SingleOrDefault(eventType => eventType.EventClass == e.EventClass);

                if (filteringEvent != null)
                    isRequired &= filteringEvent.IsSelected;
            }

            return isRequired;
        }

        /// <summary>
        /// Accepts a sector only if its CRC is correct and its sequence number is exactly one below
        /// the last accepted one. Example: after 57, 56 is accepted while 58 or 55 is rejected. The
        /// first sector of a read is always taken. Returns false for a rejected or failed sector.
        /// </summary>
        private bool OnHistorySectorReceived(HistoryLogicalSector sector)
        {
            var isCorrect = true;
            var sectorSequentialNumber = Int32.MaxValue;

            try
            {
                // The event names for the sector's device are loaded before the page is parsed, so
                // GetEventName can resolve them.
                _logService.LoadEventsListForDevice(sector.Device);
                _historyService.CheckPageCrc(sector);
                // A sector without PageData gets Int32.MaxValue. That passes the order check only
                // as the first sector of a read.
                sectorSequentialNumber = sector.PageData?.SequentialNumber ?? Int32.MaxValue;
                if (_lastSectorNumber == -1 || sectorSequentialNumber == _lastSectorNumber - 1)
                {
                    // The page is walked in reverse and each named event is inserted at index 0.
                    // eventsInserted therefore returns to page order, apart from events that
                    // expand into several entries.
                    var events = _historyService.ProcessHistoryPage(sector).Reverse();

                    var eventsInserted = new List<LogEvent>();

                    foreach (var parsedEvent in events)
                    {
                        var eventsToAdd = _logService.GetEventName(parsedEvent, EventsDirection.Reversed);

                        if (eventsToAdd != null && eventsToAdd.Any())
                        {
                            foreach (var logEvent in eventsToAdd)
                            {
                                eventsInserted.Insert(0, logEvent);
                            }
                        }

                    }

                    // LogEvents is changed only on the GUI thread. The filtered update below reads
                    // the first eventsInserted.Count items, so it must run after this insert.
                    WindowHelper.ExecuteOnGuiThread(() =>
                    {
                        LogEvents.InsertRange(0, eventsInserted);
                    });


                    // Progress is capped at the reported sector count.
                    if (SectorCurrent < SectorCount)
                    {
                        SectorCurrent++;
                    }

                    // Only accepted sectors contribute bytes, in the order they arrive. These
                    // bytes become the fifo map saved by GetLogBytesForEncryption.
                    if (sector.RawData != null)
                    {
                        _fifoMap.AddRange(sector.RawData);
                    }

                    WindowHelper.ExecuteOnGuiThread(() => UpdateFilteredCollection(eventsInserted.Count));
                    _lastSectorNumber = sectorSequentialNumber;
                }
                else
                {
                    isCorrect = false;
                    // The count is incremented inside the GUI action, so it matches exactly what
                    // was inserted before the filtered update uses it.
                    int eventsInserted = 0;
                    // если пришел не тот блок, то отдать события с пустыми данными из истории
                    var leftEvents = _logService.GetEventName(null, EventsDirection.Reversed);

                    if (leftEvents != null && leftEvents.Any())
                    {
                        WindowHelper.ExecuteOnGuiThread(() =>
                        {
                            foreach (var logEvent in leftEvents)
                            {
                                LogEvents.Insert(0, logEvent);
                                eventsInserted++;
                            }
                            UpdateFilteredCollection(eventsInserted);
                        });
                    }
                }
            }
            catch (HistoryOverridenException ex)
            {
                _logger.Error($"History sector was overriden during reading history: {ex}");
                IsReadingHistory = false;
                ProgressPercent = 100;
                // Rethrown so TryReadHistory stops the read and marks it complete.
                throw;
            }
            catch (WrongCrcException ex)
            {
                _logger.Error($"Wrong crc for history sector {sector.PageData?.SequentialNumber}: {ex}");
                // A bad CRC or any other error only rejects this sector. The read continues.
                isCorrect = false;
            }
            catch(Exception ex)
            {
                _logger.Error($"Error reading history sector {sector.PageData?.SequentialNumber}: {ex}");
                isCorrect = false;
            }

            return isCorrect;
        }

        /// <summary>
        /// Parses text in the format written by GetLogBytesForEncryption. The header before the
        /// first ';' holds '#'-separated fields: type/serial, firmware/hardware, type, fifo version
        /// and Base64 fifo bytes. Example: "A/100#2.0/1.0#A#3#&lt;base64&gt;#;" splits into six
        /// fields, the last one empty. Null input, a missing ';', fewer than five fields or an
        /// empty map give no events.
        /// </summary>
        protected IEnumerable<LogEvent> GetDataFromLogFile(string fileData)
        {
            if (fileData == null)
                return new LogEvent[] { };

            var index = fileData.IndexOf(';');
            if (index >= 0)
            {
                var anglePositions = fileData.Substring(0, index).Split('#');
                if (anglePositions.Length > 1)
                {
                    var deviceData = anglePositions[0].Split('/'); // {type}/{serialNumber}
                    var type = string.Empty;
                    var serialNumber = string.Empty;
                    if (deviceData.Length >= 2)
                    {
                        type = deviceData[0];
                        serialNumber = deviceData[1];
                    }
                    var firmwareHardwareVersions = anglePositions[1].Split('/'); // {firmware}/{hardware}
                    var firmware = string.Empty;
                    var hardware = string.Empty;
                    if (firmwareHardwareVersions.Length >= 2)
                    {
                        firmware = firmwareHardwareVersions[0];
                        hardware = firmwareHardwareVersions[1];
                    }

                    // Fields 2 to 4 are required. The type in field 2 is used only when field 0
                    // gave none. int.Parse and FromBase64String throw FormatException on malformed
                    // text.
                    if (anglePositions.Length > 4)
                    {
                        if (string.IsNullOrEmpty(type))
                        {
                            type = anglePositions[2];
                        }

                        var fifoVersion = int.Parse(anglePositions[3]);
                        var fifoMap = Convert.FromBase64String(anglePositions[4]);
                        DeviceType deviceType = _deviceService.GetDeviceTypeFromString(type);

                        // Sets the same device properties as a live read, so DefaultSaveFileName
                        // and a later save carry the loaded device's data.
                        OnDeviceBasicInfoReceived(new DeviceBasicInfo
                        {
                            FirmwareVersion = firmware,
                            HardwareVersion = hardware,
                            SerialNumber = serialNumber,
                            Type = deviceType
                        });
                        if (fifoMap == null || fifoMap.Length == 0)
                            return new LogEvent[] { };

                        // The fifo bytes are parsed with the version read from the header.
                        HistoryParser hp = new HistoryParser(fifoVersion, false);
                        hp.Feed(fifoMap, fifoVersion);
                        
                        // ParseAllEventsToLogEvent must be called after device basic info is received and deviceType is known
                        return ParseAllEventsToLogEvents(hp.HistoryEvents, deviceType);
                    }
                }
            }

            return new LogEvent[] { };
        }

        /// <summary>
        /// Lazy iterator: nothing runs until the caller enumerates the result, including the
        /// dictionary preload. Events without a name list are skipped, and events with several
        /// names yield each of them.
        /// </summary>
        private IEnumerable<LogEvent> ParseAllEventsToLogEvents(IEnumerable<MonitorEventBase> baseEvents, DeviceType type)
        {
            _logService.LoadEventsListForDevice(type); // preload events dictionary
            foreach (var parsedEvent in baseEvents)
            {
                var ses = _logService.GetEventName(parsedEvent, EventsDirection.Reversed);
                if (ses != null)
                {
                    foreach (var se in ses)
                    {
                        yield return se;
                    }
                }
            }
        }

        /// <summary>
        /// Serializes the device info and the accumulated fifo bytes into the header format that
        /// GetDataFromLogFile parses. The type is written twice, as fields 0 and 2. An RTF body
        /// follows the ';'. Returns no bytes before any read.
        /// </summary>
        public byte[] GetLogBytesForEncryption()
        {
            if (_fifoMap == null)
            {
                return new byte[] {};
            }
            
            var sb = new StringBuilder();

            sb.Append($"{Type}/{SerialNumber}#");
            sb.Append(FirmwareVersion + "/" + HardwareVersion + "#");
            sb.Append($"{Type}#");
            sb.Append($"{_fifoVersion}#");
            var fifoBytes = _fifoMap.ToArray() ?? new byte[] { };
            sb.Append(Convert.ToBase64String(fifoBytes) + "#");
            sb.Append(";");
            sb.Append(RtfBase + "Created with VALNOTEC Config}");

            string str = sb.ToString();

            // Encoding.Default depends on the runtime: UTF-8 on .NET Core and later, the system
            // ANSI code page on .NET Framework.
            return Encoding.Default.GetBytes(str);
        }

        /// <summary>
        /// Async void, so callers do not wait for it. Only OSM server connections are ended. Any
        /// exception raised while ending is ignored.
        /// </summary>
        private async void CloseConnection()
        {
            if (_appConfigurationService.GetConnectionType() == ConnectionType.OsmServer)
            {
                var connectionService = Mvx.IoCProvider.Resolve<IConnectionService>();

                try
                {
                    await Task.Run(() => connectionService.EndConnection(true));
                }
                catch { }
            }
        }

        /// <summary>
        /// Builds each limit the same way FilterFunction does. Example: the same day with start
        /// 10:00 and end 09:00 gives the invalid-date text. Equal limits or any missing value give
        /// an empty string.
        /// </summary>
        private string GetInvalidText(DateTime? filterDateStart, DateTime? filterTimeStart, DateTime? filterDateEnd, DateTime? filterTimeEnd)
        {
            if (!filterDateStart.HasValue || !filterTimeStart.HasValue
              || !filterDateEnd.HasValue || !filterTimeEnd.HasValue)
            {
                return string.Empty;
            }

            var start = filterDateStart.Value.Date.Add(filterTimeStart.Value.TimeOfDay);
            var end = filterDateEnd.Value.Date.Add(filterTimeEnd.Value.TimeOfDay);

            return start.CompareTo(end) <= 0 ? string.Empty : Resources.Resource.InvalidDate;
        }
        #endregion
    }
}
