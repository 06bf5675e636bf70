/*
 * Shows a view when the bound boolean is false and collapses it when true, so the collapsed view
 * takes no layout space.
 */
using System;
using System.Globalization;
using MvvmCross.UI;
using MvvmCross.Plugin.Visibility;

namespace Application.Core.MvvmApp.Converters
{
    public class BoolNegativeToVisibilityConverter : MvxBaseVisibilityValueConverter<Boolean>
    {
        protected override MvxVisibility Convert(Boolean value, object parameter, CultureInfo culture)
        {
            return (value == false)? MvxVisibility.Visible : MvxVisibility.Collapsed;
        }
    }
}
