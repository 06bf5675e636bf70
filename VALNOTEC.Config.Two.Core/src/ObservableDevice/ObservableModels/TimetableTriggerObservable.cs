/*
 * Holds a timetable trigger's days of week and time of day, with text for display. DaysText joins
 * each day's enum description with spaces, and TimeText uses 24-hour "HH:mm", for example 7:05 PM
 * gives "19:05". Setting DaysOfWeek or Time notifies only that property, not the derived texts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.Tcl.Domain.Events.Types.Time;
using Application.Core.Utils;
using MvvmCross.ViewModels;

namespace VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels
{
    public class TimetableTriggerObservable : MvxNotifyPropertyChanged
    {

        #region Properties

        #region Private fields

        private ICollection<TclDayOfWeek> _daysOfWeek;
        private DateTime _time;

        #endregion

        #region Public properties

        public ICollection<TclDayOfWeek> DaysOfWeek
        {
            get => _daysOfWeek;
            set => SetProperty(ref _daysOfWeek, value);
        }

        public DateTime Time
        {
            get => _time;
            set => SetProperty(ref _time, value);
        }

        /// <summary>
        /// Requires DaysOfWeek to be non-null; an empty collection gives an empty string.
        /// </summary>
        public string DaysText => string.Join(" ", DaysOfWeek.Select(d => Functions.EnumDescriptionToString(d)));
        public string TimeText => Time.ToString("HH:mm");

        #endregion

        #endregion


    }
}
