/*
 * Binding converter that maps false to Visible and true to Hidden; unlike Collapsed, Hidden still
 * keeps the view's layout space.
 */
using MvvmCross.Plugin.Visibility;
using MvvmCross.UI;
using System;
using System.Globalization;

namespace VALNOTEC.Config.Two.Android.Converters
{
    public class BoolToInvertedVisibilityHiddenConverter : MvxBaseVisibilityValueConverter<bool>
    {
        protected override MvxVisibility Convert(bool value, object parameter, CultureInfo culture)
        {
            return !value ? MvxVisibility.Visible : MvxVisibility.Hidden;
        }
    }
}
