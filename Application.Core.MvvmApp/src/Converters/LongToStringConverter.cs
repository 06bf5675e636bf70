/*
 * Shows a 64-bit integer as text and parses edited text back into one.
 */
using System;
using MvvmCross.Converters;
using System.Globalization;

namespace Application.Core.MvvmApp.Converters
{
    public class LongToStringConverter : MvxValueConverter<Int64, String>
    {
        #region Converters
        protected override String Convert(Int64 value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.ToString();
        }
        protected override Int64 ConvertBack(String value, Type targetType, object parameter, CultureInfo culture)
        {
            // Blank or unparseable input, or a number outside the Int64 range, yields 0 because
            // the parse exception is caught and ignored. "-7" gives -7.
            Int64 returnVal = 0;
            if(!string.IsNullOrWhiteSpace(value))
            {
                try
                {
                    returnVal = Int64.Parse(value);
                }
                catch(Exception)
                {
                }
            }
            return returnVal;
        }
        #endregion
    }
}
