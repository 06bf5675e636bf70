/*
 * Shows an integer as hex text through the ToHexString extension and parses edited text back as
 * hexadecimal.
 */
using System;
using MvvmCross.Converters;
using System.Globalization;
using Application.Core.Utils;

namespace Application.Core.MvvmApp.Converters
{
    public class IntToHexStringConverter : MvxValueConverter<Int32, String>
    {
        #region Converters
        protected override String Convert(Int32 value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.ToHexString();
        }
        protected override Int32 ConvertBack(String value, Type targetType, object parameter, CultureInfo culture)
        {
            // Blank text, or text that fails to parse or overflows, falls back to 0 because the
            // exception is swallowed. For example, "1F" gives 31 and "XYZ" gives 0.
            int returnVal = 0;
            if(!string.IsNullOrWhiteSpace(value))
            {
                try
                {
                    returnVal = Int32.Parse(value, NumberStyles.HexNumber);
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
