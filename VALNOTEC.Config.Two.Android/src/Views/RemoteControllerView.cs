/*
 * Hosts the remote-controller screen as a portrait-only activity bound to
 * RemoteControllerViewModel. OnCreate applies the theme and inflates the layout. When the device
 * is not in portrait it closes the view model; otherwise it hands the container to a
 * RemoteControllerBaseView and sets up the toolbar. OnResume records the activity in the
 * application context, and the toolbar menu sends Home to the view model's close command and the
 * remove item to its Remove method.
 */
using System.Threading;
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using AppResource = Application.Core.Resources.Resource;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "PartitionView", Theme = "@style/Theme")]
    public class RemoteControllerView : MvxAppCompatActivity<RemoteControllerViewModel>
    {
        /// <summary>
        /// Built in OnCreate from the view model and held in a field so it stays referenced for as
        /// long as the activity.
        /// </summary>
        private RemoteControllerBaseView _remoteControllerBaseView;

        protected override void OnCreate(Bundle bundle)
        {
            // Runs before base.OnCreate so any theme it applies is in effect before the layout is
            // inflated.
            Functions.SetTheme(this);
            try
            {
                base.OnCreate(bundle);
            }
            catch (System.Exception)
            {
            }

            SetContentView(Resource.Layout.remote_controller_view);
            if (!Functions.IsPortrait(Resources))
            {
                // Outside portrait the screen is closed through the navigation service and setup
                // stops here, so the container, helper and toolbar are never initialised.
                Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(ViewModel, CancellationToken.None);
                return;
            }

            var container = FindViewById<global::Android.Widget.RelativeLayout>(Resource.Id.partition_container);
            _remoteControllerBaseView = new RemoteControllerBaseView(ViewModel);
            _remoteControllerBaseView.InitGroups(this, container);

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Each resume overwrites the shared current activity, so it always points at whichever
            // activity resumed last.
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                // Blocks until the close command's task completes. The remove check below still
                // runs, and the base result is returned either way.
                ViewModel.CloseCommand().Wait();
            }
            if (item.ItemId == Resource.Id.remove_partition_menu_item)
            {
                ViewModel.Remove();
            }
            return base.OnOptionsItemSelected(item);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.toolbar_radio_group_menu, menu);
            Functions.InitMenu(Resources, Theme, menu, PackageName);
            menu.FindItem(Resource.Id.remove_partition_menu_item).SetTitle(AppResource.Remove);
            return base.OnCreateOptionsMenu(menu);
        }
    }
}
