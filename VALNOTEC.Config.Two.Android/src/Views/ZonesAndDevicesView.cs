/*
 * Lists the configured zones and devices as a fragment in the main view model's content frame. A
 * ZonesAndDevicesAdapter shows the view model's sorted and filtered collection in a vertical
 * RecyclerView with sticky headers and dividers, and a property-changed handler gives it the new
 * collection whenever that property changes. The adapter is also given an action that swaps the
 * standard buttons for the selection buttons, whose handlers come from
 * Functions.InitBasicGroupSelectingButtons and route removal to the view model. OnDestroy
 * unsubscribes the handler and passes the stored button handlers to
 * Functions.OnDestroyBasicGroupSelectingButtons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using CA.Ixmenix.Widget.Recyclerview.Decoration;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.ZonesAndDevices;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxFragmentPresentation(typeof(MainViewModel), Resource.Id.content_frame, popBackStackImmediateFlag: MvvmCross.Platforms.Android.Presenters.Attributes.MvxPopBackStack.Inclusive)]
    public class ZonesAndDevicesView : BaseFragment<ZonesAndDevicesViewModel>
    {
        /// <summary>
        /// Layout resource supplied to BaseFragment.
        /// </summary>
        protected override int FragmentId => Resource.Layout.ZonesAndDevicesView;

        /// <summary>
        /// Pairs of view and handler returned by InitBasicGroupSelectingButtons, kept so OnDestroy
        /// can hand them back.
        /// </summary>
        private ICollection<(View View, EventHandler Handler)> _zonesAndDevicesGroupEvents;
        
        private View _selectingButtonsLayout;
        private View _standardButtons;

        private PropertyChangedEventHandler _viewModelChangedEventHandler;

        private ZonesAndDevicesAdapter _adapter;
        
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var rootView = base.OnCreateView(inflater, container, savedInstanceState);
            // Both button containers are looked up before InitGroups because the select action
            // created there sets their visibility.
            _selectingButtonsLayout = rootView.FindViewById(Resource.Id.selectingButtons);
            _standardButtons = rootView.FindViewById(Resource.Id.standardButtons);
            InitLocale(rootView);
            InitGroups(rootView);

            return rootView;
        }

        private void InitGroups(View view)
        {
            var recyclerView = (RecyclerView) view.FindViewById(Resource.Id.zonesAndDevicesRecyclerView);

            // Invoked by the adapter; shows the selection buttons and hides the standard ones with
            // Gone, so they take no space.
            Action<RecyclerView> selectAction = (recyclerView) =>
            {
                _selectingButtonsLayout.Visibility = ViewStates.Visible;
                _standardButtons.Visibility = ViewStates.Gone;
            };
            _adapter = new ZonesAndDevicesAdapter(ViewModel, recyclerView, selectAction);
            _adapter.ChangeCollection(ViewModel.ZonesAndDevicesViewModelsSortedAndFiltered);
            recyclerView.SetAdapter(_adapter);

            LinearLayoutManager linearLayoutManager = new LinearLayoutManager(Activity, LinearLayoutManager.Vertical,
                false)
            {
                AutoMeasureEnabled = true
            };
            recyclerView.SetLayoutManager(linearLayoutManager);

            var decoratorStickyHeader = new StickyHeaderDecoration(_adapter);
            recyclerView.AddItemDecoration(decoratorStickyHeader);

            var decorator = new DividerItemDecoration(Activity);
            recyclerView.AddItemDecoration(decorator);

            
            // Kept in a field so the same delegate instance can be removed in OnDestroy, since a
            // new lambda there would not match it; changes to any other property are ignored.
            _viewModelChangedEventHandler = (sender, args) =>
            {
                if (args.PropertyName == nameof(ViewModel.ZonesAndDevicesViewModelsSortedAndFiltered))
                {
                    _adapter.ChangeCollection(ViewModel.ZonesAndDevicesViewModelsSortedAndFiltered);
                }
            };
            ViewModel.PropertyChanged += _viewModelChangedEventHandler;
            
            // The removeItems delegate forwards the chosen items to the view model's
            // RemoveElementsCommand.
            _zonesAndDevicesGroupEvents = Functions.InitBasicGroupSelectingButtons<Application.Core.MvvmApp.ViewModels.BaseViewModel>(_adapter,
                view, removeItems: (items) => ViewModel.RemoveElementsCommand(items));
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            ViewModel.PropertyChanged -= _viewModelChangedEventHandler;
            Functions.OnDestroyBasicGroupSelectingButtons(_zonesAndDevicesGroupEvents);
        }
        
        private void InitLocale(View view)
        {
            var title = view.FindViewById<TextView>(Resource.Id.zonesAndDevicesTitle);
            title.Text = Application.Core.Resources.Resource.Devices;

            var emptyText = view.FindViewById<TextView>(Resource.Id.EmptyText);
            emptyText.Text = Application.Core.Resources.Resource.EmptyList;

            // Button tooltips are set through ChangeTooltipText with localised strings for add,
            // detect and remove.
            view.FindViewById(Resource.Id.addButton).ChangeTooltipText(Application.Core.Resources.Resource.Add);
            view.FindViewById(Resource.Id.detectButton).ChangeTooltipText(Application.Core.Resources.Resource.DetectDevice);
            view.FindViewById(Resource.Id.removeButton).ChangeTooltipText(Application.Core.Resources.Resource.Remove);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Asks the adapter to rebind every row each time the fragment resumes.
            _adapter.NotifyDataSetChanged();
        }
    }
}
