/*
 * Shows the smart-home section as a fragment holding a tab layout. On each start, when at most one
 * tab exists, it asks the view model to show its initial child view models. It then labels the
 * first tab with the devices view model's title.
 */
using Android.OS;
using Google.Android.Material.AppBar;
using Google.Android.Material.Tabs;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using VALNOTEC.Config.Two.Android.Utils;
using Android.Views;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame)]
    public class SmartHomeView : BaseFragment<SmartHomeViewModel>
    {
        protected override int FragmentId => Resource.Layout.fragment_smart_home;

        private static readonly int DevicesPageIndex = 0;
        private static readonly int ScenesPageIndex = 1;
        private static readonly int RulesPageIndex = 2;
        
        private TabLayout _tabLayout;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            _tabLayout = view.FindViewById<TabLayout>(Resource.Id.tab_layout);

            return view;
        }

        public override void OnStart()
        {
            base.OnStart();

            // Runs when TabCount is 0 or 1. With 0 tabs the command gets true, with 1 tab it gets
            // false, and with two or more tabs nothing happens.
            if (_tabLayout.TabCount <= DevicesPageIndex+1)
            {
                ViewModel.ShowInitialViewModelsCommand.Execute(_tabLayout.TabCount == 0);

                // Tab 0 is the devices page and takes its label from SmartHomeDevicesViewModel.
                _tabLayout.GetTabAt(DevicesPageIndex).SetText(ViewModel.SmartHomeDevicesViewModel.Title);
            }
        }
    }
}
