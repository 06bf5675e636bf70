/*
 * By default, a bound collection with elements collapses the view, while an empty or null
 * collection shows it. TrueValue and FalseValue can be reassigned to change either result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using MvvmCross.UI;
using MvvmCross.Plugin.Visibility;
using System.Linq;

namespace Application.Core.MvvmApp.Converters
{
    public class NotEmptyCollectionToVisibilityConverter : MvxBaseVisibilityValueConverter<IEnumerable<Object>>
    {
        public MvxVisibility TrueValue { get; set; }
        public MvxVisibility FalseValue { get; set; }

        public NotEmptyCollectionToVisibilityConverter()
        {
            TrueValue = MvxVisibility.Collapsed;
            FalseValue = MvxVisibility.Visible;
        }

        protected override MvxVisibility Convert(IEnumerable<Object> value, object parameter, CultureInfo culture)
        {
            // Null is handled first, so Any is never called on it. The catch covers collections
            // that throw while being enumerated.
            if(value == null)
            {
                return FalseValue;
            }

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
