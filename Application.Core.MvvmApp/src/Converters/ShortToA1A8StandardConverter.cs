/*
 * Formats a bound 16-bit integer as text through the ToA1A8Standard extension. This class defines
 * only the forward conversion and overrides no ConvertBack.
 */
using System;
using MvvmCross.Converters;
using System.Globalization;
using Application.Core.Utils;
using Application.Core.Factories;
using Application.Core.Resources;

namespace Application.Core.MvvmApp.Converters
{
    public class ShortToA1A8StandardConverter : MvxValueConverter<Int16, String>
    {
        #region Converters
        protected override String Convert(Int16 value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.ToA1A8Standard();
        }
        #endregion
    }
}
