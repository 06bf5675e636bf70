/*
 * Shows the wired input screen as a fragment in the main view model's content frame. The base
 * class builds the view from WiredInputLandPage, then a WiredInputBaseView sets the empty
 * partitions text and binds the three option lists.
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
    //Не путать с WiredInputBasePage и WiredInputLandPage
    [MvxFragmentPresentation(
        typeof(MainViewModel),
        Resource.Id.content_frame,
        false,
        ViewModelType = typeof(WiredInputViewModel))]
    public class WiredInputLandView : BaseFragment
    {
        private WiredInputBaseView _wiredInputBaseView;

        protected override int FragmentId => Resource.Layout.WiredInputLandPage;

        /// <summary>
        /// This is null if ViewModel is not a WiredInputViewModel, and both helper calls would then
        /// fail.
        /// </summary>
        private WiredInputViewModel _wiredInputViewModel => ViewModel as WiredInputViewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // Built anew on each OnCreateView, tied to the current view model.
            _wiredInputBaseView = new WiredInputBaseView(_wiredInputViewModel);

            _wiredInputBaseView.InitLocale(view);
            _wiredInputBaseView.InitGroups(Activity, view);

            return view;
        }
    }
}
