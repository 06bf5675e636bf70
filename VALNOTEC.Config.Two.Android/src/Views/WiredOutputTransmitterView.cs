/*
 * Shows the options of one wired output of a transmitter, built like the wired input screen but
 * with four groups and an advanced expander. WiredOutputTransmitterBaseView passes
 * GeneralOptionsGroup, AdditionalActivationConditionsGroup, AdvancedSettingsGroup and
 * EventsControlGroup to Functions.InitGroup, and it sets the event control title. The landscape
 * fragment in right_content and the portrait activity both create this helper and call InitLocale,
 * then InitGroups. In both hosts the advanced expander is set up before the groups, unlike the
 * fragment screens in main_frame.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using AndroidX.AppCompat.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace VALNOTEC.Config.Two.Android.Views
{
    using MvvmCross.Navigation;
    using VALNOTEC.Config.Two.Android.Utils;

    public class WiredOutputTransmitterBaseView
    {
        private Core.ViewModels.WiredOutputTransmitterViewModel _wiredOutputViewModel;

        public WiredOutputTransmitterBaseView(Core.ViewModels.WiredOutputTransmitterViewModel wiredOutputViewModel)
        {
            _wiredOutputViewModel = wiredOutputViewModel;
        }

        public void InitGroups(Activity activity, View view)
        {

            Functions.InitGroup(
                activity,
                view,
                _wiredOutputViewModel.GeneralOptionsGroup, Resource.Id.GeneralOptionsGroup);
            Functions.InitGroup(
                activity,
                view,
                _wiredOutputViewModel.AdditionalActivationConditionsGroup, Resource.Id.AdditionalActivationConditionsGroup);
            Functions.InitGroup(
                activity,
                view,
                _wiredOutputViewModel.AdvancedSettingsGroup, Resource.Id.AdvancedSettingsGroup);
            Functions.InitGroup(
                activity,
                view,
                _wiredOutputViewModel.EventsControlGroup, Resource.Id.EventsControlGroup);
        }

        public void InitLocale(View view)
        {
            // The event control title is set from the shared resource strings, not from the
            // layout.
            view.FindViewById<global::Android.Widget.TextView>(Resource.Id.event_control_title).Text = Application.Core.Resources.Resource.EventControl;
        }
    }

    /// <summary>
    /// ViewModelType is given here because the fragment derives from the non-generic BaseFragment.
    /// </summary>
    [MvxFragmentPresentation(typeof(Core.ViewModels.MainViewModel), Resource.Id.right_content, ViewModelType = typeof(Core.ViewModels.WiredOutputTransmitterViewModel))]
    public class WiredOutputTransmitterLandView : BaseFragment
    {
        private WiredOutputTransmitterBaseView _wiredOutputBaseView;
        protected override int FragmentId => Resource.Layout.fragment_wired_output_transmitter;

        /// <summary>
        /// Cast with as, so it is null when ViewModel is of another type.
        /// </summary>
        private Core.ViewModels.WiredOutputTransmitterViewModel _wiredOutputViewModel => ViewModel as Core.ViewModels.WiredOutputTransmitterViewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            
            // The fragment passes its Context, while the activity passes BaseContext.
            AdvancedExpanderHelper.InitAdvancedExpander(Context, view);

            _wiredOutputBaseView = new WiredOutputTransmitterBaseView(_wiredOutputViewModel);
            
            _wiredOutputBaseView.InitLocale(view);
            _wiredOutputBaseView.InitGroups(Activity, view);

            return view;
        }
    }

    [MvxActivityPresentation]
    [Activity(Label = "WiredOutputTransmitterView", Theme = "@style/Theme")]
    public class WiredOutputTransmitterView : MvxAppCompatActivity<Core.ViewModels.WiredOutputTransmitterViewModel>
    {
        private WiredOutputTransmitterBaseView _wiredOutputBaseView;
        protected override void OnCreate(Bundle bundle)
        {
            // Same order as the wired input activity: theme first, then base.OnCreate, then the
            // layout.
            Functions.SetTheme(this);
            try
            {
                base.OnCreate(bundle);
            }
            catch
            {
                // ignored
            }
            SetContentView(Resource.Layout.fragment_wired_output_transmitter);
            
            // Outside portrait, the view model is closed through the navigation service and no
            // views are wired; the landscape fragment above is declared for this view model type
            // in right_content.
            if (!Functions.IsPortrait(Resources))
            {
                Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(ViewModel);
                return;
            }
            
            // Only the root RelativeLayout is wired here, while the toolbar is looked up from the
            // whole activity below.
            var rootView = FindViewById<global::Android.Widget.RelativeLayout>(Resource.Id.root);
            
            _wiredOutputBaseView = new WiredOutputTransmitterBaseView(ViewModel);
            // Set up with BaseContext and the root layout before the texts and groups, matching
            // the fragment's order.
            AdvancedExpanderHelper.InitAdvancedExpander(BaseContext, rootView);
            
            _wiredOutputBaseView.InitLocale(rootView);
            _wiredOutputBaseView.InitGroups(this, rootView);
            
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            // Title from the view model; Home becomes the up button handled in
            // OnOptionsItemSelected.
            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Set again on every resume, so the application context names this activity while it
            // is in front.
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                // Waits for CloseCommand to finish, then still falls through to the base handler,
                // whose result is returned.
                ViewModel.CloseCommand().Wait();
            }
            
            return base.OnOptionsItemSelected(item);
        }
    }
}
