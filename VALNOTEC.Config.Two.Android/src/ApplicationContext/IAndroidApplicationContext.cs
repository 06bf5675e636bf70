/*
 * Holds shared Android handles: the context, the main and current activities, and the vibrator.
 * Each one is a get-set property, so it can be replaced while the app runs.
 */
using VALNOTEC.Config.Two.Android.Views;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace VALNOTEC.Config.Two.Android.ApplicationContext
{
    public interface IAndroidApplicationContext
    {
        global::Android.Content.Context Context { get; set; }

        MainView MainActivity { get; set; }

        MvxAppCompatActivity CurrentActivity { get; set; }

        global::Android.OS.Vibrator Vibrator { get; set; }
    }
}
