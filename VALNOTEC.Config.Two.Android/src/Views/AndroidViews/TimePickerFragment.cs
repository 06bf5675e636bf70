/*
 * Opens the platform time picker at the current hour and minute in a dialog fragment, using the
 * device's 12- or 24-hour mode and styled for the stored colour theme. It hands the pick to a
 * callback as today's date at the chosen time, and NewInstance supplies that callback.
 */
using System;
using Android.App;
using Android.OS;
using Android.Text.Format;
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
    public class TimePickerFragment : MvxAppCompatDialogFragment, global::Android.App.TimePickerDialog.IOnTimeSetListener
    {
        /// <summary>
        /// The default does nothing, so a fragment made without NewInstance ignores the pick.
        /// </summary>
        private Action<DateTime> _timeSelectedHandler = date => { };
        #region Whole Class

        public static TimePickerFragment NewInstance(Action<DateTime> onTimeSelected)
        {
            return new TimePickerFragment { _timeSelectedHandler = onTimeSelected };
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
            // The clock mode follows the device's 24-hour setting.
            bool is24HourFormat = DateFormat.Is24HourFormat(Activity);
            TimePickerDialog dialog;
            if (((AppConfigurationAndroid)Mvx.IoCProvider.Resolve<IAppConfigurationService>().GetConfiguration()).Theme == Core.Models.ThemeColor.Dark)
            {
                // The Dark theme reuses the date picker's style.
                dialog = new TimePickerDialog(Activity, Resource.Style.DatePickerStyle, this, currently.Hour, currently.Minute, is24HourFormat);
            }
            else
            {
                dialog = new TimePickerDialog(Activity, this, currently.Hour, currently.Minute, is24HourFormat);
            }

            IColorService colorService = Mvx.IoCProvider.Resolve<IColorService>();

            // The window background uses the resource id that the colour service returns for the
            // calendarBackgroundColor attribute.
            dialog.Window.SetBackgroundDrawableResource(colorService.GetColorId(Resource.Attribute.calendarBackgroundColor));
            return dialog;
        }


        public void OnTimeSet(TimePicker view, int hourOfDay, int minute)
        {
            DateTime currently = DateTime.Now;
            // The picked hour and minute are placed on today's date with zero seconds; for
            // example, 14:05 gives today at 14:05:00. The date is read when the time is set, not
            // when the dialog opened.
            DateTime date = new DateTime(currently.Year, currently.Month, currently.Day, hourOfDay, minute, 0);
            _timeSelectedHandler(date);
        }
        #endregion
    }
}
