/*
 * Takes any bound object and returns TrueValue, visible by default, when it is non-null. It
 * returns FalseValue, collapsed by default, when it is null. Either result can be reassigned.
 */
using System;
using System.Globalization;
using MvvmCross.UI;
using MvvmCross.Plugin.Visibility;

namespace Application.Core.MvvmApp.Converters
{
    public class NullToVisibilityConverter : MvxBaseVisibilityValueConverter
    {
        public MvxVisibility TrueValue { get; set; }
        public MvxVisibility FalseValue { get; set; }

        public NullToVisibilityConverter()
        {
            TrueValue = MvxVisibility.Visible;
            FalseValue = MvxVisibility.Collapsed;
        }

        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            if(value == null)
            {
                return FalseValue;
            }

            return TrueValue;
        }
    }
}
