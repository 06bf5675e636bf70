/*
 * Shows the Ethernet settings screen as a fragment in the main view model's content frame.
 * OnCreateView takes the root view from the base class, gives the network parameters, servers,
 * connection and communication stability groups to Functions.InitGroup with the id of their
 * container in the layout, then sets up the advanced-section expander on that root.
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
    public class EthernetView : BaseFragment<EthernetViewModel>
    {
        /// <summary>
        /// Layout resource supplied to BaseFragment; each id passed to InitGroup is looked up in
        /// it.
        /// </summary>
        protected override int FragmentId => Resource.Layout.EthernetView;
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var rootView = base.OnCreateView(inflater, container, savedInstanceState);
            
            InitGroups(rootView);
            AdvancedExpanderHelper.InitAdvancedExpander(this.Context, rootView);

            return rootView;
        }

        private void InitGroups(View view)
        {
            Functions.InitGroup(Activity, view, ViewModel.NetworkParametersGroup, Resource.Id.networkParametersGroup);
            Functions.InitGroup(Activity, view, ViewModel.ServersGroup, Resource.Id.serversGroup);
            Functions.InitGroup(Activity, view, ViewModel.ConnectionGroup, Resource.Id.connectionGroup);
            Functions.InitGroup(Activity, view, ViewModel.CommunicationStabilityGroup, Resource.Id.communicationStabilityGroup);
        }
    }
}
