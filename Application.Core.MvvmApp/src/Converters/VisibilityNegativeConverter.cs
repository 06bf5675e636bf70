/*
 * Inverts a visibility value for bindings: Visible becomes Collapsed, and any other value, Hidden
 * included, becomes Visible.
 */
using System;
using System.Globalization;

using MvvmCross.Plugin.Visibility;
using MvvmCross.UI;

namespace Application.Core.MvvmApp.Converters
{
    public class VisibilityNegativeConverter : MvxBaseVisibilityValueConverter<MvxVisibility>
    {
        /// <summary>
        /// The parameter and culture are ignored, so the result depends on the input alone.
        /// </summary>
        protected override MvxVisibility Convert(MvxVisibility value, object parameter, CultureInfo culture)
        {
            return Negative(value);
        }

        private MvxVisibility Negative(MvxVisibility input)
        {
            return input == MvxVisibility.Visible ? MvxVisibility.Collapsed : MvxVisibility.Visible;
        }
    }
}
