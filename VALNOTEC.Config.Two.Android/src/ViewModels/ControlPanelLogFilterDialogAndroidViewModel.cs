/*
 * Holds dialog state for filtering the control panel log by event type and by a start and end date
 * and time. Prepare copies the current filter from the parent log view model. The setters keep the
 * formatted texts and the validation message in step, and CloseCommand copies every value back to
 * the parent. The parent has to be assigned before Prepare runs.
 */
using System;
using Application.Core.Domain.Monitor;
using Java.Lang;
using System.Collections.ObjectModel;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Android.Models;

namespace VALNOTEC.Config.Two.Android.ViewModels
{
    public sealed class ControlPanelLogFilterDialogAndroidViewModel : BaseViewModel
    {
        #region Whole Class
        public ControlPanelLogFilterDialogAndroidViewModel()
        {
            Title = Application.Core.Resources.Resource.Filtering;
        }

        #endregion

        #region Constructor

        #endregion

        #region Class Properties

        /// <summary>
        /// The type list is exposed for binding, but Prepare and CloseCommand never copy it to or
        /// from the parent.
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
                RaisePropertyChanged(() => FilterDateStartText);
                // InvalidText depends on all four date and time values, so each of their setters
                // raises it along with its own text.
                RaisePropertyChanged(() => InvalidText);
            }
        }
        /// <summary>
        /// A null date gives null text; otherwise the text is day, month and year separated by
        /// dots, with a two-digit day and month.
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
        /// The time is shown in 24-hour form, for example 14:05.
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
     
        public string InvalidText => GetInvalidText(FilterDateStart, FilterTimeStart, FilterDateEnd, FilterTimeEnd);
        /// <summary>
        /// Set by whoever creates the dialog; Prepare and CloseCommand dereference it and throw if
        /// it is null.
        /// </summary>
        public ControlPanelLogAndroidViewModel ControlPanelLogAndroidViewModel { get; set; }
        #endregion

        #region Interface Implementation

        public override void Prepare()
        {
            base.Prepare();
            IsFilterDate = ControlPanelLogAndroidViewModel.IsFilterDate;
            IsFilterTypes = ControlPanelLogAndroidViewModel.IsFilterTypes;
            FilterDateStart = ControlPanelLogAndroidViewModel.FilterDateStart;
            FilterDateEnd = ControlPanelLogAndroidViewModel.FilterDateEnd;
            FilterTimeEnd = ControlPanelLogAndroidViewModel.FilterTimeEnd;
            FilterTimeStart = ControlPanelLogAndroidViewModel.FilterTimeStart;
            FilterTimeEnd = ControlPanelLogAndroidViewModel.FilterTimeEnd;
        }

        /// <summary>
        /// Values go back to the parent whatever InvalidText says, and the base close runs after
        /// the copy.
        /// </summary>
        public override System.Threading.Tasks.Task CloseCommand()
        {
            ControlPanelLogAndroidViewModel.IsFilterDate = IsFilterDate;
            ControlPanelLogAndroidViewModel.IsFilterTypes = IsFilterTypes;
            ControlPanelLogAndroidViewModel.FilterDateStart = FilterDateStart;
            ControlPanelLogAndroidViewModel.FilterDateEnd = FilterDateEnd;
            ControlPanelLogAndroidViewModel.FilterTimeStart = FilterTimeStart;
            ControlPanelLogAndroidViewModel.FilterTimeEnd = FilterTimeEnd;
            return base.CloseCommand();
        }
        #endregion

        #region Class Methods
        /// <summary>
        /// Only the date part of each date value and the time of day of each time value are used.
        /// </summary>
        private string GetInvalidText(DateTime? filterDateStart, DateTime? filterTimeStart,
            DateTime? filterDateEnd, DateTime? filterTimeEnd)
        {
            // An open range, where any of the four values is missing, is never reported as
            // invalid.
            if (!filterDateStart.HasValue || !filterTimeStart.HasValue || !filterDateEnd.HasValue ||
                !filterTimeEnd.HasValue)
            {
                return string.Empty;
            }

            // Start and end are each rebuilt as a date plus a time of day, and a start that is
            // equal to or earlier than the end is valid. For example, on the same day a start of
            // 10:00 and an end of 09:30 compares as 1, so the InvalidDate message is returned.
            if (filterDateStart.Value.Date.Add(filterTimeStart.Value.TimeOfDay).CompareTo(filterDateEnd.Value.Date.Add(filterTimeEnd.Value.TimeOfDay)) <= 0)
            {
                return string.Empty;
            }

            return Application.Core.Resources.Resource.InvalidDate;
        }

        #endregion
    }
}
