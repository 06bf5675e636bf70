/*
 * From one bound enum value, builds a new list of every member of that value's enum type.
 * Enum.GetValues puts the members in order of their underlying values. Converting back always
 * yields null.
 */
using MvvmCross.Converters;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System;
using System.Globalization;

namespace Application.Core.MvvmApp.Converters
{
    public class EnumToCollectionConverter : MvxValueConverter<Enum, ICollection<Enum>>
    {
        protected override ICollection<Enum> Convert(Enum value, Type targetType, System.Object parameter, CultureInfo culture)
        {
            return new List<Enum>(Enum.GetValues(value.GetType()).Cast<Enum>().ToList());
        }

        protected override Enum ConvertBack(ICollection<Enum> value, Type targetType, System.Object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
