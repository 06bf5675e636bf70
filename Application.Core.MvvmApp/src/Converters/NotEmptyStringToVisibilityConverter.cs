/*
 * Shows a view only while the bound string is null or empty, and collapses it once any text, even
 * whitespace, is present.
 */
using System;
using System.Globalization;
using MvvmCross.UI;
using MvvmCross.Plugin.Visibility;

namespace Application.Core.MvvmApp.Converters
{
    public class NotEmptyStringToVisibilityConverter : MvxBaseVisibilityValueConverter<String>
    {
        protected override MvxVisibility Convert(String value, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty(value) ? MvxVisibility.Visible : MvxVisibility.Collapsed;
        }
    }
}
