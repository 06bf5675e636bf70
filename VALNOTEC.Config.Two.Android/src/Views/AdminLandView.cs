/*
 * Places the admin screen as a fragment in the main view's content frame and hands labels and
 * lists to an AdminBaseView built around the fragment's AdminViewModel.
 */
using Android.OS;
using Android.Views;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, ViewModelType = typeof(AdminViewModel))]
    public class AdminLandView : BaseFragment
    {
        AdminBaseView _adminBaseView;
        protected override int FragmentId => Resource.Layout.Admin;
        /// <summary>
        /// Null when the bound view model is not an AdminViewModel; the base view would then be
        /// built with null.
        /// </summary>
        private AdminViewModel _adminViewModel => ViewModel as AdminViewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var content = base.OnCreateView(inflater, container, savedInstanceState);

            // A new base view is created on each view creation; InitLocale runs before InitGroups
            // on the same content view.
            _adminBaseView = new AdminBaseView(_adminViewModel);

            _adminBaseView.InitLocale(content);

            _adminBaseView.InitGroups(this.Activity, content);
            return content;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Detaches the selecting button handlers; the base view is null if view
            // creation never ran.
            _adminBaseView?.OnDestroy();
        }
    }
}
