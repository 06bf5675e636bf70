/*
 * Shows the cellular network transmitter settings as a fragment inside the main_frame container of
 * MainViewModel. OnCreateView takes the view the base fragment builds for the layout in
 * FragmentId. It hands three groups of the view model to Functions.InitGroup on that view, then
 * sets up the advanced expander on the same view and returns it to Android.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Navigation;

namespace VALNOTEC.Config.Two.Android.Views
{
    /// <summary>
    /// MvvmCross places this fragment in the main_frame container of the MainViewModel screen.
    /// </summary>
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.main_frame)]
    public class CellularNetworkTransmitterView : BaseFragment<CellularNetworkTransmitterViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_cellular_transmitter;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);
            
            InitGroups(view);

            // Gets the fragment's Context rather than the Activity the groups receive, and works
            // on the same root view.
            AdvancedExpanderHelper.InitAdvancedExpander(Context, view);

            return view;
        }
        
        /// <summary>
        /// Each group is tied to the element with the id passed last.
        /// </summary>
        private void InitGroups(View view)
        {
            Functions.InitGroup(
                Activity,
                view,
                ViewModel.ServersGroup, Resource.Id.ServersGroup);
            Functions.InitGroup(
                Activity,
                view,
                ViewModel.ConnectionGroup, Resource.Id.ConnectionGroup);
            Functions.InitGroup(
                Activity,
                view,
                ViewModel.LinkControlGroup, Resource.Id.LinkControlGroup);
        }
    }
}
