/*
 * Binds the user screen: two option groups, a selectable connected devices list, and the buttons
 * that act on a selection. InitGroups must run first, because it stores the button rows and the
 * handler list that OnDestroy releases. When the view model replaces its connected devices
 * collection, the adapter is switched to the new one. Selected items are removed through
 * RemoveDevicesCommand.
 */
using System;
using System.Collections.Generic;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.ZonesAndDevices;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Android.Views
{
    public class UserBaseView
    {
        private readonly UserViewModel _userViewModel;
        /// <summary>
        /// Holds pairs of view and handler returned by InitBasicGroupSelectingButtons, and stays
        /// null until InitGroups has run.
        /// </summary>
        private ICollection<(View xmlView, EventHandler handler)>? _connectedDevicesGroupEvents;

        public UserBaseView(UserViewModel userViewModel)
        {
            _userViewModel = userViewModel;
        }

        /// <summary>
        /// The list's selection callback toggles these: the selecting buttons appear and the
        /// standard ones are hidden.
        /// </summary>
        private View _selectingButtonsLayout;
        private View _standardButtons;

        public void InitGroups(global::Android.App.Activity activity, View view)
        {
            _selectingButtonsLayout = view.FindViewById(Resource.Id.selectingButtons);
            _standardButtons = view.FindViewById(Resource.Id.standardButtons);

            Functions.InitGroup(activity, view, _userViewModel.GeneralOptionsGroup, Resource.Id.generalOptionsList);
            Functions.InitGroup(activity, view, _userViewModel.PartitionsGroup, Resource.Id.partitionsList);

            var listContainer = view.FindViewById(Resource.Id.devicesAndZonesLayout);
            // The callback swaps the two button rows, and this list gets no sticky header.
            var connectedDevicesAdapter = Functions.InitZonesAndDevicesObservableGroup(activity, listContainer, _userViewModel.ConnectedDevicesViewModels, Resource.Id.devicesAndZonesList, (recyclerView) => {
                _selectingButtonsLayout.Visibility = ViewStates.Visible;
                _standardButtons.Visibility = ViewStates.Gone;
            }, addStickyHeader:false, _userViewModel);  

            // Only a newly assigned ConnectedDevicesViewModels collection is handed to the adapter
            // through ChangeCollection; other property names are ignored.
            _userViewModel.PropertyChanged += (sender, args) => {
                if (args.PropertyName == nameof(UserViewModel.ConnectedDevicesViewModels))
                    connectedDevicesAdapter.ChangeCollection(_userViewModel.ConnectedDevicesViewModels);
            };
         
            _connectedDevicesGroupEvents = Functions.InitBasicGroupSelectingButtons(
                connectedDevicesAdapter, view, items => _userViewModel.RemoveDevicesCommand(items));
        }

        public void OnDestroy()
        {
            // The null-forgiving operator assumes InitGroups ran first. Without it, a null
            // collection is passed on.
            Functions.OnDestroyBasicGroupSelectingButtons(_connectedDevicesGroupEvents!);
        }

        public void InitLocale(View view)
        {
            view.FindViewById<global::Android.Widget.TextView>(Resource.Id.devicesAndZonesListEmptyText).Text = Application.Core.Resources.Resource.EmptyList;
            view.FindViewById<global::Android.Widget.TextView>(Resource.Id.connectedDevices).Text = Application.Core.Resources.Resource.ConnectedDevices;
            Functions.ChangeTooltipText(view.FindViewById<global::Android.Widget.Button>(Resource.Id.assign), Application.Core.Resources.Resource.Add);
        }
    }
}
