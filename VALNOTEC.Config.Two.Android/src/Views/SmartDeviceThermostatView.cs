/*
 * Shows a thermostat's detail screen, both as a portrait activity and as a fragment over the same
 * layout. SmartDeviceThermostatBaseView wraps a SmartDeviceBaseView built on the same view model.
 * Labels come wholly from the wrapped helper. Groups are first built by that helper, and then the
 * thermostat status and parameter groups are added. Both the activity and the fragment create the
 * wrapper and call InitLocale before InitGroups on their view. The activity closes its view model
 * in landscape; in portrait it adds a titled toolbar and a remove menu item.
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
using VALNOTEC.Config.Two.Android.Converters;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace VALNOTEC.Config.Two.Android.Views
{
    /// <summary>
    /// Populate device thermostat options view on top of SmartDeviceBaseView
    /// </summary>
    public class SmartDeviceThermostatBaseView
    {
        private readonly SmartDeviceBaseView _smartDeviceBaseView;
        private readonly SmartDeviceThermostatViewModel _smartDeviceThermostatViewModel; // reference to ViewModel

        public SmartDeviceThermostatBaseView(SmartDeviceThermostatViewModel smartDeviceThermostatViewModel)
        {
            _smartDeviceThermostatViewModel = smartDeviceThermostatViewModel;
            // The thermostat view model is passed on as a SmartDeviceViewModel, so the wrapped
            // helper fills the common labels and groups from it.
            _smartDeviceBaseView = new SmartDeviceBaseView(smartDeviceThermostatViewModel);
        }

        public void InitLocale(View view)
        {
            _smartDeviceBaseView.InitLocale(view);
        }

        public void InitGroups(Activity activity, View view)
        {
            // Base groups come first, including the advanced section and its expander, then the
            // thermostat additions. The parameters_group container is handed to InitGroup a second
            // time below, here through the thermostat-typed ParametersGroup.
            _smartDeviceBaseView.InitGroups(activity, view);

            // Status options also go to a separate thermostat_status_options_group container,
            // besides the status_options_group filled by the base helper.
            Functions.InitGroup(activity, view, _smartDeviceThermostatViewModel.StatusOptionsGroup, Resource.Id.thermostat_status_options_group);
            Functions.InitGroup(activity, view, _smartDeviceThermostatViewModel.ParametersGroup, Resource.Id.parameters_group);
        }
    }

    [MvxActivityPresentation]
    [Activity(Label = "SmartDeviceThermostatView", Theme = "@style/Theme")]
    public class SmartDeviceThermostatView : MvxAppCompatActivity<SmartDeviceThermostatViewModel>
    {
        private SmartDeviceThermostatBaseView _smartDeviceThermostatBaseView;

        protected override void OnCreate(Bundle bundle)
        {
            Functions.SetTheme(this);

            try
            {
                base.OnCreate(bundle);
            }
            catch { }

            SetContentView(Resource.Layout.smart_device_thermostat_view);

            // In landscape the view model is closed, and the method returns before the wrapper,
            // toolbar or action bar are set up.
            if (!Functions.IsPortrait(Resources))
            {
                var navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
                navigationService.Close(base.ViewModel);
                return;
            }

            var smartDeviceView = FindViewById<RelativeLayout>(Resource.Id.content_frame);

            _smartDeviceThermostatBaseView = new SmartDeviceThermostatBaseView(base.ViewModel);
            _smartDeviceThermostatBaseView.InitLocale(smartDeviceView);
            _smartDeviceThermostatBaseView.InitGroups(this, smartDeviceView);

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
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                // Blocks until the close command completes; the item then still goes to the base
                // handler.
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

            Functions.InitMenu(Resources, Theme, menu, PackageName);
            menu.FindItem(Resource.Id.action_remove).SetTitle(global::Application.Core.Resources.Resource.Remove);

            return base.OnCreateOptionsMenu(menu);
        }
    }

    /// <summary>
    /// Uses the same layout as the activity and is presented inside MainViewModel's
    /// nav_host_fragment for a SmartDeviceThermostatViewModel.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.nav_host_fragment, ViewModelType = typeof(SmartDeviceThermostatViewModel))]
    public class SmartDeviceThermostatLandView : BaseFragment
    {
        protected override int FragmentId => Resource.Layout.smart_device_thermostat_view;

        SmartDeviceThermostatBaseView _smartDeviceThermostatBaseView;

        /// <summary>
        /// Null when the bound view model is of another type.
        /// </summary>
        private SmartDeviceThermostatViewModel _smartDeviceThermostatViewModel => ViewModel as SmartDeviceThermostatViewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            _smartDeviceThermostatBaseView = new SmartDeviceThermostatBaseView(_smartDeviceThermostatViewModel);
            _smartDeviceThermostatBaseView.InitLocale(view);
            _smartDeviceThermostatBaseView.InitGroups(Activity, view);
            return view;
        }
    }
}
