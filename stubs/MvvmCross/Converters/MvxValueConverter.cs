// Stand-in for MvvmCross: value converters and their registry (MvvmCross.Converters).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace MvvmCross.Converters
{
    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public static class MvxBindingConstant
    {
        public static readonly object DoNothing = new object();
        public static readonly object UnsetValue = new object();
    }

    public abstract class MvxValueConverter : IMvxValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return MvxBindingConstant.UnsetValue;
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return MvxBindingConstant.UnsetValue;
        }
    }

    /// <summary>
    /// Casts to the typed overloads; a value that does not fit (or a failing conversion) gives
    /// MvxBindingConstant.UnsetValue, as in MvvmCross.
    /// </summary>
    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                return Convert((TFrom)value, targetType, parameter, culture);
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.TraceError($"{GetType().Name}.Convert failed: {exception.Message}");
                return MvxBindingConstant.UnsetValue;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                return ConvertBack((TTo)value, targetType, parameter, culture);
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.TraceError($"{GetType().Name}.ConvertBack failed: {exception.Message}");
                return MvxBindingConstant.UnsetValue;
            }
        }

        protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        protected virtual TFrom ConvertBack(TTo value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public interface IMvxValueConverterRegistry
    {
        void AddOrOverwrite(string name, IMvxValueConverter converter);
        void AddOrOverwriteFrom(Assembly assembly);
        IMvxValueConverter Find(string converterName);
    }

    /// <summary>
    /// Converters by name; a class XValueConverter or XConverter is registered as "X" (MvvmCross's own
    /// MvxXValueConverter as "X" too).
    /// </summary>
    public class MvxValueConverterRegistry : IMvxValueConverterRegistry
    {
        private readonly Dictionary<string, IMvxValueConverter> _converters = new Dictionary<string, IMvxValueConverter>();

        public void AddOrOverwrite(string name, IMvxValueConverter converter)
        {
            lock (_converters)
            {
                _converters[name] = converter;
            }
        }

        public void AddOrOverwriteFrom(Assembly assembly)
        {
            var converterTypes = assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && typeof(IMvxValueConverter).IsAssignableFrom(t))
                .Where(t => t.GetConstructor(Type.EmptyTypes) != null);
            foreach (var type in converterTypes)
            {
                AddOrOverwrite(NameFor(type), (IMvxValueConverter)Activator.CreateInstance(type));
            }
        }

        public IMvxValueConverter Find(string converterName)
        {
            lock (_converters)
            {
                return _converters.TryGetValue(converterName, out var converter) ? converter : null;
            }
        }

        private static string NameFor(Type type)
        {
            var name = type.Name.StartsWith("Mvx", StringComparison.Ordinal) ? type.Name.Substring(3) : type.Name;
            foreach (var suffix in new[] { "ValueConverter", "Converter" })
            {
                if (name.EndsWith(suffix, StringComparison.Ordinal) && name.Length > suffix.Length)
                {
                    return name.Substring(0, name.Length - suffix.Length);
                }
            }
            return name;
        }
    }
}
