/*
 * Lists smart devices in a tab of SmartHomeView and lets the user select several for removal.
 * InitGroups feeds a RecyclerView adapter with each device view model's SmartDevice, routes taps
 * to the view model and wires the group-selection buttons. A PropertyChanged handler reloads the
 * adapter when the view model raises a change for its device list. The handler and the button
 * event pairs are kept in fields so OnDestroy can detach exactly what was attached.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;
using System.ComponentModel;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxTabLayoutPresentation(TabLayoutResourceId = Resource.Id.tab_layout, ViewPagerResourceId = Resource.Id.viewPager, FragmentHostViewType = typeof(SmartHomeView))]
    public class SmartHomeDevicesView : BaseFragment<SmartHomeDevicesViewModel>
    {
        protected override int FragmentId => Resource.Layout.smart_home_devices_view;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = base.OnCreateView(inflater, container, savedInstanceState);

            // Both button bars are looked up before InitGroups because the adapter's
            // onNothingSelect callback reads these fields.
            _selectingButtonsLayout = view.FindViewById(Resource.Id.additional_buttons);
            _standardButtons = view.FindViewById(Resource.Id.standard_buttons);

            InitLocale(view);
            InitGroups(view);

            return view;
        }

        private ICollection<(View, System.EventHandler)> _smartDevicesGroupEvents;

        private View _selectingButtonsLayout;
        private View _standardButtons;

        private PropertyChangedEventHandler _viewModelChangedEventHandler;

        private void InitGroups(View view)
        {
            var dividerItemDecoration = new Decorators.DividerItemDecoration(Activity);

            var recyclerView = view.FindViewById<RecyclerView>(Resource.Id.smart_devices_list);
            // Passed to the adapter as its onNothingSelect callback. It swaps the standard buttons
            // for the selecting buttons.
            void onNothingSelect(RecyclerView recyclerView)
            {
                _selectingButtonsLayout.Visibility = ViewStates.Visible;
                _standardButtons.Visibility = ViewStates.Gone;
            }
            var adapter = new SmartDevicesAdapter(Activity, (e) =>
            {
                ViewModel.SetContentCommand(e);
            }, recyclerView, onNothingSelect);

            // Initial fill. The adapter gets the SmartDevice models, not the view models around
            // them.
            adapter.ChangeCollection(ViewModel.SmartDeviceViewModels.Select(d => d.SmartDevice));
            recyclerView.AddItemDecoration(dividerItemDecoration);

            recyclerView.SetAdapter(adapter);
            var layoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical, false)
            {
                AutoMeasureEnabled = true
            };
            recyclerView.SetLayoutManager(layoutManager);

            _viewModelChangedEventHandler = (object sender, PropertyChangedEventArgs args) =>
            {
                // Reloads only on a notice naming SmartDeviceViewModels; other property changes
                // are ignored.
                if (args.PropertyName == nameof(ViewModel.SmartDeviceViewModels))
                {
                    adapter.ChangeCollection(ViewModel.SmartDeviceViewModels.Select(d => d.SmartDevice));
                }
            };
            // The handler is stored in a field first so OnDestroy can remove the same delegate
            // instance.
            this.ViewModel.PropertyChanged += _viewModelChangedEventHandler;

            // The returned (view, handler) pairs are kept for OnDestroy. Removal awaits
            // RemoveElementsCommand with the items the selection hands over.
            _smartDevicesGroupEvents = Android.Utils.Functions.InitBasicGroupSelectingButtons(adapter, view, async (items) => await this.ViewModel.RemoveElementsCommand(items));
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Without this, the view model's event would keep a reference to this fragment and its
            // adapter.
            this.ViewModel.PropertyChanged -= _viewModelChangedEventHandler;
            Android.Utils.Functions.OnDestroyBasicGroupSelectingButtons(_smartDevicesGroupEvents);
        }

        private void InitLocale(View view)
        {
            // The as cast gives null if the view is not a TextView, and the next line would then
            // throw.
            var emptyText = view.FindViewById(Resource.Id.smart_device_empty_list) as TextView;
            emptyText.Text = global::Application.Core.Resources.Resource.EmptyList;

            // ChangeTooltipText sets the localized hint of each action button.
            view.FindViewById(Resource.Id.reset_module).ChangeTooltipText(global::Application.Core.Resources.Resource.ResetSmartModule);
            view.FindViewById(Resource.Id.unpair_device).ChangeTooltipText(global::Application.Core.Resources.Resource.UnpairDevice);
            view.FindViewById(Resource.Id.pair_device).ChangeTooltipText(global::Application.Core.Resources.Resource.PairDevice);
            view.FindViewById(Resource.Id.refresh).ChangeTooltipText(global::Application.Core.Resources.Resource.Refresh);
        }
    }
}
