/*
 * Maps an int to a visibility: zero hides the element, and any other value, negatives included,
 * shows it.
 */
using System;
using System.Globalization;

using MvvmCross.Plugin.Visibility;
using MvvmCross.UI;

namespace Application.Core.MvvmApp.Converters
{
    public class ZeroToVisibilityConverter : MvxBaseVisibilityValueConverter<int>
    {
        protected override MvxVisibility Convert(int value, object parameter, CultureInfo culture)
        {
            if (value != 0)
            {
                return MvxVisibility.Visible;
            }
            else
            {
                // Hidden rather than Collapsed is returned, so a count of 0 hides the view.
                return MvxVisibility.Hidden;
            }
        }
    }
}
