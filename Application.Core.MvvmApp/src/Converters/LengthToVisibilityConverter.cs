/*
 * Hides a view, keeping its layout space, when the bound string is null or empty, and shows it for
 * any other text.
 */
using System;
using System.Globalization;
using MvvmCross.UI;
using MvvmCross.Plugin.Visibility;

namespace Application.Core.MvvmApp.Converters
{
    public class LengthToVisibilityConverter : MvxBaseVisibilityValueConverter<String>
    {
        protected override MvxVisibility Convert(String value, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty(value) ? MvxVisibility.Hidden : MvxVisibility.Visible;
        }
    }
}
