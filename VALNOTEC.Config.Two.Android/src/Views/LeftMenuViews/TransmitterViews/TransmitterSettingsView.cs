/*
 * Shows the transmitter settings screen in the main view model's content frame. OnCreateView takes
 * the view from the base fragment and passes the access and authorization, locks and communication
 * stability groups from the view model to Functions.InitGroup with their header ids. It then sets
 * up the advanced expander on the same view before returning it.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Binding.BindingContext;

namespace VALNOTEC.Config.Two.Android.Views.LeftMenuViews.TransmitterViews
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame)]
    public class TransmitterSettingsView : BaseFragment<TransmitterSettingsViewModel>
    {
        protected override int FragmentId => Resource.Layout.TransmitterSettingsView;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            this.InitGroups(view);
            AdvancedExpanderHelper.InitAdvancedExpander(this.Context, view);
            return view;
        }

        private void InitGroups(View view)
        {
            // Each call pairs one view model group with the header container id it belongs to, so
            // a group and its id must be changed together.
            Functions.InitGroup(this.Activity, view, this.ViewModel.AccessAndAuthorizationGroup, Resource.Id.cl_transmitterSettings_AAA_header);
            Functions.InitGroup(this.Activity, view, this.ViewModel.LocksGroup, Resource.Id.cl_transmitterSettings_Locks_header);
            Functions.InitGroup(this.Activity, view, this.ViewModel.CommunicationStabilityGroup, Resource.Id.cl_transmitterSettings_communication_header);
        }
    }
}
