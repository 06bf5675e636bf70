/*
 * Shows a view when the bound collection has at least one element and collapses it when the
 * collection is empty. Both results are settable properties whose defaults are set in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using MvvmCross.UI;
using MvvmCross.Plugin.Visibility;
using System.Linq;

namespace Application.Core.MvvmApp.Converters
{
    public class EmptyCollectionToVisibilityConverter : MvxBaseVisibilityValueConverter<IEnumerable<Object>>
    {
        public MvxVisibility TrueValue { get; set; }
        public MvxVisibility FalseValue { get; set; }

        public EmptyCollectionToVisibilityConverter()
        {
            TrueValue = MvxVisibility.Visible;
            FalseValue = MvxVisibility.Collapsed;
        }

        protected override MvxVisibility Convert(IEnumerable<Object> value, object parameter, CultureInfo culture)
        {
            // A null collection makes Any throw. The catch turns that, or any failure while
            // enumerating, into FalseValue.
            try
            {
                return value.Any() ? TrueValue : FalseValue;
            }
            catch
            {
                return FalseValue;
            }
        }
    }
}
