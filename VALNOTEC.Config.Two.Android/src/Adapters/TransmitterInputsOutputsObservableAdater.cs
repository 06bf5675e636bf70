/*
 * Shows wired transmitter inputs and outputs as observable models, typed as object, with sticky
 * group headers and multi-selection taken from GroupSelectingAdapter. GetItemViewType maps
 * WiredInputTransmitterObservable and WiredOutputTransmitterObservable onto the view type
 * constants of TransmitterInputsOutputsAdater. GetItemLayoutId and CreateViewHolder then turn
 * those numbers into a layout and a view holder. Each collection change ends with
 * NotifyDataSetChanged. A row tap goes to selection or to NavigateConnectedDeviceCommand on the
 * supplied view model, and a long press starts selecting. Header ids and titles come from items
 * that implement IGroupedModel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Application.Core.Interfaces;
using CA.Ixmenix.Widget.Recyclerview.Decoration;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.ZonesAndDevices.ViewHolders;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.ViewModels;

namespace VALNOTEC.Config.Two.Android.Adapters
{
    public class TransmitterInputsOutputsObservableAdater : GroupSelectingAdapter<object>, IStickyHeaderAdapter
    {
        private readonly IHasConnectedDevicesViewModel _hasConnectedDevicesViewModel;

        public TransmitterInputsOutputsObservableAdater(RecyclerView recyclerView, IHasConnectedDevicesViewModel hasConnectedDevicesViewModel, Action<RecyclerView> startSelecting) : base(recyclerView, startSelecting)
        {
            // _recyclerView belongs to the base class. SelectEvent uses it to find the adapter
            // position of the tapped row.
            _recyclerView = recyclerView;
            _hasConnectedDevicesViewModel = hasConnectedDevicesViewModel;
        }

        public void Add(object obj)
        {
            Items.Add(obj);
            NotifyDataSetChanged();
        }

        public void Add(ICollection<object> items)
        {
            // Items are appended one at a time, and the list is refreshed once at the end rather
            // than per item.
            foreach (var item in items)
            {
                Items.Add(item);
            }
            NotifyDataSetChanged();
        }

        public void ChangeCollection(ICollection<object> items)
        {
            Items = items;
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            Items.Clear();
            NotifyDataSetChanged();
        }

        public object GetItem(int position)
        {
            return Items.ElementAt(position);
        }

        public override long GetItemId(int position)
        {
            // The id is the position itself, so an item's id changes whenever items before it are
            // added or removed.
            return position;
        }

        public override int GetItemViewType(int position)
        {
            var viewModel = Items.ElementAt(position);
            switch (viewModel)
            {
                case WiredInputTransmitterObservable _:
                    return TransmitterInputsOutputsAdater.WiredInputIndex;
                case WiredOutputTransmitterObservable _:
                    return TransmitterInputsOutputsAdater.WiredOutputIndex;
                default:
                    // Any other object gets -1. For that value GetItemLayoutId also returns -1 and
                    // CreateViewHolder returns null.
                    return -1;
            }
        }

        public override int ItemCount => Items.Count;

        public override RecyclerView.ViewHolder CreateViewHolder(View view, int viewType)
        {
            RecyclerView.ViewHolder viewHolder = null;
            switch (viewType)
            {
                case TransmitterInputsOutputsAdater.WiredInputIndex:
                    viewHolder = new WiredInputTransmitterViewHolder(view);
                    break;
                case TransmitterInputsOutputsAdater.WiredOutputIndex:
                    viewHolder = new WiredOutputTransmitterViewHolder(view);
                    break;
            }

            return viewHolder;
        }

        public override int GetItemLayoutId(int viewType)
        {
            switch (viewType)
            {
                case TransmitterInputsOutputsAdater.WiredInputIndex:
                    return Resource.Layout.item_wired_input_transmitter;
                case TransmitterInputsOutputsAdater.WiredOutputIndex:
                    return Resource.Layout.item_wired_output_transmitter;
                default:
                    return -1;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            if (holder is IBindableViewHolder viewHolder)
            {
                var observable = Items.ElementAt(position);
                viewHolder.OnBindListItem(observable);
                // Handlers are removed before being added, so a recycled row keeps one Click and
                // one LongClick handler however often it is bound again.
                holder.ItemView.Click -= SelectEvent;
                holder.ItemView.Click += SelectEvent;
                holder.ItemView.LongClick -= StartSelectingEvent;
                holder.ItemView.LongClick += StartSelectingEvent;
            }
        }

        public long GetHeaderId(int position)
        {
            var grouped = GetItem(position) as IGroupedModel;
            // Unlike TransmitterInputsOutputsAdater, this does not throw for an item that is not
            // IGroupedModel or has no group. Such an item gets header id 0 and a null header
            // title.
            return grouped?.Group?.GroupId ?? 0;
        }

        public void OnBindHeaderViewHolder(Java.Lang.Object holder, int position)
        {
            if (!(holder is HeaderViewHolder item))
                return;
            var grouped = GetItem(position) as IGroupedModel;
            item.Header.Text = grouped?.Group?.GroupTitle;
        }

        Java.Lang.Object IStickyHeaderAdapter.OnCreateHeaderViewHolder(ViewGroup parent)
        {
            return new HeaderViewHolder(LayoutInflater.From(parent.Context).Inflate(Resource.Layout.header_zones_and_devices, parent, false));
        }

        private void SelectEvent(object sender, EventArgs e)
        {
            var position = _recyclerView.GetChildAdapterPosition((View)sender);
            var viewModel = Items.ElementAt(position);
            // In selection mode a tap selects; outside it a tap opens the input's page.
            if (IsSelectingMode())
            {
                Select(position, (View)sender);
                return;
            }
            // When no view model was supplied, a tap outside selection mode does nothing.
            _hasConnectedDevicesViewModel?.NavigateConnectedDeviceCommand(viewModel);
        }
    }
}
