/*
 * Feeds a sticky-header RecyclerView with zone and device view models, choosing a layout and a
 * holder per view-model type and grouping rows under headers taken from each item's group. Items
 * are kept in the base GroupSelectingAdapter, and each mutating method calls NotifyDataSetChanged.
 * GetItemViewType, GetItemLayoutId and CreateViewHolder share the type constants below, while the
 * IStickyHeaderAdapter members read IGroupedModel from the same items for header ids and titles. A
 * tap toggles selection in selecting mode or otherwise hands the item to the view model's
 * SetContentCommand, and a long press starts selecting mode.
 */
using System;
using System.Linq;
using Android.Runtime;
using Android.Views;
using Application.Core.MvvmApp.ViewModels;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;
using View = Android.Views.View;
using Object = Java.Lang.Object;
using Java.Lang;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.ZonesAndDevices.ViewHolders;
using Application.Core.Interfaces;
using CA.Ixmenix.Widget.Recyclerview.Decoration;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.ZonesAndDevices
{
    [Preserve(AllMembers = true)]
    public class ZonesAndDevicesAdapter : GroupSelectingAdapter<BaseViewModel>, IStickyHeaderAdapter
    {
        /// <summary>
        /// View-type codes; an item whose type GetItemViewType does not match gets -1, for which no
        /// layout or holder is produced.
        /// </summary>
        public const int RemoteControllerIndex = 1;
        public const int SmartTagPastilleIndex = 2;
        public const int WiredInputIndex = 3;
        public const int WiredOutputIndex = 4;
        public const int WirelessInputIndex = 5;
        public const int WirelessKeypadIndex = 6;
        public const int WirelessOutputIndex = 7;
        public const int PircamIndex = 8;

        /// <summary>
        /// Receives the tapped item outside selecting mode.
        /// </summary>
        private readonly ZonesAndDevicesViewModel _zonesAndDevicesViewModel;
        private SelectionHolder _selectionHolder;
        
        public ZonesAndDevicesAdapter(ZonesAndDevicesViewModel zonesAndDevicesViewModel, RecyclerView recyclerView, Action<RecyclerView> startSelecting)
            : base(recyclerView, startSelecting)
        {
            _zonesAndDevicesViewModel = zonesAndDevicesViewModel;
            _recyclerView = recyclerView;
            _selectionHolder = new SelectionHolder();
        }

        public void Add(BaseViewModel item)
        {
            Items.Add(item);
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Appends in enumeration order and redraws once after all items are added, not once per
        /// item.
        /// </summary>
        public void Add(System.Collections.Generic.ICollection<BaseViewModel> items)
        {
            foreach (var item in items)
            {
                Items.Add(item);
            }
            NotifyDataSetChanged();
        }

        public void ChangeCollection(System.Collections.Generic.ICollection<BaseViewModel> items)
        {
            // Replaces Items with the given collection; a null argument makes ItemCount report 0.
            Items = items;
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            Items.Clear();
            NotifyDataSetChanged();
        }

        public BaseViewModel GetItem(int position)
        {
            return Items.ElementAt(position);
        }

        /// <summary>
        /// Ids are the positions themselves, so an id belongs to a slot, not to the item shown
        /// there.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override int GetItemViewType(int position)
        {
            var item = Items.ElementAt(position);

            // Each test matches one view-model type and the first match wins; an item that matches
            // none, or a null item, gets -1.
            if (item is SmartTagPastilleViewModel)
            {
                return SmartTagPastilleIndex;
            }

            if (item is RemoteControllerViewModel)
            {
                return RemoteControllerIndex;
            }

            if (item is WiredInputViewModel)
            {
                return WiredInputIndex;
            }

            if (item is WiredOutputViewModel)
            {
                return WiredOutputIndex;
            }

            if (item is WirelessInputViewModel)
            {
                return WirelessInputIndex;
            }

            if (item is WirelessKeypadViewModel)
            {
                return WirelessKeypadIndex;
            }

            if (item is WirelessOutputViewModel)
            {
                return WirelessOutputIndex;
            }

            return -1;
        }

        /// <summary>
        /// View types without a case, including -1, give a null holder.
        /// </summary>
        public override RecyclerView.ViewHolder CreateViewHolder(View view, int viewType)
        {
            RecyclerView.ViewHolder vh = null;

            switch (viewType)
            {
                case RemoteControllerIndex:
                    vh = new RemoteControllerViewHolder(view);
                    break;

                case SmartTagPastilleIndex:
                    vh = new SmartTagPastilleViewHolder(view);
                    break;

                case WirelessInputIndex:
                    vh = new WirelessInputViewHolder(view);
                    break;

                case WirelessKeypadIndex:
                    vh = new WirelessKeypadViewHolder(view);
                    break;

                case WirelessOutputIndex:
                    vh = new WirelessOutputViewHolder(view);
                    break;

                case WiredInputIndex:
                    vh = new WiredInputViewHolder(view);
                    break;

                case WiredOutputIndex:
                    vh = new WiredOutputViewHolder(view);
                    break;
            }

            return vh;
        }

        public override int GetItemLayoutId(int viewType)
        {
            switch (viewType)
            {
                case RemoteControllerIndex:
                    return Resource.Layout.expandable_list_item_output_remote_controller;

                case SmartTagPastilleIndex:
                    return Resource.Layout.expandable_list_item_output_pastille;

                case WiredInputIndex:
                    return Resource.Layout.expandable_list_item_zone_output_wired_input;

                case WiredOutputIndex:
                    return Resource.Layout.expandable_list_item_zone_output_wired;

                case WirelessInputIndex:
                    return Resource.Layout.expandable_list_item_zone_output_wireless_input;

                case WirelessKeypadIndex:
                    return Resource.Layout.expandable_list_item_zone_output_wireless_keypad;

                case WirelessOutputIndex:
                    return Resource.Layout.expandable_list_item_zone_output_wireless_output;
            }

            return -1;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            // Every holder passes through the selection holder, whether bindable or not.
            _selectionHolder.OnBindViewHolder(holder, position);

            if (holder is IBindableViewHolder vh)
            {
                var viewModel = Items.ElementAt(position);
                vh.OnBindListItem(viewModel);

                // Detaching before attaching keeps a single EditEvent and StartSelectingEvent
                // subscription on an item view, however many times it is rebound.
                holder.ItemView.Click -= EditEvent;
                holder.ItemView.Click += EditEvent;

                holder.ItemView.LongClick -= StartSelectingEvent;
                holder.ItemView.LongClick += StartSelectingEvent;
            }
        }

        public override void OnViewRecycled(Object holder)
        {
            base.OnViewRecycled(holder);
            _selectionHolder.OnViewRecycled(holder);
        }

        
        public long GetHeaderId(int position)
        {
            // The cast throws InvalidCastException for a non-null item that is not an
            // IGroupedModel; a null item or group gives header id 0, so such rows share one header
            // id.
            var item = (IGroupedModel) GetItem(position);
            return item?.Group?.GroupId ?? 0;
        }

        public void OnBindHeaderViewHolder(Object holder, int position)
        {
            // Holders of any other type are ignored.
            if (!(holder is HeaderViewHolder vh)) return;

            var item = (IGroupedModel) GetItem(position);
            // The title comes from the same group as the id in GetHeaderId; a null item or group
            // gives a null title.
            vh.Header.Text = item?.Group?.GroupTitle;
        }

        Object IStickyHeaderAdapter.OnCreateHeaderViewHolder(ViewGroup parent)
        {
            // Inflating with attachToRoot false uses the parent only for layout parameters and
            // leaves adding the view to the caller.
            return new HeaderViewHolder(
                LayoutInflater.From(parent.Context)
                    .Inflate(Resource.Layout.list_item_header, parent, false));
        }

        public override int ItemCount
        {
            get
            {
                // Items can be null after ChangeCollection(null).
                if (Items == null)
                {
                    return 0;
                }
                return Items.Count;
            }
        }

        private void EditEvent(object sender, EventArgs e)
        {
            // The position is read from the clicked view at tap time; any negative value, as for
            // an unbound view, ends the handler.
            var position = _recyclerView.GetChildAdapterPosition((View)sender);
            if (position < 0) return;
            var selectedDevice = Items.ElementAt(position);
            
            // In selecting mode a tap only toggles the row's selection.
            if (IsSelectingMode())
            {
                Select(position, (View) sender); return;
            }
            // A tap refused by FastClickLock does not reach the view model.
            if (!FastClickLock.CanClick()) return;

            _zonesAndDevicesViewModel.SetContentCommand(selectedDevice);
        }
    }
}
