/*
 * Holds Android objects shared across the app: the application context, the main view, the
 * activity currently shown and the vibrator. All four are settable properties, so other code must
 * assign them before they are read.
 */
using Android.Content;
using Android.OS;
using VALNOTEC.Config.Two.Android.Views;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace VALNOTEC.Config.Two.Android.ApplicationContext
{
    public class AndroidApplicationContext : IAndroidApplicationContext
    {
        #region Properties

        public Context Context { get; set; }
        public MainView MainActivity { get; set; }
        public MvxAppCompatActivity CurrentActivity { get; set; }
        public Vibrator Vibrator { get; set; }

        #endregion
    }
}
