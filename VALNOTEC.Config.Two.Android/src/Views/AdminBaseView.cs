/*
 * Admin screen logic kept apart from any host view. A host builds it with an AdminViewModel, calls
 * InitLocale and InitGroups on an inflated view, and calls OnDestroy last. InitGroups binds the
 * general options list and the connected devices list. It swaps the standard buttons for the
 * selection buttons when the device list invokes its click action, and it points the device
 * adapter at a new collection whenever ConnectedDevicesViewModels is replaced. The selection
 * buttons remove the chosen devices, and their handlers are kept so OnDestroy can detach them.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.ViewModels;

namespace VALNOTEC.Config.Two.Android.Views
{
    public class AdminBaseView
    {
        readonly AdminViewModel _adminViewModel;

        /// <summary>
        /// Both button layouts are looked up in InitGroups; the click action shows the first and
        /// hides the second.
        /// </summary>
        View _selectingButtonsLayout;
        View _standardButtons;
            
        /// <summary>
        /// View and handler pairs returned by the selection buttons helper; null until InitGroups
        /// runs.
        /// </summary>
        ICollection<(View, EventHandler)> _connectedDevicesGroupEvents;

        public AdminBaseView(AdminViewModel adminViewModel)
        {
            _adminViewModel = adminViewModel;
        }

        public void InitGroups(Activity activity, View view)
        {
            _selectingButtonsLayout = view.FindViewById(Resource.Id.selectingButtonsLayout);
            _standardButtons = view.FindViewById(Resource.Id.standardButtons);

            Functions.InitGroup(activity, view, _adminViewModel.GeneralOptionsGroup, Resource.Id.recyclerView);

            // Enters selection mode: the selecting buttons become visible and the standard buttons
            // are set to Gone, so they take no layout space.
            var clickListener = new Action<RecyclerView>(recyclerView => {
                _selectingButtonsLayout.Visibility = ViewStates.Visible;
                _standardButtons.Visibility = ViewStates.Gone;
            });

            // The view found by the root id, not the passed view itself, is handed to the
            // connected devices helper together with the recycler id, the click action, false and
            // the view model.
            var recycleView = view.FindViewById(Resource.Id.root);

            var connectedDevicesAdapter = Functions.InitZonesAndDevicesObservableGroup(activity, recycleView, _adminViewModel.ConnectedDevicesViewModels, Resource.Id.connectedRecyclerView, clickListener, false, _adminViewModel);

            // When the view model replaces the whole ConnectedDevicesViewModels collection, the
            // existing adapter is given the new one and no new list is built.
            _adminViewModel.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(_adminViewModel.ConnectedDevicesViewModels))
                    connectedDevicesAdapter.ChangeCollection(_adminViewModel.ConnectedDevicesViewModels);
            };

            // Items picked with the selection buttons go to RemoveDevicesCommand; the returned
            // handlers are stored for OnDestroy.
            _connectedDevicesGroupEvents = Functions.InitBasicGroupSelectingButtons<object>(connectedDevicesAdapter, view, items => {
                _adminViewModel.RemoveDevicesCommand(items);
            });
        }

        public void OnDestroy()
        {
            Functions.OnDestroyBasicGroupSelectingButtons(_connectedDevicesGroupEvents);
        }

        public void InitLocale(View view)
        {
            ((TextView)view.FindViewById(Resource.Id.emptyListTextView)).Text = Application.Core.Resources.Resource.EmptyList;
            ((TextView)view.FindViewById(Resource.Id.connectedDevicesTitleTextView)).Text = Application.Core.Resources.Resource.ConnectedDevices;
            Functions.ChangeTooltipText(view.FindViewById(Resource.Id.tooltipAdd), Application.Core.Resources.Resource.Add);
        }
    }
}
