// Stand-in for MvvmCross's Android part: the Visibility and Color plugins' converters with their Android values
// (MvvmCross.Plugin.Visibility(.Platforms.Android), MvvmCross.Plugin.Color). Visibility converters return
// Android.Views.ViewStates, the colour converter returns Android.Graphics.Color.
using System;
using System.Globalization;
using Android.Views;
using MvvmCross.Converters;
using MvvmCross.UI;

namespace MvvmCross.Plugin.Visibility.Platforms.Android
{
    /// <summary>MvxVisibility as ViewStates: Visible, Hidden -> Invisible, Collapsed -> Gone.</summary>
    public class MvxAndroidVisibility : IMvxNativeVisibility
    {
        public object ToNative(MvxVisibility visibility) => ToViewStates(visibility);

        public static ViewStates ToViewStates(MvxVisibility visibility)
        {
            switch (visibility)
            {
                case MvxVisibility.Visible:
                    return ViewStates.Visible;
                case MvxVisibility.Hidden:
                    return ViewStates.Invisible;
                default:
                    return ViewStates.Gone;
            }
        }
    }
}

namespace MvvmCross.Plugin.Visibility
{
    using MvvmCross.Plugin.Visibility.Platforms.Android;

    /// <summary>
    /// Visible for a "true" value (true, a non-empty string, a non-default number, any other object); otherwise
    /// Gone, or Invisible when the parameter is "true".
    /// </summary>
    public class MvxVisibilityValueConverter : MvxBaseVisibilityValueConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return MvxAndroidVisibility.ToViewStates(Convert(value, parameter, culture));
        }

        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            return ToVisibility(IsTrue(value), parameter);
        }

        protected static MvxVisibility ToVisibility(bool visible, object parameter)
        {
            return visible ? MvxVisibility.Visible : IsTrue(parameter) ? MvxVisibility.Hidden : MvxVisibility.Collapsed;
        }

        protected static bool IsTrue(object value)
        {
            switch (value)
            {
                case null:
                    return false;
                case bool flag:
                    return flag;
                case string text:
                    return !string.IsNullOrEmpty(text);
            }
            var type = value.GetType();
            return !type.IsValueType || !value.Equals(Activator.CreateInstance(type));
        }
    }

    /// <summary>The opposite of MvxVisibilityValueConverter: visible for a "false" value.</summary>
    public class MvxInvertedVisibilityValueConverter : MvxVisibilityValueConverter
    {
        protected override MvxVisibility Convert(object value, object parameter, CultureInfo culture)
        {
            return ToVisibility(!IsTrue(value), parameter);
        }
    }
}

namespace MvvmCross.Plugin.Color
{
    /// <summary>A System.Drawing.Color as an Android.Graphics.Color.</summary>
    public class MvxNativeColorValueConverter : MvxValueConverter<System.Drawing.Color, global::Android.Graphics.Color>
    {
        protected override global::Android.Graphics.Color Convert(System.Drawing.Color value, Type targetType, object parameter, CultureInfo culture)
        {
            return new global::Android.Graphics.Color(value.R, value.G, value.B, value.A);
        }
    }
}
