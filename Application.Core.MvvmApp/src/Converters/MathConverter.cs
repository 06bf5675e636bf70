/*
 * Offsets a bound double by a number passed as the binding parameter string. The number is parsed
 * with the invariant culture, so "0.5" reads the same in every locale. With "-20", 100 becomes 80.
 */
using System;
using MvvmCross.Converters;
using System.Globalization;

namespace Application.Core.MvvmApp.Converters
{
    public class MathConverter : MvxValueConverter<double, double>
    {
        protected override double Convert(double value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-string parameter makes Double.Parse throw.
            return value + Double.Parse(parameter as string, NumberStyles.Any, CultureInfo.InvariantCulture);
        }

        protected override double ConvertBack(double value, Type targetType, object parameter, CultureInfo culture)
        {
            // Subtracts the parameter, so a two-way round trip is an inverse: 80 with "-20" gives
            // 100 again.
            return value - Double.Parse(parameter as string, NumberStyles.Any, CultureInfo.InvariantCulture);
        }
    }
}
