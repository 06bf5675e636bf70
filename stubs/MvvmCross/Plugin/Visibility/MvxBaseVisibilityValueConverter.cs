// Stand-in for MvvmCross: the Visibility plugin's converter bases (MvvmCross.Plugin.Visibility).
using System;
using System.Globalization;
using MvvmCross.Converters;
using MvvmCross.UI;

namespace MvvmCross.Plugin.Visibility
{
    /// <summary>
    /// Maps MvxVisibility to the platform's own value; registered by the platform layer.
    /// </summary>
    public interface IMvxNativeVisibility
    {
        object ToNative(MvxVisibility visibility);
    }

    /// <summary>
    /// Returns the platform value when an IMvxNativeVisibility is registered, else the MvxVisibility.
    /// </summary>
    public abstract class MvxBaseVisibilityValueConverter : MvxValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var visibility = Convert(value, parameter, culture);
            return Mvx.IoCProvider.CanResolve<IMvxNativeVisibility>()
                ? Mvx.IoCProvider.Resolve<IMvxNativeVisibility>().ToNative(visibility)
                : visibility;
        }

        protected abstract MvxVisibility Convert(object value, object parameter, CultureInfo culture);
    }

    public abstract class MvxBaseVisibilityValueConverter<T> : MvxBaseVisibilityValueConverter
    {
        protected sealed override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            return Convert((T)value, parameter, culture);
        }

        protected abstract MvxVisibility Convert(T value, object parameter, CultureInfo culture);
    }
}
