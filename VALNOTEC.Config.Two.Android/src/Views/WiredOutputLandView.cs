/*
 * Shows the wired output screen as a fragment in the main view model's content frame. The view is
 * built from WiredOutputLandPage, and a WiredOutputBaseView fills its texts and its two option
 * lists.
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
    /// <summary>
    /// Placed in content_frame of MainViewModel's activity and not added to the back stack.
    /// </summary>
    [MvxFragmentPresentation(
        typeof(MainViewModel),
        Resource.Id.content_frame,
        false,
        ViewModelType = typeof(WiredOutputViewModel))]
    public class WiredOutputLandView : BaseFragment
    {
        private WiredOutputBaseView _wiredOutputBaseView;

        protected override int FragmentId => Resource.Layout.WiredOutputLandPage;

        /// <summary>
        /// This is null for a view model of another type, and the helper calls would then fail.
        /// </summary>
        private WiredOutputViewModel _wiredOutputViewModel => ViewModel as WiredOutputViewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            _wiredOutputBaseView = new WiredOutputBaseView(_wiredOutputViewModel);

            _wiredOutputBaseView.InitLocale(view);
            _wiredOutputBaseView.InitGroups(Activity, view);

            return view;
        }
    }
}
