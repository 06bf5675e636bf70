/*
 * Shows TCP/IP monitoring settings as a fragment in the main view model's content frame.
 * OnCreateView gives the security and events groups to Functions.InitGroup with their container
 * ids, then sets the empty-channels subtitle to the localised prompt for adding connection
 * channels.
 */
using Android.OS;
using Android.Views;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using Android.Widget;
using Application.Core.Resources;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, popBackStackImmediateFlag: MvvmCross.Platforms.Android.Presenters.Attributes.MvxPopBackStack.Inclusive)]
    public class TcpIpMonitoringView : BaseFragment<TcpIpMonitoringViewModel>
    {
        /// <summary>
        /// Layout resource supplied to BaseFragment; it holds both group containers and the
        /// empty-channels subtitle.
        /// </summary>
        protected override int FragmentId => Resource.Layout.TcpIpMonitoringView;
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var rootView = base.OnCreateView(inflater, container, savedInstanceState);
           
            InitGroups(rootView);
            InitLocale(rootView);


            return rootView;
        }

        private void InitLocale(View view)
        {
            // The lookup result is used directly, so the layout must contain this id.
            view.FindViewById<TextView>(Resource.Id.emptyConnectionsChannelsSubtitle).Text = Application.Core.Resources.Resource.AddConnectionChannels;
        }

        private void InitGroups(View view)
        {
            Functions.InitGroup(Activity, view, ViewModel.SecurityGroup, Resource.Id.namesSecurityGroup);
            Functions.InitGroup(Activity, view, ViewModel.EventsGroup, Resource.Id.eventsGroup);
        }
    }
}
