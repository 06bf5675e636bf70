/*
 * By default, hides a view, keeping its layout space, when the bound collection has elements, and
 * shows it when the collection is empty. TrueValue and FalseValue change both results.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using MvvmCross.UI;
using MvvmCross.Plugin.Visibility;
using System.Linq;

namespace Application.Core.MvvmApp.Converters
{
    public class NotEmptyCollectionToVisibilityHiddenConverter : MvxBaseVisibilityValueConverter<IEnumerable<Object>>
    {
        public MvxVisibility TrueValue { get; set; }
        public MvxVisibility FalseValue { get; set; }

        public NotEmptyCollectionToVisibilityHiddenConverter()
        {
            TrueValue = MvxVisibility.Hidden;
            FalseValue = MvxVisibility.Visible;
        }

        protected override MvxVisibility Convert(IEnumerable<Object> value, object parameter, CultureInfo culture)
        {
            // A null collection makes Any throw and lands in the catch, so null also yields
            // FalseValue, which shows the view by default.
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
