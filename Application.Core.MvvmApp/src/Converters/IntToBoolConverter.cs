/*
 * Maps an integer to true when it is zero or greater. Converting back gives 0 for true and -1 for
 * false, so the round trip loses the value: 5 comes back as 0.
 */
using System;
using MvvmCross.Converters;
using System.Globalization;

namespace Application.Core.MvvmApp.Converters
{
    public class IntToBoolConverter : MvxValueConverter<Int32, Boolean>
    {
        #region Converters
        protected override Boolean Convert(Int32 value, Type targetType, object parameter, CultureInfo culture)
        {
            return value >= 0? true: false;
        }
        protected override Int32 ConvertBack(Boolean value, Type targetType, object parameter, CultureInfo culture)
        {
            return value == true? 0: -1;
        }
        #endregion
    }
}
