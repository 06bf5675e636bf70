/*
 * Feeds a RecyclerView with smart-device items, choosing a layout and a view holder for each
 * device kind and passing each item to its holder. Items live in the base GroupSelectingAdapter,
 * and every mutating method calls NotifyDataSetChanged so the list redraws. GetItemViewType maps
 * each item to a type constant, which GetItemLayoutId and CreateViewHolder then turn into a layout
 * and a holder. A tap either toggles selection while the base adapter is in selecting mode, or
 * marks the row and forwards the device to the content callback; a long press starts selecting
 * mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.ViewHolders;
using VALNOTEC.Config.Two.Core;
using VALNOTEC.Config.Two.Core.Enums;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;
using View = Android.Views.View;
using Object = Java.Lang.Object;
using Java.Lang;
using Android.App;
using Android.Runtime;
using Android.Views;
using VALNOTEC.Config.Two.Android.Utils;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders
{
    [Preserve(AllMembers = true)]
    public class SmartDevicesAdapter : GroupSelectingAdapter<SmartDeviceObservable>
    {
        /// <summary>
        /// View-type codes shared by GetItemViewType, GetItemLayoutId and CreateViewHolder; the
        /// three must agree for each kind.
        /// </summary>
        public const int ThermostatIndex = 1;
        public const int DimmerIndex = 2;
        public const int DoorWindowIndex = 3;
        public const int WallplugIndex = 4;
        public const int DeviceIndex = 5;

        /// <summary>
        /// Receives every bind and recycle call, along with each tap made outside selecting mode.
        /// </summary>
        private SelectionHolder _selectionHolder;

        private readonly Activity _activity;
        /// <summary>
        /// Called with the tapped device outside selecting mode; it may be null, which the
        /// null-conditional call tolerates.
        /// </summary>
        private readonly Action<object> _setContentCommand;

        public SmartDevicesAdapter(Activity activity, Action<object> setContentCommand, RecyclerView recyclerView,
            Action<RecyclerView> startSelecting)
            : base(recyclerView, startSelecting)
        {
            _activity = activity;
            _setContentCommand = setContentCommand;
            _recyclerView = recyclerView;
            _selectionHolder = new SelectionHolder();
        }

        public void Add(SmartDeviceObservable smartDevices)
        {
            Items.Add(smartDevices);
            NotifyDataSetChanged();
        }

        public void ChangeCollection(IEnumerable<SmartDeviceObservable> smartDevices)
        {
            Items.Clear();
            foreach (var smartDevice in smartDevices)
            {
                Items.Add(smartDevice);
            }

            NotifyDataSetChanged();
        }

        public void Clear()
        {
            Items.Clear();
            NotifyDataSetChanged();
        }

        /// <summary>
        /// ElementAt throws ArgumentOutOfRangeException for a position outside 0 to Count-1.
        /// </summary>
        public SmartDeviceObservable GetItem(int position)
        {
            return Items.ElementAt(position);
        }

        public override int GetItemViewType(int position)
        {
            SmartDeviceObservable item = Items.ElementAt(position);

            // Specific device kinds are tested first, because any non-null item passes the final
            // SmartDeviceObservable test; a null item falls through to -1.
            if (item is SmartDeviceDimmerObservable)
            {
                return DimmerIndex;
            }

            if (item is SmartDeviceWallplugObservable)
            {
                return WallplugIndex;
            }

            if (item is SmartDeviceDoorWindowObservable)
            {
                return DoorWindowIndex;
            }

            if (item is SmartDeviceThermostatObservable)
            {
                return ThermostatIndex;
            }

            if (item is SmartDeviceObservable)
            {
                return DeviceIndex;
            }

            return -1;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            // The selection holder sees every bind, not only those of bindable holders.
            _selectionHolder.OnBindViewHolder(holder, position);

            if (holder is IBindableViewHolder vh)
            {
                var smartDevice = Items.ElementAt(position);

                vh.OnBindListItem(smartDevice);

                // Removing before adding leaves exactly one subscription of each handler on a
                // recycled item view, however often it is rebound.
                holder.ItemView.Click -= SelectEvent;
                holder.ItemView.Click += SelectEvent;

                holder.ItemView.LongClick -= StartSelectingEvent;
                holder.ItemView.LongClick += StartSelectingEvent;
            }
        }

        public override void OnViewRecycled(Object holder)
        {
            base.OnViewRecycled(holder);
            _selectionHolder.OnViewRecycled(holder);
        }

        /// <summary>
        /// An unknown view type, such as the -1 returned for a null item, yields a null holder.
        /// </summary>
        public override RecyclerView.ViewHolder CreateViewHolder(View view, int viewType)
        {
            RecyclerView.ViewHolder vh = null;

            switch (viewType)
            {
                case DimmerIndex:
                    vh = new SmartDeviceDimmerViewHolder(view, _activity);
                    break;
                case WallplugIndex:
                    vh = new SmartDeviceWallplugViewHolder(view, _activity);
                    break;
                case DoorWindowIndex:
                    vh = new SmartDeviceDoorWindowViewHolder(view, _activity);
                    break;
                case ThermostatIndex:
                    vh = new SmartDeviceThermostatViewHolder(view, _activity);
                    break;
                case DeviceIndex:
                    vh = new SmartDeviceViewHolder(view, _activity);
                    break;
            }

            return vh;
        }

        public override int GetItemLayoutId(int viewType)
        {
            switch (viewType)
            {
                case DimmerIndex:
                    return Resource.Layout.list_item_device_dimmer;

                case WallplugIndex:
                    return Resource.Layout.list_item_device_wallplug;

                case DoorWindowIndex:
                    return Resource.Layout.list_item_device_door_window;

                case ThermostatIndex:
                    return Resource.Layout.list_item_device_thermostat;

                case DeviceIndex:
                    return Resource.Layout.list_item_device;

                // Unknown view types get -1 in place of a layout id.
                default:
                    return -1;
            }
        }

        public override int ItemCount => Items.Count;

        private void SelectEvent(object sender, EventArgs e)
        {
            // The position is read from the clicked view at tap time, so it matches the current
            // item even after items shift; NoPosition means the view is not bound to an adapter
            // position.
            var position = _recyclerView.GetChildAdapterPosition((View) sender);
            if (position == RecyclerView.NoPosition) return;
            var selectedSmartDevice = Items.ElementAt(position);
            
            // In selecting mode a tap only toggles the row's selection, skipping the click lock
            // and the content callback.
            if (IsSelectingMode())
            {
                Select(position, (View) sender); return;
            }
            // A tap refused by FastClickLock neither marks the row nor opens content.
            if (!FastClickLock.CanClick()) return;
            _selectionHolder.Select(sender, position);
            _setContentCommand?.Invoke(selectedSmartDevice);
        }
    }
}
