/*
 * Shows the smart tag pastille screen as a fragment in the main view model's content frame. After
 * the base class builds the view from SmartTagPastilleLandPage, a SmartTagPastilleBaseView fills
 * its general options list.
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
    //Не путать с SmartTagPastilleBasePage и SmartTagPastilleLandPage
    [MvxFragmentPresentation(
        typeof(MainViewModel),
        Resource.Id.content_frame,
        false,
        ViewModelType = typeof(SmartTagPastilleViewModel)
    )]
    public class SmartTagPastilleLandView : BaseFragment
    {
        /// <summary>
        /// Recreated on each OnCreateView and holds the helper for the current view only.
        /// </summary>
        private SmartTagPastilleBaseView _smartTagPastilleBaseView;

        protected override int FragmentId => Resource.Layout.SmartTagPastilleLandPage;

        /// <summary>
        /// The cast uses as, so a view model of another type yields null and the later InitGroups
        /// call fails.
        /// </summary>
        private SmartTagPastilleViewModel _smartTagPastilleViewModel => ViewModel as SmartTagPastilleViewModel;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            _smartTagPastilleBaseView = new SmartTagPastilleBaseView(_smartTagPastilleViewModel);

            // Runs after base.OnCreateView so that the list id it searches for already exists in
            // the returned view.
            _smartTagPastilleBaseView.InitGroups(Activity, view);

            return view;
        }
    }
}
