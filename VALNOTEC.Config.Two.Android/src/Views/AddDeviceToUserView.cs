/*
 * An activity that lists devices to add to a user, using the same recycler view id as the
 * partition screen for its device list. It keeps no flag. AddCommand runs on every Home press and
 * on every OnStop, whether or not the activity is finishing. OnResume registers the activity as
 * current in the shared application context.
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
    [Activity(Label = "AddDeviceToUserView", Theme = "@style/Theme")]
    public class AddDeviceToUserView : MvxAppCompatActivity<AddDeviceToUserViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            Functions.SetTheme(this);

            try { base.OnCreate(bundle); }
            catch {}

            SetContentView(Resource.Layout.AddDeviceToUserDialog);

            InitGroups();

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.Title = ViewModel.Title;

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }

        private void InitGroups()
        {
            // The id is the one the partition screen uses, so the AddDeviceToUserDialog layout has
            // to contain a view with that id.
            Functions.InitGroup(this, ViewModel.DevicesListGroup, Resource.Id.addDeviceToPartitionRecyclerView);
        }

        protected override void OnResume()
        {
            base.OnResume();
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Home runs AddCommand and then falls through to the base handler; Finish is not
            // called here.
            if (item.ItemId == global::Android.Resource.Id.Home)
                ViewModel.AddCommand();

            return base.OnOptionsItemSelected(item);
        }

#pragma warning disable
        protected override void OnStop()
        {
            base.OnStop();

            // Runs on each stop, with no check of IsFinishing.
            ViewModel.AddCommand();
        }
    }
}
