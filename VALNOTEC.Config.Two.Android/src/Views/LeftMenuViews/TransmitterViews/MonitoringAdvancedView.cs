/*
 * Shows the monitoring and advanced settings screen inside the main view model's content frame.
 * When the view is created, the base fragment supplies it, the view model's events group is passed
 * to Functions.InitGroup with its header id, and two labels receive localized text before the view
 * is returned.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using Application.Core.Resources;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using Strings = Application.Core.Resources.Resource;

namespace VALNOTEC.Config.Two.Android.Views.LeftMenuViews.TransmitterViews
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame)]
    public class MonitoringAdvancedView : BaseFragment<MonitoringAdvancedViewModel>
    {
        protected override int FragmentId => Resource.Layout.MonitoringAdvancedView;
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            this.InitGroups(view);
            this.InitLocale(view);
            return view;
        }

        private void InitLocale(View view)
        {
            // The two connection-channel labels get fixed localized strings rather than bindings.
            // They are set once, so they follow the resource culture in effect when the view is
            // created.
            view.FindViewById<TextView>(Resource.Id.tv_summaryTransmitter_addConnectionChannels).Text = Strings.AddConnectionChannels;
            view.FindViewById<TextView>(Resource.Id.tv_summaryTransmitter_NoConnectionChannel).Text = Strings.NoConnectionChannel;
        }

        private void InitGroups(View view)
        {
            Functions.InitGroup(this.Activity, view, this.ViewModel.EventsGroup, Resource.Id.cl_transmittersSettings_MonitoringAndAdvanced_Events_header);
        }
    }
}
