/*
 * Shows the cellular network settings screen as a fragment inside the main view model's content
 * frame. After the base class produces the root view, the servers, connection and link control
 * groups from the view model are each handed to Functions.InitGroup with the layout id of their
 * container, and the advanced-section expander is then set up on the same root.
 */
using Android.OS;
using Android.Views;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, popBackStackImmediateFlag: MvvmCross.Platforms.Android.Presenters.Attributes.MvxPopBackStack.Inclusive)]
    public class CellularNetworkView : BaseFragment<CellularNetworkViewModel>
    {
        /// <summary>
        /// Layout resource supplied to BaseFragment; each group id passed to InitGroup below is
        /// expected in it.
        /// </summary>
        protected override int FragmentId => Resource.Layout.CellularNetworkView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var rootView = base.OnCreateView(inflater, container, savedInstanceState);
            
            InitGroups(rootView);
            AdvancedExpanderHelper.InitAdvancedExpander(this.Context, rootView);
            
            return rootView;
        }
        
        private void InitGroups(View view)
        {
            Functions.InitGroup(Activity, view, ViewModel.ServersGroup, Resource.Id.serversGroup);
            Functions.InitGroup(Activity, view, ViewModel.ConnectionGroup, Resource.Id.connectionGroup);
            Functions.InitGroup(Activity, view, ViewModel.LinkControlGroup, Resource.Id.linkControlGroup);
        }
    }
}
