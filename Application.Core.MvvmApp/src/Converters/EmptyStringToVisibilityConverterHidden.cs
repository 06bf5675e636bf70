/*
 * Hides a view, keeping its layout space, when the bound string is null or empty. Any other text,
 * even whitespace, shows it.
 */
using System;
using System.Globalization;
using MvvmCross.UI;
using MvvmCross.Plugin.Visibility;

namespace Application.Core.MvvmApp.Converters
{
    public class EmptyStringToVisibilityConverterHidden : MvxBaseVisibilityValueConverter<String>
    {
        protected override MvxVisibility Convert(String value, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty(value) ? MvxVisibility.Hidden : MvxVisibility.Visible;
        }
    }
}
