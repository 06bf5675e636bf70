/*
 * Shows the wireless output screen with the landscape layout, as a fragment in the main view's
 * editLayout container. All caption and control setup is handed to a WirelessOutputBaseView built
 * from the view model, so this class supplies only the layout.
 */
using Android.OS;
using Android.Views;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.editLayout, ViewModelType = typeof(WirelessOutputViewModel))]
    public class WirelessOutputLandView : BaseFragment
    {
        private WirelessOutputBaseView _wirelessOutputBaseView;

        protected override int FragmentId
        {
            get
            {
                return Resource.Layout.fragment_wireless_output_land;
            }
        }

        private WirelessOutputViewModel _wirelessOutputViewModel
        {
            get
            {
                return ViewModel as WirelessOutputViewModel;
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View rootView = base.OnCreateView(inflater, container, savedInstanceState);

            // A new helper is created on each OnCreateView, so its captions and groups are applied
            // to the root view that was just created.
            _wirelessOutputBaseView = new WirelessOutputBaseView(_wirelessOutputViewModel);

            _wirelessOutputBaseView.InitLocale(rootView);
            _wirelessOutputBaseView.InitGroups(Activity, rootView);

            return rootView;
        }
    }
}
