/*
 * Shows the user screen as a fragment in the main view model's content frame. The view is built
 * from UserLandPage, and a UserBaseView sets its texts and binds its groups.
 */
using MvvmCross.Platforms.Android.Presenters.Attributes;
using AndroidX.Fragment.App;
using Android.Views;
using Android.OS;
using Android.Widget;
using VALNOTEC.Config.Two.Core.ViewModels;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxFragmentPresentation(
        typeof(MainViewModel),
        Resource.Id.content_frame, 
        false,
        ViewModelType = typeof(UserViewModel)
    )]
    public class UserLandView : BaseFragment
    {
        private UserBaseView _userBaseView;

        protected override int FragmentId => Resource.Layout.UserLandPage;

        private UserViewModel _userViewModel => ViewModel as UserViewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            _userBaseView = new UserBaseView(_userViewModel);

            // Texts are set before the groups are bound, and both calls need the view returned by
            // base.OnCreateView.
            _userBaseView.InitLocale(view);
            _userBaseView.InitGroups(Activity, view);

            return view;
        }
    }
}
