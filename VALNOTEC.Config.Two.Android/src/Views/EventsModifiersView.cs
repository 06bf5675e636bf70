/*
 * Shows the event modifier settings as a fragment in the main view model's content frame. The root
 * view from the base class is passed to InitGroups, which gives the send-with-all-tests,
 * send-with-events and contact id groups to Functions.InitGroup along with their container ids; no
 * advanced expander is set up on this screen.
 */
using Android.OS;
using Android.Views;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame,popBackStackImmediateFlag: MvvmCross.Platforms.Android.Presenters.Attributes.MvxPopBackStack.Inclusive)]
    public class EventsModifiersView : BaseFragment<EventsModifiersViewModel>
    {
        /// <summary>
        /// Layout resource supplied to BaseFragment, holding the three group containers.
        /// </summary>
        protected override int FragmentId => Resource.Layout.EventsModifiersView;
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var rootView = base.OnCreateView(inflater, container, savedInstanceState);
           
            InitGroups(rootView);

            return rootView;
        }

        private void InitGroups(View view)
        {
            Functions.InitGroup(Activity, view, ViewModel.SendWithAllTestsGroup, Resource.Id.sendWithAllTestsGroup);
            Functions.InitGroup(Activity, view, ViewModel.SendWithEventsGroup, Resource.Id.sendWithEventsGroup);
            Functions.InitGroup(Activity, view, ViewModel.ContactIdGroup, Resource.Id.contactIdGroup);
        }
    }
}
