/*
 * Shows the SMS mode settings as a fragment in the main view model's content frame. The root view
 * from the base class gets the server and connection groups from the view model through
 * Functions.InitGroup, each paired with its container id, and then the advanced-section expander
 * is set up on it.
 */
using Android.OS;
using Android.Views;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame,popBackStackImmediateFlag: MvvmCross.Platforms.Android.Presenters.Attributes.MvxPopBackStack.Inclusive)]
    public class SmsModeView : BaseFragment<SmsModeViewModel>
    {
        /// <summary>
        /// Layout resource supplied to BaseFragment, holding both group containers.
        /// </summary>
        protected override int FragmentId => Resource.Layout.SmsModeView;
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var rootView = base.OnCreateView(inflater, container, savedInstanceState);
           
            InitGroups(rootView);
            AdvancedExpanderHelper.InitAdvancedExpander(this.Context, rootView);

            return rootView;
        }
        
        private void InitGroups(View view)
        {
            Functions.InitGroup(Activity, view, ViewModel.ServerGroup, Resource.Id.serverGroup);
            Functions.InitGroup(Activity, view, ViewModel.ConnectionGroup, Resource.Id.connectionGroup);
        }
    }
}
