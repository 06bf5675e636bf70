/*
 * Uses the untyped visibility base, so any bound object works. A non-null value yields TrueValue,
 * collapsed by default, and null yields FalseValue, visible by default. Both can be set to other
 * visibilities.
 */
using System;
using System.Globalization;
using MvvmCross.UI;
using MvvmCross.Plugin.Visibility;

namespace Application.Core.MvvmApp.Converters
{
    public class NotNullToVisibilityConverter : MvxBaseVisibilityValueConverter
    {
        public MvxVisibility TrueValue { get; set; }
        public MvxVisibility FalseValue { get; set; }

        public NotNullToVisibilityConverter()
        {
            TrueValue = MvxVisibility.Collapsed;
            FalseValue = MvxVisibility.Visible;
        }

        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return FalseValue;
            }

            return TrueValue;
        }
    }
}
