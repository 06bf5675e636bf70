/*
 * Passes a bound 64-bit value through TenMilisecondsToMinutes for display and through
 * MinutesToTenMiliseconds when an edit is written back. Any rounding or truncation comes from
 * those two extensions.
 */
using System;
using MvvmCross.Converters;
using System.Globalization;
using Application.Core.Utils;

namespace Application.Core.MvvmApp.Converters
{
    public class TenMillisecondToMinutesConverter : MvxValueConverter<Int64, Int64>
    {
        #region Converters
        protected override Int64 Convert(Int64 value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.TenMilisecondsToMinutes();
        }

        protected override Int64 ConvertBack(Int64 value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.MinutesToTenMiliseconds();
        }
        #endregion
    }
}
