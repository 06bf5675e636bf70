/*
 * Shows the transmitter's SMS mode settings as a fragment in the main_frame container of
 * MainViewModel. It hands two view-model groups to Functions.InitGroup on the base fragment's
 * view, then sets up the advanced expander on that view.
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
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.main_frame)]
    public class SmsModeTransmitterView : BaseFragment<SmsModeTransmitterViewModel>
    {
        /// <summary>
        /// Layout the base fragment builds into the view used by InitGroups.
        /// </summary>
        protected override int FragmentId => Resource.Layout.fragment_sms_mode_transmitter;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = base.OnCreateView(inflater, container, savedInstanceState);

            InitGroups(view);

            // Set up after the groups, with the fragment's Context.
            AdvancedExpanderHelper.InitAdvancedExpander(Context, view);

            return view;
        }
        
        private void InitGroups(View view)
        {
            Functions.InitGroup(
                Activity,
                view,
                ViewModel.ServerGroup, Resource.Id.server_title);
            Functions.InitGroup(
                Activity,
                view,
                ViewModel.ConnectionGroup, Resource.Id.ConnectionGroup);
        }
    }
}
