/*
 * Shows a view while the bound string is null or empty, and hides it, keeping its layout space,
 * once it holds any text.
 */
using System;
using System.Globalization;
using MvvmCross.UI;
using MvvmCross.Plugin.Visibility;

namespace Application.Core.MvvmApp.Converters
{
    public class NotEmptyStringToVisibilityHiddenConverter : MvxBaseVisibilityValueConverter<String>
    {
        protected override MvxVisibility Convert(String value, object parameter, CultureInfo culture)
        {
            return string.IsNullOrEmpty(value) ? MvxVisibility.Visible : MvxVisibility.Hidden;
        }
    }
}
