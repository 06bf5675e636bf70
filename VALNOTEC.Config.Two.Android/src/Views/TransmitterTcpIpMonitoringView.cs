/*
 * Shows the transmitter TCP/IP monitoring screen. The base fragment creates the view, the security
 * and events groups are bound to their headers through Functions.InitGroup, and the emptyList
 * label gets its resource text. It matches the SMS monitoring screen except that no expander text
 * is set.
 */
using Application.Core.Resources;
using Android.OS;
using Android.Views;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.Widget;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, false, MvxPopBackStack.Inclusive)]
    public class TransmitterTcpIpMonitoringView : BaseFragment<TransmitterTcpIpMonitoringViewModel>
    {
        protected override int FragmentId => Resource.Layout.TransmitterTcpIpMonitoringFragment;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            
            InitGroups(view);

            InitLocale(view);

            return view;
        }

        private void InitLocale(View view)
        {
            // Only the empty-list prompt is set here, using the AddConnectionChannels string.
            view.FindViewById<TextView>(Resource.Id.emptyList).Text = Application.Core.Resources.Resource.AddConnectionChannels;
        }

        private void InitGroups(View view)
        {
            Functions.InitGroup(Activity, view, ViewModel.SecurityGroup, Resource.Id.securityHeader);
            Functions.InitGroup(Activity, view, ViewModel.EventsGroup, Resource.Id.eventsHeader);
        }
    }
}
