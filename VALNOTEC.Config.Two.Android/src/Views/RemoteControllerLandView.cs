/*
 * Hosts the remote controller screen as a fragment inside the main view model's content frame. The
 * base class builds the view from RemoteControllerLandPage, and a RemoteControllerBaseView then
 * fills its option lists.
 */
using MvvmCross.Platforms.Android.Presenters.Attributes;
using AndroidX.Fragment.App;
using Android.Views;
using Android.OS;
using Android.Runtime;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Android.Views
{
    /// <summary>
    /// Shown in content_frame of the activity for MainViewModel and not added to the back stack.
    /// </summary>
    [MvxFragmentPresentation(
        typeof(MainViewModel),
        Resource.Id.content_frame, 
        false,
        ViewModelType = typeof(RemoteControllerViewModel))]
    public class RemoteControllerLandView : BaseFragment
    {
        private RemoteControllerBaseView _remoteControllerBaseView;

        protected override int FragmentId => Resource.Layout.RemoteControllerLandPage;

        /// <summary>
        /// This is null when ViewModel has another type, and the helper then fails in InitGroups.
        /// </summary>
        private RemoteControllerViewModel _remoteControllerViewModel => ViewModel as RemoteControllerViewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // A new helper is built on every OnCreateView, so a recreated view is filled again.
            _remoteControllerBaseView = new RemoteControllerBaseView(_remoteControllerViewModel);

            _remoteControllerBaseView.InitGroups(Activity, view);

            return view;
        }
    }
}
