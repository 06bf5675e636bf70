/*
 * Filter dialog state for the Android event history: it edits copies of the parent screen's date
 * range, time range and on/off flags and writes them back when closed. Prepare reads the values
 * from EventsHistoryAndroidViewModel, which must already be assigned, and CloseCommand assigns
 * them back before the base close runs. Each date or time setter also raises change notifications
 * for its formatted text and for InvalidText, so the display strings and the range warning stay in
 * step with the edited values.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Application.Core.Domain.Monitor;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Android.ViewModels
{
    using Resource = global::Application.Core.Resources.Resource;

    public class EventsHistoryFilterDialogViewModel : BaseViewModel
    {
        /// <summary>
        /// Not copied to or from the parent in Prepare or CloseCommand.
        /// </summary>
        private ObservableCollection<MonitorFilteringEventType> _filteringEventTypes;
        private DateTime? _filterDateStart;
        private DateTime? _filterDateEnd;
        private bool _isFilterDate;
        private bool _isFilterTypes;
        private DateTime? _filterTimeStart;
        private DateTime? _filterTimeEnd;
        public ObservableCollection<MonitorFilteringEventType> FilteringEventTypes
        {
            get => _filteringEventTypes;
            set => SetProperty(ref _filteringEventTypes, value);
        }

        public DateTime? FilterDateStart
        {
            get => _filterDateStart;
            set
            {
                SetProperty(ref _filterDateStart, value);
                // The formatted text and InvalidText have no setters of their own, so this setter
                // raises their change events.
                RaisePropertyChanged(() => FilterDateStartText);
                RaisePropertyChanged(() => InvalidText);
            }
        }
        /// <summary>
        /// Null when no start date is set; otherwise two-digit day and month and four-digit year
        /// separated by dots.
        /// </summary>
        public string FilterDateStartText => FilterDateStart?.ToString("dd.MM.yyyy");

        public DateTime? FilterDateEnd
        {
            get => _filterDateEnd;
            set
            {
                SetProperty(ref _filterDateEnd, value); 
                RaisePropertyChanged(() => FilterDateEndText);
                RaisePropertyChanged(() => InvalidText);
            }
        }
        public string FilterDateEndText => FilterDateEnd?.ToString("dd.MM.yyyy");
        public bool IsFilterDate
        {
            get => _isFilterDate;
            set => SetProperty(ref _isFilterDate, value);
        }

        public bool IsFilterTypes
        {
            get => _isFilterTypes;
            set => SetProperty(ref _isFilterTypes, value);
        }

        public DateTime? FilterTimeStart
        {
            get => _filterTimeStart;
            set 
            { 
                SetProperty(ref _filterTimeStart, value); 
                RaisePropertyChanged(() => FilterTimeStartText);
                RaisePropertyChanged(() => InvalidText);
            }
        }
        /// <summary>
        /// Shows only hours and minutes in 24-hour form, such as 14:05; the date part of a time
        /// value is ignored here and in GetInvalidText.
        /// </summary>
        public string FilterTimeStartText => FilterTimeStart?.ToString("HH:mm");
        public DateTime? FilterTimeEnd
        {
            get => _filterTimeEnd;
            set 
            { 
                SetProperty(ref _filterTimeEnd, value);
                RaisePropertyChanged(() => FilterTimeEndText);
                RaisePropertyChanged(() => InvalidText);
            }
        }
        public string FilterTimeEndText => FilterTimeEnd?.ToString("HH:mm");
        /// <summary>
        /// Recomputed on every read from the four current values; an empty string means the range
        /// is either valid or incomplete.
        /// </summary>
        public string InvalidText => GetInvalidText(FilterDateStart, FilterTimeStart, FilterDateEnd, FilterTimeEnd);

        public EventsHistoryAndroidViewModel EventsHistoryAndroidViewModel { get; set; }
        public EventsHistoryFilterDialogViewModel()
        {
            Title = Resource.Filtering;
        }

        /// <summary>
        /// Подготовка вью модели
        /// </summary>
        public override void Prepare()
        {
            base.Prepare();

            // The parent's values are loaded so reopening the dialog shows the filter currently
            // applied; if EventsHistoryAndroidViewModel was not assigned, this throws.
            IsFilterDate = EventsHistoryAndroidViewModel.IsFilterDate;
            IsFilterTypes = EventsHistoryAndroidViewModel.IsFilterTypes;
            FilterDateStart = EventsHistoryAndroidViewModel.FilterDateStart;
            FilterDateEnd = EventsHistoryAndroidViewModel.FilterDateEnd;
            FilterTimeEnd = EventsHistoryAndroidViewModel.FilterTimeEnd;
            FilterTimeStart = EventsHistoryAndroidViewModel.FilterTimeStart;
            FilterTimeEnd = EventsHistoryAndroidViewModel.FilterTimeEnd;
        }

        /// <summary>
        /// Передаёт настройки фильтрации в историю событий и закрывает окно
        /// </summary>
        public override Task CloseCommand()
        {
            // Edits reach the parent only through this method; until then they live in this
            // dialog's own properties.
            EventsHistoryAndroidViewModel.IsFilterDate = IsFilterDate;
            EventsHistoryAndroidViewModel.IsFilterTypes = IsFilterTypes;
            EventsHistoryAndroidViewModel.FilterDateStart = FilterDateStart;
            EventsHistoryAndroidViewModel.FilterDateEnd = FilterDateEnd;
            EventsHistoryAndroidViewModel.FilterTimeStart = FilterTimeStart;
            EventsHistoryAndroidViewModel.FilterTimeEnd = FilterTimeEnd;

            return base.CloseCommand();
        }

        /// <summary>
        /// Joins the day of each date value with the time of day of its matching time value and
        /// compares the resulting start and end instants.
        /// </summary>
        private string GetInvalidText(DateTime? filterDateStart, DateTime? filterTimeStart, DateTime? filterDateEnd, DateTime? filterTimeEnd)
        {
            // If any of the four parts is missing, no range check is made and no message is shown.
            if (!filterDateStart.HasValue || !filterTimeStart.HasValue || !filterDateEnd.HasValue || !filterTimeEnd.HasValue)
            {
                return string.Empty;
            }

            // Example: both dates on the same day with start time 14:00 and end time 12:00 make
            // the start later, so the comparison is positive and InvalidDate is returned; equal
            // instants count as valid.
            if (filterDateStart.Value.Date.Add(filterTimeStart.Value.TimeOfDay).CompareTo(filterDateEnd.Value.Date.Add(filterTimeEnd.Value.TimeOfDay)) <= 0)
            {
                return string.Empty;
            }

            return Resource.InvalidDate;
        }
    }
}
