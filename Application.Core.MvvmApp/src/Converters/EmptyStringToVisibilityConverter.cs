/*
 * Collapses a view when the bound string is null or empty and shows it otherwise. Whitespace-only
 * text counts as not empty.
 */
using System;
using System.Globalization;
using MvvmCross.UI;
using MvvmCross.Plugin.Visibility;

namespace Application.Core.MvvmApp.Converters
{
    public class EmptyStringToVisibilityConverter : MvxBaseVisibilityValueConverter<String>
    {
        protected override MvxVisibility Convert(String value, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty(value) ? MvxVisibility.Collapsed : MvxVisibility.Visible;
        }
    }
}
