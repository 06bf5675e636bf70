/*
 * An activity that lists devices to add to a partition and applies the selection at most once when
 * the screen is left. The device list group is bound to its recycler view before the toolbar is
 * set up. OnResume records the activity in the shared application context. The _selectionApplied
 * flag guards AddCommand, so the Home button and a finishing OnStop never both apply it.
 */
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "AddDeviceToPartitionView", Theme = "@style/Theme")]
    public class AddDeviceToPartitionView : MvxAppCompatActivity<AddDeviceToPartitionViewModel>
    {
        /// <summary>
        /// Set to true the first time AddCommand runs from either path and never reset, so a later
        /// Home press or stop does nothing more.
        /// </summary>
        private bool _selectionApplied;

        protected override void OnCreate(Bundle bundle)
        {
            Functions.SetTheme(this);

            try { base.OnCreate(bundle); }
            catch {}

            SetContentView(Resource.Layout.AddDeviceToPartitionDialog);

            InitGroups();

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.Title = ViewModel.Title;

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }

        private void InitGroups()
        {
            Functions.InitGroup(this, ViewModel.DevicesListGroup, Resource.Id.addDeviceToPartitionRecyclerView);
        }

        protected override void OnResume()
        {
            base.OnResume();
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The selection is applied only if it has not been yet; the menu item still goes on to
            // the base implementation afterwards.
            if (item.ItemId == global::Android.Resource.Id.Home && !_selectionApplied)
            {
                _selectionApplied = true;
                ViewModel.AddCommand();
            }

            return base.OnOptionsItemSelected(item);
        }

#pragma warning disable
        protected override void OnStop()
        {
            base.OnStop();

            // Runs only when the screen is being left and the selection was not yet applied.
            if (IsFinishing && !_selectionApplied)
            {
                // A stop with IsFinishing false, such as the app moving to the background, leaves
                // the flag unset so the selection can still be applied later.
                _selectionApplied = true;
                ViewModel.AddCommand();
            }
        }
    }
}
