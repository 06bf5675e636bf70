/*
 * Shared setup for partition configuration screens around one PartitionViewModel, used by a
 * fragment that calls InitLocale, then InitGroups, then OnDestroy. InitGroups passes
 * GeneralOptionsGroup and SoundSignallingGroup to Functions.InitGroup together with their header
 * images. It also builds the connected-devices list, whose adapter is refilled whenever
 * ConnectedDevicesViewModels is replaced. Its selection buttons pass the chosen items to
 * RemoveDevicesCommand. OnDestroy releases the handlers that InitBasicGroupSelectingButtons
 * returned.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Application.Core.Resources;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.ZonesAndDevices;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;

namespace VALNOTEC.Config.Two.Android.Views
{
    public class PartitionBaseView
    {
        private readonly PartitionViewModel _partitionViewModel;
        private ICollection<(View, EventHandler)> _connectedDevicesGroupEvents;
        private View _selectingButtonsLayout;
        private View _standardButtons;

        public PartitionBaseView(PartitionViewModel partitionViewModel)
        {
            _partitionViewModel = partitionViewModel;
        }

        public void InitGroups(Activity activity, View view)
        {
            // Both layouts must be found before onSelecting can run, since it toggles them when
            // the device list enters selection mode.
            _selectingButtonsLayout = view.FindViewById(Resource.Id.SelectingButtonsLayout);
            _standardButtons = view.FindViewById(Resource.Id.StandardButtonsLayout);
            Functions.InitGroup(activity, view, _partitionViewModel.GeneralOptionsGroup, Resource.Id.ConfigurationTitleImage);
            Functions.InitGroup(activity, view, _partitionViewModel.SoundSignallingGroup, Resource.Id.PartitionSoundSignallingHeaderBackImage);

            var rootGroup = view.FindViewById(Resource.Id.GroupLayout);

            Action<RecyclerView> onSelecting = (recyclerView) =>
            {
                _selectingButtonsLayout.Visibility = ViewStates.Visible;
                _standardButtons.Visibility = ViewStates.Gone;
            };
            // The true flag and the view model are passed on to the helper unchanged; the adapter
            // it returns is the one that the change handler and the selection buttons act on.
            var groupAdapter = Functions.InitZonesAndDevicesObservableGroup(
                activity, rootGroup, 
                _partitionViewModel.ConnectedDevicesViewModels,
                Resource.Id.PartitionConnectedDevicesRecycleView, onSelecting, true, _partitionViewModel);
            _partitionViewModel.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(_partitionViewModel.ConnectedDevicesViewModels))
                {
                    groupAdapter.ChangeCollection(_partitionViewModel.ConnectedDevicesViewModels);
                }
            };

            // The whole view is passed here, whereas the migration activity passes only its
            // GroupLayout root.
            _connectedDevicesGroupEvents = Functions.InitBasicGroupSelectingButtons(groupAdapter, view, (items) =>
            {
                _partitionViewModel.RemoveDevicesCommand(items);
            });
        }

        /// <summary>
        /// Sets the list title, the empty-list text and the tooltip of the add-device button from
        /// the shared resource strings.
        /// </summary>
        public void InitLocale(View view)
        {
            view.FindViewById<TextView>(Resource.Id.PartitionConnectedDevicesTitleTextView).Text = Application.Core.Resources.Resource.ConnectedDevices;
            view.FindViewById<TextView>(Resource.Id.PartitionConnectedDevicesEmptyTextView).Text = Application.Core.Resources.Resource.EmptyList;

            Functions.ChangeTooltipText(view.FindViewById(Resource.Id.AddDeviceFloatingActionButton), Application.Core.Resources.Resource.Add);
        }

        public void OnDestroy()
        {
            Functions.OnDestroyBasicGroupSelectingButtons(_connectedDevicesGroupEvents);
        }
    }
}
