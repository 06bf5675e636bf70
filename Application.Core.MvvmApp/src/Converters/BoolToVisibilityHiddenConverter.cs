/*
 * Maps a bound boolean to visibility: true shows the view, and false hides it while it keeps its
 * layout space.
 */
using System;
using System.Globalization;
using MvvmCross.UI;
using MvvmCross.Plugin.Visibility;

namespace Application.Core.MvvmApp.Converters
{
    public sealed class BoolToVisibilityHiddenConverter : MvxBaseVisibilityValueConverter<Boolean>
    {
        protected override MvxVisibility Convert(Boolean value, object parameter, CultureInfo culture)
        {
            return value ? MvxVisibility.Visible : MvxVisibility.Hidden;
        }
    }
}
