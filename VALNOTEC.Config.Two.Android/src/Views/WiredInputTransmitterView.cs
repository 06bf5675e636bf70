/*
 * Shows the options of one wired input of a transmitter, with wiring shared by two hosts.
 * WiredInputTransmitterBaseView holds the view model and passes its GeneralOptionsGroup and
 * InterlockinGroup to Functions.InitGroup. WiredInputTransmitterLandView uses the helper inside
 * the right_content container of MainViewModel, while WiredInputTransmitterView is a full activity
 * with its own toolbar. The activity closes its view model at once when the screen is not in
 * portrait, and it registers itself as the current activity on each resume.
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

    public class WiredInputTransmitterBaseView
    {
        private readonly Core.ViewModels.WiredInputTransmitterViewModel _wiredInputViewModel;

        public WiredInputTransmitterBaseView(Core.ViewModels.WiredInputTransmitterViewModel wiredInputViewModel)
        {
            _wiredInputViewModel = wiredInputViewModel;
        }

        public void InitGroups(Activity activity, View view)
        {

            Functions.InitGroup(
                activity,
                view,
                _wiredInputViewModel.GeneralOptionsGroup, Resource.Id.GeneralOptionsGroup);
            Functions.InitGroup(
                activity,
                view,
                _wiredInputViewModel.InterlockinGroup, Resource.Id.InterlockinGroup);

        }

        /// <summary>
        /// Has no texts to set; both hosts still call it before InitGroups.
        /// </summary>
        public void InitLocale(View view)
        {
            
        }
    }

    [MvxFragmentPresentation(typeof(Core.ViewModels.MainViewModel), Resource.Id.right_content, ViewModelType = typeof(Core.ViewModels.WiredInputTransmitterViewModel))]
    public class WiredInputTransmitterLandView : BaseFragment
    {
        private WiredInputTransmitterBaseView _wiredInputBaseView;
        protected override int FragmentId => Resource.Layout.fragment_wired_input_transmitter;

        /// <summary>
        /// Cast with as, so it is null when ViewModel is of another type.
        /// </summary>
        private Core.ViewModels.WiredInputTransmitterViewModel _wiredInputViewModel => ViewModel as Core.ViewModels.WiredInputTransmitterViewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            _wiredInputBaseView = new WiredInputTransmitterBaseView(_wiredInputViewModel);
            
            _wiredInputBaseView.InitLocale(view);
            _wiredInputBaseView.InitGroups(Activity, view);

            return view;
        }
    }
    
    [MvxActivityPresentation]
    [Activity(Label = "WiredInputTransmitterView", Theme = "@style/Theme")]
    public class WiredInputTransmitterView : MvxAppCompatActivity<Core.ViewModels.WiredInputTransmitterViewModel>
    {
        private WiredInputTransmitterBaseView _wiredInputBaseView;
        protected override void OnCreate(Bundle bundle)
        {
            // Runs before base.OnCreate and SetContentView, so whatever it applies to the activity
            // is in place before the layout is inflated.
            Functions.SetTheme(this);
            try
            {
                base.OnCreate(bundle);
            }
            catch
            {
            }
            // Same layout the landscape fragment uses.
            SetContentView(Resource.Layout.fragment_wired_input_transmitter);

            // Outside portrait, the activity asks the navigation service to close its view model
            // and wires nothing more; WiredInputTransmitterLandView is declared for the same view
            // model type in right_content.
            if (!Functions.IsPortrait(Resources))
            {
                Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(ViewModel);
                return;
            }
            
            // Only the root RelativeLayout is handed to the helper, unlike the fragment, which
            // passes its whole view.
            var rootView = FindViewById<global::Android.Widget.RelativeLayout>(Resource.Id.root);
            
            _wiredInputBaseView = new WiredInputTransmitterBaseView(ViewModel);
            
            _wiredInputBaseView.InitLocale(rootView);
            _wiredInputBaseView.InitGroups(this, rootView);
            
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            // The toolbar title comes from the view model, and Home is shown as an up button that
            // OnOptionsItemSelected handles.
            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Set again on every resume, so the shared application context names this activity
            // once it is back in front.
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                // The close task is waited for before the base handler runs, and the base result
                // is returned for every item, Home included.
                ViewModel.CloseCommand().Wait();
            }
            
            return base.OnOptionsItemSelected(item);
        }
    }
}
