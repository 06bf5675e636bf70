/*
 * Shows an integer as text in the current culture and parses edited text back into an integer.
 */
using System;
using MvvmCross.Converters;
using System.Globalization;
using Application.Core.Utils;

namespace Application.Core.MvvmApp.Converters
{
    public class IntToStringConverter : MvxValueConverter<Int32, String>
    {
        #region Converters
        protected override String Convert(Int32 value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.ToString();
        }
        protected override Int32 ConvertBack(String value, Type targetType, object parameter, CultureInfo culture)
        {
            // Blank input, non-numeric text and values outside the Int32 range all leave 0,
            // because parse exceptions are swallowed. "42" gives 42 and "abc" gives 0.
            int returnVal = 0;
            if(!string.IsNullOrWhiteSpace(value))
            {
                try
                {
                    returnVal= Int32.Parse(value);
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
