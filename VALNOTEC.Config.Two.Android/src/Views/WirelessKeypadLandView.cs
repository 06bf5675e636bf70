/*
 * Shows the wireless keypad screen as a fragment in the main view model's content frame. The view
 * is built from WirelessKeypadLandPage, and a WirelessKeypadBaseView binds its general options
 * list.
 */
using MvvmCross.Platforms.Android.Presenters.Attributes;
using AndroidX.Fragment.App;
using Android.Views;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Android.Views
{
    //Не путать с WirelessKeypadBasePage и WirelessKeypadLandPage
    [MvxFragmentPresentation(
        typeof(MainViewModel),
        Resource.Id.content_frame,
        false,
        ViewModelType = typeof(WirelessKeypadViewModel))]
    public class WirelessKeypadLandView : BaseFragment
    {
        /// <summary>
        /// Created anew in each OnCreateView.
        /// </summary>
        private WirelessKeypadBaseView _wirelessKeypadBaseView;

        protected override int FragmentId => Resource.Layout.WirelessKeypadLandPage;

        /// <summary>
        /// This is null when ViewModel is not a WirelessKeypadViewModel, and InitGroups then fails.
        /// </summary>
        private WirelessKeypadViewModel _wirelessKeypadViewModel => ViewModel as WirelessKeypadViewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            _wirelessKeypadBaseView = new WirelessKeypadBaseView(_wirelessKeypadViewModel);


            // Only groups are bound here; unlike the input and output screens, no InitLocale call
            // is made.
            _wirelessKeypadBaseView.InitGroups(Activity, view);

            return view;
        }
    }
}
