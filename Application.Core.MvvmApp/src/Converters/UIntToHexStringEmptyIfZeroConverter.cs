/*
 * Works like a hex converter but shows 0 as empty text, so an unset value leaves the field blank.
 * Parsing back turns blank text into 0 again, which completes the round trip.
 */
using System;
using MvvmCross.Converters;
using System.Globalization;
using Application.Core.Utils;

namespace Application.Core.MvvmApp.Converters
{
    public class UIntToHexStringEmptyIfZeroConverter : MvxValueConverter<UInt32, String>
    {
        #region Converters
        protected override String Convert(UInt32 value, Type targetType, object parameter, CultureInfo culture)
        {
            if(value != 0)
            {
                return value.ToHexString();
            }

            return "";
        }

        protected override UInt32 ConvertBack(String value, Type targetType, object parameter, CultureInfo culture)
        {
            uint returnVal = 0;
            // Blank text, bad hex digits or overflow all end at 0 through the swallowed exception.
            // For example, "1A" gives 26.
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
