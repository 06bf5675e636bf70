using MvvmCross.Converters;
using System;
using System.Globalization;

namespace Application.Core.MvvmApp.Converters
{
    /// <summary>
    /// Combining converter combining more than one converters
    /// </summary>
    public class CombiningConverter : IMvxValueConverter
    {
        #region Methods
        /// <summary>
        /// Converter instance 1
        /// </summary>
        public IMvxValueConverter Converter1 { get; set; }

        /// <summary>
        /// Converter instance 2
        /// </summary>
        public IMvxValueConverter Converter2 { get; set; }

        /// <summary>
        /// Converter instance 3
        /// </summary>
        public IMvxValueConverter Converter3 { get; set; }

        /// <summary>
        /// Convert the value to the target type
        /// </summary>
        /// <param name="value">The value to convert</param>
        /// <param name="targetType">The target type</param>
        /// <param name="parameter">Optional parameter for the conversion</param>
        /// <param name="culture">The cultural information for the conversion</param>
        /// <returns>The converted value</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converters run in order 1, 2, 3 and any null one is skipped. If Converter1 is null,
            // the chain starts from null, not from value.
            var converted = Converter1?.Convert(value, targetType, parameter, culture);

            converted = Converter2 != null ? Converter2.Convert(converted, targetType, parameter, culture) : converted;
            converted = Converter3 != null ? Converter3.Convert(converted, targetType, parameter, culture) : converted;

            return converted;
        }

        /// <summary>
        /// Convert back the value back to the target type
        /// </summary>
        /// <param name="value">The value to convert back</param>
        /// <param name="targetType">The target type</param>
        /// <param name="parameter">Optional parameter for the conversion</param>
        /// <param name="culture">The cultural information for the conversion</param>
        /// <returns>The converted value</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The reverse runs 3, 2, 1 and calls ConvertBack on each.
            var converted = Converter3?.ConvertBack(value, targetType, parameter, culture);

            // When Converter3 is null, Converter2 receives the original value rather than the null
            // intermediate.
            converted = Converter2 != null ? Converter2.ConvertBack(Converter3 != null ? converted : value, targetType, parameter, culture) : converted;
            converted = Converter1 != null ? Converter1.ConvertBack(Converter2 != null ? converted : value, targetType, parameter, culture) : converted;

            return converted;
        }
        #endregion
    }
}
