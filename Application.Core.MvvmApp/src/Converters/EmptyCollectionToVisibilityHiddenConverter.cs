/*
 * Shows a view when the bound collection has any element. It hides the view, keeping its space,
 * when the collection is empty or null. TrueValue and FalseValue are settable, with defaults set
 * in the constructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using MvvmCross.UI;
using MvvmCross.Plugin.Visibility;
using System.Linq;

namespace Application.Core.MvvmApp.Converters
{
    public class EmptyCollectionToVisibilityHiddenConverter : MvxBaseVisibilityValueConverter<IEnumerable<Object>>
    {
        public MvxVisibility TrueValue { get; set; }
        public MvxVisibility FalseValue { get; set; }

        public EmptyCollectionToVisibilityHiddenConverter()
        {
            TrueValue = MvxVisibility.Visible;
            FalseValue = MvxVisibility.Hidden;
        }

        protected override MvxVisibility Convert(IEnumerable<Object> value, object parameter, CultureInfo culture)
        {
            // Null is checked here before Any is called. The catch still maps an enumeration that
            // throws to FalseValue.
            try
            {
                return value != null && value.Any() ? TrueValue : FalseValue;
            }
            catch
            {
                return FalseValue;
            }
        }
    }
}
