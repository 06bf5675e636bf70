/*
 * Shows the wireless input screen as a fragment in the main view model's content frame. After
 * base.OnCreateView builds the view from WirelessInputLandPage, a WirelessInputBaseView sets the
 * empty partitions text and binds three option lists.
 */
using MvvmCross.Platforms.Android.Presenters.Attributes;
using AndroidX.Fragment.App;
using Android.Views;
using Android.OS;
using Android.Widget;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Android.Views
{
    //Не путать с WirelessInputBasePage и WirelessInputLandPage
    [MvxFragmentPresentation(
        typeof(MainViewModel),
        Resource.Id.content_frame,
        false,
        ViewModelType = typeof(WirelessInputViewModel))]
    public class WirelessInputLandView : BaseFragment
    {
        private WirelessInputBaseView _wirelessInputBaseView;

        protected override int FragmentId => Resource.Layout.WirelessInputLandPage;

        /// <summary>
        /// The cast uses as, so a different view model type gives null and the helper calls then
        /// fail.
        /// </summary>
        private WirelessInputViewModel _wirelessInputViewModel => ViewModel as WirelessInputViewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            _wirelessInputBaseView = new WirelessInputBaseView(_wirelessInputViewModel);

            // Both calls need the inflated view, so they come after base.OnCreateView.
            _wirelessInputBaseView.InitLocale(view);
            _wirelessInputBaseView.InitGroups(Activity, view);

            return view;
        }
    }
}
