/*
 * Formats a bound date and time with the long time pattern "T". It ignores the culture argument
 * and uses the current thread culture.
 */
using System;
using MvvmCross.Converters;
using System.Globalization;

namespace Application.Core.MvvmApp.Converters
{
    public class DateTimeToTimeConverter : MvxValueConverter<DateTime, String>
    {
        #region Converters
        protected override String Convert(DateTime value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.ToString("T");
        }
        #endregion
    }
}
