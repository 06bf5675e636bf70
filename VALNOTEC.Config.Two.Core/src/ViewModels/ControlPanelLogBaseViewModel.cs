/*
 * Keeps the log panel's list of LogEvents and rebuilds it from the monitor service whenever the
 * text filter, the date and time range or the event-type filters change. UpdateFilteredCollection
 * does a full rebuild: it asks the service for the events that pass FilterFunction, recomputes the
 * tri-state all-types flag and IsExtraFiltering unless skipFilterUpdate is set, and numbers the
 * display groups. Live events come in through ReceivedLogEvent, wait in a queue, and are appended
 * either at once or by a short one-shot timer. Device type and serial number from the messenger
 * feed the default save file name.
 */
using Application.Core.Domain.Device;
using Application.Core.Domain.Monitor;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using Application.Core.Services;
using VALNOTEC.Config.Two.Core.Messages;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public abstract class ControlPanelLogBaseViewModel : BaseViewModel, IControlPanelLogViewModel
    {
        #region Properties

        private IList<LogEvent> _logEvents;
        public IList<LogEvent> LogEvents
        {
            get { return _logEvents; }
            set { SetProperty(ref _logEvents, value); }
        }

        private ObservableCollection<MonitorFilteringEventType> _filteringEventTypes;
        public ObservableCollection<MonitorFilteringEventType> FilteringEventTypes
        {
            get { return _filteringEventTypes; }
            set { SetProperty(ref _filteringEventTypes, value); }
        }

        private bool? _isAutoScroll = true;
        public bool? IsAutoScroll
        {
            get { return _isAutoScroll; }
            set { SetProperty(ref _isAutoScroll, value); }
        }

        private bool _isExtraFiltering;
        public bool IsExtraFiltering
        {
            get { return _isExtraFiltering; }
            set { SetProperty(ref _isExtraFiltering, value); }
        }

        private bool _isExtraFilteringVisible;
        public bool IsExtraFilteringVisible
        {
            get { return _isExtraFilteringVisible; }
            // The panel toggle also raises change notifications for IsFilterDate and IsFilterTypes
            // so that bound controls read them again.
            set { SetProperty(ref _isExtraFilteringVisible, value);
                RaisePropertyChanged(() => IsFilterDate);
                RaisePropertyChanged(() => IsFilterTypes);
            }
        }

        private string _filterText;
        public string FilterText
        {
            get { return _filterText; }
            set
            {
                // Setting the same text again does not rebuild. Null and empty differ, so clearing
                // a null filter still triggers one rebuild.
                if (_filterText == value)
                {
                    return;
                }

                SetProperty(ref _filterText, value);
                UpdateFilteredCollection();
            }
        }

        private DateTime? _filterDateStart;
        public DateTime? FilterDateStart
        {
            get { return _filterDateStart; }
            set
            {
                // FilterFunction ignores the range while IsFilterDate is off, so these setters
                // rebuild only when it is on. The formatted text and the validation message are
                // refreshed either way.
                SetProperty(ref _filterDateStart, value);
                if (IsFilterDate)
                {
                    UpdateFilteredCollection();
                }
                RaisePropertyChanged(() => FilterDateStartText);
                RaisePropertyChanged(() => InvalidText);
            }
        }

        public string FilterDateStartText => FilterDateStart?.ToString("dd.MM.yyyy");

        private DateTime? _filterDateEnd;
        public DateTime? FilterDateEnd
        {
            get { return _filterDateEnd; }
            set
            {
                SetProperty(ref _filterDateEnd, value);
                if (IsFilterDate)
                {
                    UpdateFilteredCollection();
                }
                RaisePropertyChanged(() => FilterDateEndText);
                RaisePropertyChanged(() => InvalidText);
            }
        }

        public string FilterDateEndText => FilterDateEnd?.ToString("dd.MM.yyyy");

        private bool _isFilterDate;
        public bool IsFilterDate
        {
            get { return _isFilterDate; }
            set { SetProperty(ref _isFilterDate, value);
                UpdateFilteredCollection();
            }
        }

        private bool _isFilterTypes;
        public bool IsFilterTypes
        {
            get { return _isFilterTypes; }
            set { SetProperty(ref _isFilterTypes, value);
                UpdateFilteredCollection();
            }
        }

        private bool? _isAnyFilterTypesSelected;
        public bool? IsAnyFilterTypesSelected
        {
            get { return _isAnyFilterTypesSelected; }
            // Setting the tri-state from the view rebuilds with skipFilterUpdate set, so the value
            // just assigned is not overwritten by a recount of the individual selections.
            set { SetProperty(ref _isAnyFilterTypesSelected, value);

                skipFilterUpdate = true;
                UpdateFilteredCollection();
                skipFilterUpdate = false;
            }
        }

        private DateTime? _filterTimeStart;
        public DateTime? FilterTimeStart
        {
            get { return _filterTimeStart; }
            set
            {
                SetProperty(ref _filterTimeStart, value);
                if (IsFilterDate)
                {
                    UpdateFilteredCollection();
                }
                RaisePropertyChanged(() => FilterTimeStartText);
                RaisePropertyChanged(() => InvalidText);
            }
        }

        public string FilterTimeStartText => FilterTimeStart?.ToString("HH:mm");

        private DateTime? _filterTimeEnd;
        public DateTime? FilterTimeEnd
        {
            get { return _filterTimeEnd; }
            set
            {
                SetProperty(ref _filterTimeEnd, value);
                if (IsFilterDate)
                {
                    UpdateFilteredCollection();
                }
                RaisePropertyChanged(() => FilterTimeEndText);
                RaisePropertyChanged(() => InvalidText);
            }
        }

        public string FilterTimeEndText => FilterTimeEnd?.ToString("HH:mm");

        /// <summary>
        /// Non-empty only when the combined start is later than the combined end.
        /// </summary>
        public string InvalidText => GetInvalidText(FilterDateStart, FilterTimeStart, FilterDateEnd, FilterTimeEnd);

        /// <summary>
        /// With a known serial number the name starts with type and serial joined by underscores,
        /// as in "{Type}_123_", followed by the current time. The hh format is the 12-hour clock.
        /// </summary>
        protected string DefaultSaveFileName => $"{(!string.IsNullOrEmpty(SerialNumber) ? $"{Type}_{SerialNumber}_" : string.Empty)}{DateTime.Now:yyyy_MM_dd_hh_mm_ss}";

        private DeviceType Type;
        private string SerialNumber;

        protected IMonitorService MonitorService;

        /// <summary>
        /// While true, UpdateFilteredCollection leaves IsAnyFilterTypesSelected and
        /// IsExtraFiltering untouched.
        /// </summary>
        private bool skipFilterUpdate;


        #endregion

        #region Constructor

        /// <summary>
        /// Events waiting to be appended. The 100 passed to the constructor is only the starting
        /// capacity, not a limit.
        /// </summary>
        private readonly Queue<LogEvent> revievedEvents;
        private DateTime lastRecieveTime;
        private readonly int revieveTimeDiff = 100;
        /// <summary>
        /// Created disabled with an infinite due time and period. ReceivedLogEvent arms it as a
        /// one-shot.
        /// </summary>
        private Timer _queueRefreshTimer;

        protected ControlPanelLogBaseViewModel(IMonitorService monitorService)
        {
            MonitorService = monitorService;

            // Must run after MonitorService is assigned and before the filter setters below,
            // because IsFilterTypes triggers UpdateFilteredCollection, which reads
            // FilteringEventTypes.
            InitFilteringEventTypes();

            LogEvents = new ObservableCollection<LogEvent>();

            revievedEvents = new Queue<LogEvent>(100);
            lastRecieveTime = DateTime.Now;

            // Both dates are combined with the time of day now, so the default range runs from 24
            // hours ago to 24 hours ahead.
            FilterDateStart = DateTime.Now - new TimeSpan(24,0,0);
            FilterDateEnd = DateTime.Now + new TimeSpan(24,0,0);
            FilterTimeStart = DateTime.Now;
            FilterTimeEnd = DateTime.Now;
            // Assigning this starts the first full rebuild that fills LogEvents from the service.
            IsFilterTypes = false;

            _queueRefreshTimer = new Timer(UpdateQueueOnTimer, null, Timeout.Infinite, Timeout.Infinite);

            _subscriptionTokens.Add(_messenger.Subscribe<ReceivedDeviceBasicInfoMessage>(ReceivedDeviceBasicInfo, MvxReference.Strong));
            _subscriptionTokens.Add(_messenger.Subscribe<ThemeChangedMessage>(RefreshTheme, MvxReference.Strong));

            ActionDisplayError = null;
        }

        private void RefreshTheme(ThemeChangedMessage obj)
        {
            InitFilteringEventTypes();
        }

        #endregion

        #region Methods

        private void InitFilteringEventTypes()
        {
            // UpdateFilteredCollection is handed to the service along with the request for the
            // event types.
            FilteringEventTypes = new ObservableCollection<MonitorFilteringEventType>(MonitorService.GetMonitorFilteringEventTypes(UpdateFilteredCollection));
        }

        public void ClearFilterTextCommand()
        {
            FilterText = string.Empty;
        }

        public void ClearCommand()
        {
            // Clears the displayed list first, then the service's store.
            LogEvents.Clear();
            RaisePropertyChanged(() => LogEvents);
            MonitorService.ClearLogEvents();
        }

        private void ReceivedDeviceBasicInfo(ReceivedDeviceBasicInfoMessage message)
        {
            Type = message.Type;
            SerialNumber = message.SerialNumber;
        }

        public void AllTypesFilteringCommand()
        {
            // A partial selection (null) is treated as deselect-all. The setter runs a rebuild
            // under skipFilterUpdate, and the recursive call then finds false and clears every
            // entry.
            if (IsAnyFilterTypesSelected == null)
            {
                IsAnyFilterTypesSelected = false;
                AllTypesFilteringCommand();
                return;
            }

            var allSelected = IsAnyFilterTypesSelected.Value;

            // ToArray copies references, so the same type objects are changed. Assigning a new
            // collection lets bindings see a new instance.
            var collection = new ObservableCollection<MonitorFilteringEventType>(FilteringEventTypes.ToArray());

            for (var i = 0; i < collection.Count; i++)
            {
                collection[i].IsSelected = allSelected;
            }

            FilteringEventTypes = collection;
            RaisePropertyChanged(() => FilteringEventTypes);
            UpdateFilteredCollection();
        }

        public void ExtraFilteringCommand()
        {
            IsExtraFilteringVisible = !IsExtraFilteringVisible;

            // && binds tighter than ||, so date filtering alone counts as extra filtering, while
            // types count only when IsFilterTypes is on and at least one type is selected.
            var isExtraFiltered = FilteringEventTypes.Any(ft => ft.IsSelected) && IsFilterTypes || IsFilterDate;
            IsExtraFiltering = isExtraFiltered;

            if (isExtraFiltered)
            {
                skipFilterUpdate = true;
                UpdateFilteredCollection();
                skipFilterUpdate = false;
            }
        }

        protected void UpdateFilteredCollection()
        {
            var logEvents = MonitorService.GetLogEvents(FilterFunction);
            var logEventsCollection = new List<LogEvent>();

            if (!skipFilterUpdate)
            {
                // All selected gives true, some gives null, none gives false. An empty list of
                // types gives true, because All holds on an empty sequence.
                if (FilteringEventTypes.All(ft => ft.IsSelected))
                {
                    _isAnyFilterTypesSelected = true;
                }
                else if (FilteringEventTypes.Any(ft => ft.IsSelected))
                {
                    _isAnyFilterTypesSelected = null;
                }
                else
                {
                    _isAnyFilterTypesSelected = false;
                }

                RaisePropertyChanged(() => IsAnyFilterTypesSelected);

                // _isAnyFilterTypesSelected != false means at least one type is selected, or the
                // list of types is empty.
                var isExtraFiltered = _isAnyFilterTypesSelected != false && IsFilterTypes || IsFilterDate;
                IsExtraFiltering = isExtraFiltered;
            }


            // Events in a row that share a GroupDate get the same id, and the id goes up by one at
            // each change, starting at 0. For GroupDates A, A, B, A the ids are 0, 0, 1, 2.
            var lastDate = DateTime.MinValue;
            var groupId = -1;

            foreach (var e in logEvents)
            {
                if (lastDate != e.GroupDate)
                {
                    lastDate = e.GroupDate;
                    groupId++;
                }

                e.Group.GroupId = groupId;

                logEventsCollection.Add(e);
            }

            // Replaces the whole collection, then raises CollectionChanged. Queued appends do not
            // raise that event.
            LogEvents = new ObservableCollection<LogEvent>(logEventsCollection);

            CollectionChanged?.Invoke();
        }

        private bool FilterFunction(LogEvent e)
        {
            var res = true;

            if (!string.IsNullOrWhiteSpace(_filterText))
            {
                // Case-insensitive substring match on both lowered strings.
                res &= e.Text.ToLower().Contains(_filterText.ToLower());
            }

            if (IsFilterDate && FilterDateStart != null && FilterTimeStart != null && FilterDateEnd != null && FilterTimeEnd != null)
            {
                // The date comes from the date pickers and the time of day from the time pickers.
                // An incomplete range, with any of the four values null, does not filter by date. The
                // constructor sets all four.
                var from = (FilterDateStart.Value.Date.Add(FilterTimeStart.Value.TimeOfDay));
                var to = (FilterDateEnd.Value.Date.Add(FilterTimeEnd.Value.TimeOfDay));

                res &= e.DateTime >= from;
                res &= e.DateTime <= to;
            }

            if (IsFilterTypes)
            {
                // Events whose class has no entry pass this check. SingleOrDefault throws
                // InvalidOperationException if two entries share an EventClass.
                var type = FilteringEventTypes.SingleOrDefault(eventType => eventType.EventClass == e.EventClass);
                if (type != null)
                {
                    res &= type.IsSelected;
                }
            }

            return res;
        }

        protected virtual void ReceivedLogEvent(ReceivedSingleEventMessage message)
        {
            revievedEvents.Enqueue(message.LogEvent);

            // Events within 100 ms of the last immediate flush re-arm the timer, which delays the
            // flush. For events at 0, 40 and 70 ms: the first is flushed at once, and the other
            // two are flushed by the timer at about 170 ms. lastRecieveTime moves only on
            // immediate flushes, so an event at 180 ms is flushed at once.
            if ((DateTime.Now - lastRecieveTime).TotalMilliseconds < revieveTimeDiff)
            {
                _queueRefreshTimer.Change(revieveTimeDiff, Timeout.Infinite);
            }
            else
            {
                _queueRefreshTimer.Change(Timeout.Infinite, Timeout.Infinite);
                UpdateQueuedEvents();
                lastRecieveTime = DateTime.Now;
            }
        }

        private void UpdateQueueOnTimer(object args)
        {
            // The timer callback runs on a thread-pool thread, so the flush is marshalled to the
            // main thread before the collection is touched.
            InvokeOnMainThread(UpdateQueuedEvents);
        }

        /// <summary>
        /// Appends each queued event that passes FilterFunction. Its group id continues from the
        /// last shown event: if the last has id 3 and date D, an event dated D gets 3 and one dated
        /// E gets 4.
        /// </summary>
        private async void UpdateQueuedEvents()
        {
            while (revievedEvents.Count > 0)
            {
                var ev = revievedEvents.Dequeue();

                if (FilterFunction(ev))
                {
                    var id = 0L;
                    if (LogEvents.Any())
                    {
                        var tempCollection = LogEvents.OfType<LogEvent>().ToArray();
                        id = tempCollection.Last().Group.GroupId;
                        if (tempCollection.Last().GroupDate != ev.GroupDate)
                        {
                            id++;
                        }
                    }

                    ev.Group.GroupId = id;

                    LogEvents.Add(ev);
                }
            }

            // A single change notification covers the whole batch.
            await RaisePropertyChanged(() => LogEvents);
        }

        #endregion

        #region IControlPanelLogViewModel Members

        public event Action CollectionChanged;

        /// <summary>
        /// The constructor sets it to null.
        /// </summary>
        public Action<String> ActionDisplayError { get; set; }
        
        private static string GetInvalidText(DateTime? filterDateStart, DateTime? filterTimeStart, DateTime? filterDateEnd, DateTime? filterTimeEnd)
        {
            // Any missing part means no message.
            if ((filterDateStart == null) || (filterTimeStart == null) || (filterDateEnd == null) || (filterTimeEnd == null))
            {
                return string.Empty;
            }

            var timeFrom = filterDateStart.Value.Date.Add(filterTimeStart.Value.TimeOfDay);
            var timeTo = filterDateEnd.Value.Date.Add(filterTimeEnd.Value.TimeOfDay);

            // Equal start and end are allowed. A start one minute after the end returns
            // Resource.InvalidDate.
            return timeFrom.CompareTo(timeTo) > 0 ? Resource.InvalidDate : string.Empty;
        }

        #endregion
    }
}
