/*
 * Passes a bound 64-bit value through TenMilisecondsToHours for display and through
 * HoursToTenMiliseconds when an edit is written back. Any rounding or truncation comes from those
 * two extensions.
 */
using System;
using MvvmCross.Converters;
using System.Globalization;
using Application.Core.Utils;

namespace Application.Core.MvvmApp.Converters
{
    public class TenMillisecondToHoursConverter : MvxValueConverter<Int64, Int64>
    {
        #region Converters
        protected override Int64 Convert(Int64 value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.TenMilisecondsToHours();
        }

        protected override Int64 ConvertBack(Int64 value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.HoursToTenMiliseconds();
        }
        #endregion
    }
}
