/*
 * Shows a view when the bound boolean is false and hides it when true. A hidden view keeps its
 * layout space.
 */
using System;
using System.Globalization;
using MvvmCross.UI;
using MvvmCross.Plugin.Visibility;

namespace Application.Core.MvvmApp.Converters
{
    public sealed class BoolNegativeToVisibilityHiddenConverter : MvxBaseVisibilityValueConverter<Boolean>
    {
        protected override MvxVisibility Convert(Boolean value, object parameter, CultureInfo culture)
        {
            return (value == false) ? MvxVisibility.Visible : MvxVisibility.Hidden;
        }
    }
}
