/*
 * Shows a door or window sensor's detail screen, both as a portrait activity and as a fragment
 * over the same layout. Each builds a SmartDeviceDoorWindowBaseView on the door/window view model
 * and calls InitLocale, then InitGroups, on its view. In landscape the activity closes its view
 * model and returns before any wiring. The fragment class is presented in MainViewModel's
 * nav_host_fragment and runs the same helper on its own inflated view. The activity also adds a
 * toolbar with the view model's title and a remove menu item that calls the view model.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Converters;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Application.Core.MvvmApp.Models.ListModels;
using VALNOTEC.Config.Two.Android.Decorators;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "SmartDeviceDoorWindowView", Theme = "@style/Theme")]
    public class SmartDeviceDoorWindowView : MvxAppCompatActivity<SmartDeviceDoorWindowViewModel>
    {
        private SmartDeviceDoorWindowBaseView _smartDeviceDoorWindowBaseView;

        protected override void OnCreate(Bundle bundle)
        {
            Functions.SetTheme(this);

            try
            {
                base.OnCreate(bundle);
            }
            catch { }

            SetContentView(Resource.Layout.smart_device_door_window_view);

            // Landscape closes the view model and returns at once, leaving the helper field null.
            if (!Functions.IsPortrait(Resources))
            {
                var navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
                navigationService.Close(base.ViewModel);
                return;
            }

            var smartDeviceView = FindViewById<RelativeLayout>(Resource.Id.content_frame);

            // Labels first, then groups, both on the content frame. FindViewById there searches
            // only that frame and its descendants.
            _smartDeviceDoorWindowBaseView = new SmartDeviceDoorWindowBaseView(base.ViewModel);
            _smartDeviceDoorWindowBaseView.InitLocale(smartDeviceView);
            _smartDeviceDoorWindowBaseView.InitGroups(this, smartDeviceView);

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.Title = base.ViewModel.Title;

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }

        protected override void OnResume()
        {
            base.OnResume();

            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Home waits synchronously on the close command and then, like every item, falls
            // through to the base handler. Remove calls the view model without closing the screen.
            if (item.ItemId == global::Android.Resource.Id.Home){
                base.ViewModel.CloseCommand().Wait();
            }

            if (item.ItemId == Resource.Id.action_remove)
            {
                ViewModel.Remove();
            }

            return base.OnOptionsItemSelected(item);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.smart_device_menu, menu);

            // The menu is inflated first so InitMenu and FindItem see its items. action_remove
            // must exist in smart_device_menu, or FindItem returns null.
            Functions.InitMenu(Resources, Theme, menu, PackageName);
            menu.FindItem(Resource.Id.action_remove).SetTitle(global::Application.Core.Resources.Resource.Remove);

            return base.OnCreateOptionsMenu(menu);
        }
    }

    /// <summary>
    /// Presented inside MainViewModel's nav_host_fragment for a SmartDeviceDoorWindowViewModel.
    /// Unlike the activity, it has no toolbar or menu handling.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.nav_host_fragment, ViewModelType = typeof(SmartDeviceDoorWindowViewModel))]
    public class SmartDeviceDoorWindowLandView : BaseFragment
    {
        protected override int FragmentId => Resource.Layout.smart_device_door_window_view;

        SmartDeviceDoorWindowBaseView _smartDeviceDoorWindowBaseView;

        /// <summary>
        /// Null when the fragment's view model is not a SmartDeviceDoorWindowViewModel.
        /// </summary>
        private SmartDeviceDoorWindowViewModel _smartDeviceDoorWindowViewModel => ViewModel as SmartDeviceDoorWindowViewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            _smartDeviceDoorWindowBaseView = new SmartDeviceDoorWindowBaseView(_smartDeviceDoorWindowViewModel);
            _smartDeviceDoorWindowBaseView.InitLocale(view);
            _smartDeviceDoorWindowBaseView.InitGroups(Activity, view);
            return view;
        }
    }
}
