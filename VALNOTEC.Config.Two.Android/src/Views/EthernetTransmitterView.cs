/*
 * Shows the Ethernet transmitter settings as a fragment in the main_frame container of
 * MainViewModel, following the same steps as the cellular screen. The base fragment supplies the
 * view for the layout in FragmentId, and four groups of the view model are handed to
 * Functions.InitGroup on that view. The advanced expander is set up last, on the same view that is
 * returned.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Application.Core.Resources;
using AndroidX.RecyclerView.Widget;
using CA.Ixmenix.Widget.Recyclerview.Decoration;
using VALNOTEC.Config.Two.Android.Adapters;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Decorators;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Navigation;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.main_frame)]
    public class EthernetTransmitterView : BaseFragment<EthernetTransmitterViewModel>
    {
        /// <summary>
        /// Layout the base fragment builds into the view that InitGroups and the expander both work
        /// on.
        /// </summary>
        protected override int FragmentId => Resource.Layout.fragment_ethernet_transmitter;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);

            InitGroups(view);
            // Uses the fragment's Context, while the groups above get the Activity.
            AdvancedExpanderHelper.InitAdvancedExpander(Context, view);

            return view;
        }
        
        /// <summary>
        /// Four groups, each tied to the view with the id passed last; ServersGroup and
        /// ConnectionGroup reuse the same ids as the cellular screen.
        /// </summary>
        private void InitGroups(View view)
        {
            Functions.InitGroup(
                Activity,
                view,
                ViewModel.NetworkParametersGroup, Resource.Id.NetworkParametersGroup);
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
                ViewModel.CommunicationStabilityGroup, Resource.Id.CommunicationStabilityGroup);
        }
    }
}
