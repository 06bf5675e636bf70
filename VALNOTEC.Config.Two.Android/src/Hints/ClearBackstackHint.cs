/*
 * MvvmCross presentation hint that carries an activity name, "MainView" by default. It passes no
 * bundle to the base hint.
 */
using MvvmCross.Base;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.ViewModels;

namespace VALNOTEC.Config.Two.Android.Hints
{
    public class ClearBackstackHint : MvxPresentationHint
    {
        public string ActivityName { get; set; }
        public ClearBackstackHint(string activityName = "MainView") : base((MvxBundle)null)
        {
            ActivityName = activityName;
        }
    }
}
