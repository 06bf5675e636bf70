/*
 * Displays a bound value through the EnumDescriptionToString extension. Converting back returns
 * any non-enum value unchanged and turns an enum into the binding's target type with
 * Enum.ToObject.
 */
using MvvmCross.Converters;
using System;
using System.Globalization;
using Application.Core.Utils;

namespace Application.Core.MvvmApp.Converters
{
    public class EnumDescriptionToStringConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value.EnumDescriptionToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if(!(value is Enum))
            {
                return value;
            }

            return Enum.ToObject(targetType, value);
        }
    }
}
