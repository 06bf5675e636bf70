// Stand-in for Android (host): Android.Views.Animations, Android.Views.InputMethods and the framework's
// Android.Resource constants the app names.
using System;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
        public int ResourceId { get; set; }
        public bool HasStarted { get; private set; }

        public void Start() => HasStarted = true;
        public void Reset() => HasStarted = false;
    }

    public static class AnimationUtils
    {
        /// <summary>
        /// Reads no resource, so an unknown id still gives an Animation; Android's LoadAnimation
        /// throws Resources.NotFoundException for it.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id) => new Animation { ResourceId = id };
    }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1
    }

    [Flags]
    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2
    }

    /// <summary>Keeps whether the soft keyboard is shown.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        public bool IsSoftInputShown { get; private set; }

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            var wasShown = IsSoftInputShown;
            IsSoftInputShown = false;
            return wasShown;
        }

        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) => IsSoftInputShown = !IsSoftInputShown;
    }
}

namespace Android
{
    /// <summary>Framework resource ids (android.R).</summary>
    public sealed class Resource
    {
        public sealed class Id
        {
            public const int Home = 16908332;
        }
    }
}
