/*
 * Formats an unsigned integer with WirelessDeviceSerialNumberToString(false) and parses edited
 * text back with StringToWirelessDeviceSerialNumber.
 */
using System;
using MvvmCross.Converters;
using System.Globalization;
using Application.Core.Utils;

namespace Application.Core.MvvmApp.Converters
{
    public class UIntToWirelessDeviceSerialNumberConverter : MvxValueConverter<UInt32, String>
    {
        #region Converters
        protected override String Convert(UInt32 value, Type targetType, object parameter, CultureInfo culture)
        {
            string convertedValue = "";
            try
            {
                // If formatting throws ArgumentException, the view gets the exception message with
                // "!" in front of it instead of a serial. Exceptions of other types are not caught
                // here.
                convertedValue = value.WirelessDeviceSerialNumberToString(false);
            }
            catch(ArgumentException ex)
            {
                convertedValue = "!" + ex.Message;
            }

            return convertedValue;
        }

        protected override UInt32 ConvertBack(String value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.StringToWirelessDeviceSerialNumber();
        }
        #endregion
    }
}
