/*
 * Shows the transmitter SMS monitoring screen as an MvvmCross fragment in MainViewModel's content
 * frame. After the base fragment creates the view, the security and events groups are bound to
 * their headers through Functions.InitGroup, and then two labels get resource texts.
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
    public class TransmitterSmsMonitoringView : BaseFragment<TransmitterSmsMonitoringViewModel>
    {
        protected override int FragmentId => Resource.Layout.TransmitterSmsMonitoringFragment;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            
            InitGroups(view);

            InitLocale(view);

            return view;
        }

        private void InitLocale(View view)
        {
            // The emptyList label shows the AddConnectionChannels prompt, and the connection
            // channels expander shows NoConnectionChannelsUsingSms.
            view.FindViewById<TextView>(Resource.Id.emptyList).Text = Application.Core.Resources.Resource.AddConnectionChannels;
            view.FindViewById<TextView>(Resource.Id.connectionChannelsHeaderExpanderText).Text = Application.Core.Resources.Resource.NoConnectionChannelsUsingSms;
        }

        private void InitGroups(View view)
        {
            // Each call binds one view model group to the header with the given id.
            Functions.InitGroup(Activity, view, ViewModel.SecurityGroup, Resource.Id.securityHeader);
            Functions.InitGroup(Activity, view, ViewModel.EventsGroup, Resource.Id.eventsHeader);
        }
    }
}
