/*
 * Returns the app to the main activity when MvvmCross is given a ClearBackstackHint. It builds an
 * intent from the stored application context and activity type, starts that activity and always
 * reports the hint as handled.
 */
using System;
using Android.Content;
using MvvmCross.Droid.Support.V7.AppCompat;
using System.Threading.Tasks;

namespace VALNOTEC.Config.Two.Android.Hints
{
    public class BackStackHintHandler
    {
        private readonly Context _applicationcontext;
        private readonly Type _mainActivityType;
        public BackStackHintHandler(Context applicationcontext, Type mainActivityType)
        {
            _applicationcontext = applicationcontext;
            _mainActivityType = mainActivityType;
        }

        public Task<bool> HandleClearBackstackHint(ClearBackstackHint clearBackstackHint)
        {
            var intent = new Intent(_applicationcontext, _mainActivityType);
            // ClearTop removes the activities above an existing main activity, and SingleTop
            // reuses that instance. NewTask is required because the intent is started from a
            // non-activity context.
            intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop | ActivityFlags.NewTask);
            _applicationcontext.StartActivity(intent);
            return Task.FromResult(true);
        }
    }

}
