/*
 * Opens the platform date picker at today's date in a dialog fragment, styled for the stored
 * colour theme and optionally limited by a minimum and maximum date, and passes the picked date to
 * a callback. NewInstance stores the callback and the bounds. OnCreateDialog builds the dialog,
 * and OnDateSet turns the picker's zero-based month back into a DateTime.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Application.Core.MvvmApp.Services;
using Application.Core.Services;
using VALNOTEC.Config.Two.Android.Models;
using VALNOTEC.Config.Two.Android.Models.VALNOTEC.Config.Two.Android.Models;
using Java.Util;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace VALNOTEC.Config.Two.Android.Views.AndroidViews
{
    public class DatePickerFragment : MvxAppCompatDialogFragment, global::Android.App.DatePickerDialog.IOnDateSetListener
    {
        /// <summary>
        /// This is the zero point of the platform's millisecond timestamps that the picker bounds
        /// use.
        /// </summary>
        public static readonly DateTime BasicDate = new DateTime(1970, 1, 1);
        /// <summary>
        /// The default does nothing, so a fragment made without NewInstance ignores the pick.
        /// </summary>
        private Action<DateTime> _dateSelectedHandler = date => { };
        private DateTime? _maxDate;
        private DateTime? _minDate;
        #region Whole Class

        public static DatePickerFragment NewInstance(Action<DateTime> onDateSelected, DateTime? maxDate = null, DateTime? minDate = null)
        {
            return new DatePickerFragment {_dateSelectedHandler = onDateSelected, _minDate = minDate, _maxDate = maxDate};
        }
        #endregion
        #region Constructor

        #endregion
        #region Class Properties

        #endregion

        #region Interface Implementation

        public override Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            DateTime currently = DateTime.Now;
            DatePickerDialog dialog;
            // The configuration is resolved from the container and must be an
            // AppConfigurationAndroid; the Dark theme selects DatePickerStyle.
            if (((AppConfigurationAndroid)Mvx.IoCProvider.Resolve<IAppConfigurationService>().GetConfiguration()).Theme == Core.Models.ThemeColor.Dark)
            {
                // The picker counts months from 0, so month 3 is passed as 2.
                dialog = new DatePickerDialog(Activity, Resource.Style.DatePickerStyle,  this, currently.Year, currently.Month - 1, currently.Day);
            }
            else
            {
                dialog = new DatePickerDialog(Activity,  this, currently.Year, currently.Month - 1, currently.Day);
            }
            
            IColorService colorService = Mvx.IoCProvider.Resolve<IColorService>();

            // The window background uses the resource id that the colour service returns for the
            // calendarBackgroundColor attribute.
            dialog.Window.SetBackgroundDrawableResource(colorService.GetColorId(Resource.Attribute.calendarBackgroundColor));

            if (_maxDate.HasValue)
            {
                // The bound is taken to UTC and becomes a millisecond offset from BasicDate. For
                // example, 2 January 1970 UTC gives 86400000.
                dialog.DatePicker.MaxDate = (long)(_maxDate.Value.ToUniversalTime().Subtract(BasicDate)).TotalMilliseconds;
            }
            if (_minDate.HasValue)
            {
                // The minimum uses the same UTC millisecond conversion as the maximum.
                dialog.DatePicker.MinDate = (long)(_minDate.Value.ToUniversalTime().Subtract(BasicDate)).TotalMilliseconds;
            }
            return dialog;
        }


        public void OnDateSet(DatePicker view, int year, int monthOfYear, int dayOfMonth)
        {
            // Adding 1 undoes the zero-based month; the result is at midnight with an unspecified
            // DateTimeKind.
            DateTime date = new DateTime(year, monthOfYear + 1, dayOfMonth);
            _dateSelectedHandler(date);
        }
        #endregion

    }
}
