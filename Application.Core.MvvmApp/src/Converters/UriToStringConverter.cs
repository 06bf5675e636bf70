/*
 * Converts between Uri and string for MvvmCross bindings, turning a null Uri into an empty string
 * and empty text back into null.
 */
using System;
using System.Globalization;

using MvvmCross.Converters;

namespace Application.Core.MvvmApp.Converters
{
    public class UriToStringConverter : MvxValueConverter<Uri, string>
    {
        protected override string Convert(Uri value, Type targetType, object parameter, CultureInfo culture)
        {
            return value != null ? value.ToString() : string.Empty;
        }

        protected override Uri ConvertBack(string value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or empty text yields null; any text that is not an absolute URI makes the Uri
            // constructor throw.
            return !string.IsNullOrEmpty(value) ? new Uri(value, UriKind.Absolute) : null;
        }
    }
}
