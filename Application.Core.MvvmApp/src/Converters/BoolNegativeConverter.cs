/*
 * Inverts a boolean in both directions, so a two-way binding round-trips. A true model value shows
 * as false, and an edited false is stored as true.
 */
using System;
using MvvmCross.Converters;
using System.Globalization;

namespace Application.Core.MvvmApp.Converters
{
    public class BoolNegativeConverter : MvxValueConverter<Boolean, Boolean>
    {
        #region Converters
        protected override Boolean Convert(Boolean value, Type targetType, object parameter, CultureInfo culture)
        {
            return !value;
        }
        protected override Boolean ConvertBack(Boolean value, Type targetType, object parameter, CultureInfo culture)
        {
            return !value;
        }
        #endregion
    }
}
