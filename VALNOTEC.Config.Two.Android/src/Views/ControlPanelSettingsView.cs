/*
 * Fragment for the control panel settings screen, shown inside the main view's content frame.
 * After the base class returns the inflated view, seven view-model groups are each bound to their
 * own container in that view through Functions.InitGroup, and then the advanced expander is set up
 * on the same view.
 */
using Android.App;
using Android.OS;
using Android.Views;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, false)]
    public class ControlPanelSettingsView : BaseFragment<ControlPanelSettingsViewModel>
    {
        /// <summary>
        /// Layout id handed to BaseFragment; the container ids used in InitGroups are looked up in
        /// the view that the base OnCreateView returns.
        /// </summary>
        protected override int FragmentId => Resource.Layout.fragment_control_panel_settings;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);
            
            // The groups and the expander both work on the view from the base call, so they must
            // run after it and before the view is returned.
            InitGroups(view);
            AdvancedExpanderHelper.InitAdvancedExpander(Context, view);

            return view;
        }

        private void InitGroups(View view)
        {
            // Each call pairs one view-model group with the layout id of its container, and every
            // call here passes null as the last argument.
            Functions.InitGroup(Activity, view, ViewModel.AccessAndAuthorizationGroup, Resource.Id.activity_control_panel_access_and_authorization_group, null);
            Functions.InitGroup(Activity, view, ViewModel.LocksGroup, Resource.Id.activity_control_panel_locks_group, null);
            Functions.InitGroup(Activity, view, ViewModel.KeypadGroup, Resource.Id.activity_control_panel_keypad_group, null);
            Functions.InitGroup(Activity, view, ViewModel.LossOfWirelessDevicesGroup, Resource.Id.activity_control_panel_loss_of_wireless_devices_group, null);
            Functions.InitGroup(Activity, view, ViewModel.CommunicationStabilityGroup, Resource.Id.activity_control_panel_communication_stability_group, null);
            Functions.InitGroup(Activity, view, ViewModel.PhotoServerGroup, Resource.Id.activity_control_panel_photoserver_group, null);
            Functions.InitGroup(Activity, view, ViewModel.OutputChirpOptions, Resource.Id.activity_control_panel_output_chirp_group, null);
        }
    }
}
