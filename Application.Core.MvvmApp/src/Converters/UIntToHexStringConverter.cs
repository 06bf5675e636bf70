/*
 * Shows an unsigned integer as hex text through ToHexString and parses edited text back as
 * hexadecimal.
 */
using System;
using MvvmCross.Converters;
using System.Globalization;
using Application.Core.Utils;

namespace Application.Core.MvvmApp.Converters
{
    public class UIntToHexStringConverter : MvxValueConverter<UInt32, String>
    {
        #region Converters
        protected override String Convert(UInt32 value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.ToHexString();
        }

        protected override UInt32 ConvertBack(String value, Type targetType, object parameter, CultureInfo culture)
        {
            // Blank input, non-hex text or a value above FFFFFFFF gives 0, because the parse
            // exception is swallowed. "FF" gives 255, and "-1" also gives 0 since the hex style
            // allows no sign.
            uint returnVal = 0;
            if(!string.IsNullOrWhiteSpace(value))
            {
                try
                {
                    returnVal = UInt32.Parse(value, NumberStyles.HexNumber);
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
