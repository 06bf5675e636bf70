/*
 * Feeds the zones-and-devices RecyclerView from a list of untyped items. It maps each item's
 * runtime type to a view type, a layout and a holder class, then hands the item to the holder
 * through IBindableViewHolder. It also supplies sticky headers, grouping rows by the GroupId of
 * items that implement IGroupedModel and titling each header with GroupTitle. Tap and long-press
 * handlers are wired while binding: a long press goes to the inherited StartSelectingEvent. A tap
 * either selects the row or asks the connected-devices view model to navigate to the item,
 * depending on the inherited selecting mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Application.Core.Interfaces;
using CA.Ixmenix.Widget.Recyclerview.Decoration;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.ZonesAndDevices.ViewHolders;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.ViewModels;
using Java.Lang;
using Object = Java.Lang.Object;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.ZonesAndDevices
{
    public class ZonesAndDevicesObservableAdapter : GroupSelectingAdapter<object>, IStickyHeaderAdapter
    {
        /// <summary>
        /// May be null, in which case SelectEvent skips navigation for taps outside selecting mode.
        /// </summary>
        private readonly IHasConnectedDevicesViewModel _hasConnectedDevicesViewModel;

        public ZonesAndDevicesObservableAdapter(RecyclerView recyclerView, IHasConnectedDevicesViewModel hasConnectedDevicesViewModel, Action<RecyclerView> startSelecting) : base(recyclerView, startSelecting)
        {
            // SelectEvent uses _recyclerView to turn a tapped row view back into an adapter
            // position.
            _recyclerView = recyclerView;
            _hasConnectedDevicesViewModel = hasConnectedDevicesViewModel;
        }

        /// <summary>
        /// Every mutator ends with NotifyDataSetChanged, so the whole list is rebound rather than
        /// only the changed rows.
        /// </summary>
        public void Add(object obj)
        {
            Items.Add(obj);
            NotifyDataSetChanged();
        }
        
        public void Add(ICollection<object> items)
        {
            foreach (var item in items)
            {
                Items.Add(item);
            }
            NotifyDataSetChanged();
        }

        public void ChangeCollection(ICollection<object> items)
        {
            // Swaps in the given collection as Items; the full rebind that follows keeps every row
            // in step with it.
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
            // ElementAt throws ArgumentOutOfRangeException for a position outside 0 to Count minus
            // 1.
            return Items.ElementAt(position);
        }
        
        public override long GetItemId(int position)
        {
            // Ids equal positions, so an item's id changes whenever items are inserted or removed
            // ahead of it.
            return position;
        }
        
        public override int GetItemViewType(int position)
        {
            var item = Items.ElementAt(position);
            // Type patterns are tried top to bottom and the first match wins, so if one device
            // type derives from another, the derived type must stay above it. Items matching no
            // case get -1.
            switch (item)
            {
                case RemoteControllerObservable _:
                    return ViewTypes.RemoteController;
                case SmartTagObservable _:
                    return ViewTypes.SmartTag;
                case WirelessKeypadObservable _:
                    return ViewTypes.WirelessKeypad;
                case WirelessInputObservable _:
                    return ViewTypes.WirelessInput;
                case TalrolorWirelessOutputObservable _:
                    return ViewTypes.WirelessOutput;
                case TalrolorWiredInputObservable _:
                    return ViewTypes.WiredInput;
                case TalrolorWiredOutputObservable _:
                    return ViewTypes.WiredOutput;
                default:
                    return -1;
            }
        }
        
        public override int ItemCount => Items.Count;
        
        public override RecyclerView.ViewHolder CreateViewHolder(View view, int viewType)
        {
            RecyclerView.ViewHolder viewHolder = null;

            // A view type without a case, including the -1 given to unknown items, leaves
            // viewHolder null.
            switch (viewType)
            {
                case ViewTypes.RemoteController:
                    viewHolder = new RemoteControllerViewHolder(view);
                    break;
                case ViewTypes.SmartTag:
                    viewHolder = new SmartTagPastilleViewHolder(view);
                    break;
                case ViewTypes.WirelessInput:
                    viewHolder = new WirelessInputViewHolder(view);
                    break;
                case ViewTypes.WirelessKeypad:
                    viewHolder = new WirelessKeypadViewHolder(view);
                    break;
                case ViewTypes.WirelessOutput:
                    viewHolder = new WirelessOutputViewHolder(view);
                    break;
                case ViewTypes.WiredInput:
                    viewHolder = new WiredInputViewHolder(view);
                    break;
                case ViewTypes.WiredOutput:
                    viewHolder = new WiredOutputViewHolder(view);
                    break;
            }

            return viewHolder;
        }
        
        public override int GetItemLayoutId(int viewType)
        {
            // Each known view type maps to its row layout, and any other type, such as -1, gets
            // -1.
            switch (viewType)
            {
                case ViewTypes.RemoteController:
                    return Resource.Layout.layout_remote_controller_item;
                case ViewTypes.SmartTag:
                    return Resource.Layout.layout_smart_tag_pastille_item;
                case ViewTypes.WiredInput:
                    return Resource.Layout.layout_wired_input;
                case ViewTypes.WiredOutput:
                    return Resource.Layout.layout_wired_output_item;
                case ViewTypes.WirelessInput:
                    return Resource.Layout.layout_wireless_input;
                case ViewTypes.WirelessKeypad:
                    return Resource.Layout.layout_wireless_input_item;
                case ViewTypes.WirelessOutput:
                    return Resource.Layout.layout_wireless_output_item;
                default:
                    return -1;
            }
        }
        
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // The base call runs first. Only holders implementing IBindableViewHolder then receive
            // their item and the click handlers.
            base.OnBindViewHolder(holder, position);

            if (!(holder is IBindableViewHolder bindableViewHolder)) return;

            var item = Items.ElementAt(position);
            bindableViewHolder.OnBindListItem(item);

            // Holders are recycled and bound many times, so each handler is removed before it is
            // added. Without the removal every bind would attach another copy, and one tap would
            // fire SelectEvent repeatedly.
            holder.ItemView.Click -= SelectEvent;
            holder.ItemView.Click += SelectEvent;
            holder.ItemView.LongClick -= StartSelectingEvent;
            holder.ItemView.LongClick += StartSelectingEvent;
        }

        public long GetHeaderId(int position)
        {
            // Items without IGroupedModel or without a Group all get the default id (0) and share
            // one header. For example, grouped items with GroupId 3 and 5 get separate headers,
            // and ungrouped rows fall under id 0.
            return GetItem(position) is IGroupedModel groupedModel? groupedModel.Group?.GroupId??default :default;
        }
        
        public void OnBindHeaderViewHolder(Object holder, int position)
        {
            if (!(holder is HeaderViewHolder headerViewHolder)) return;
            
            var entity = GetItem(position) as IGroupedModel;
            // A row with no group, or one not implementing IGroupedModel, gets a null header text.
            headerViewHolder.Header.Text = entity?.Group?.GroupTitle;
        }
        
        Object IStickyHeaderAdapter.OnCreateHeaderViewHolder(ViewGroup parent)
        {
            // Passing false for attachToRoot gives the header the parent's layout parameters
            // without adding it to the parent.
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.layout_group_header_item, parent, false);
            return new HeaderViewHolder(view);
        }

        /// <summary>
        /// A tap opens the device's page until selection mode has been started by a long press; then it selects.
        /// </summary>
        private void SelectEvent(object sender, EventArgs e)
        {
            // GetChildAdapterPosition returns a negative value (RecyclerView.NoPosition) when the
            // tapped view no longer maps to an adapter position, and such taps are dropped.
            var position = _recyclerView.GetChildAdapterPosition((View) sender);
            if (position < 0) return;
            
            // The item is read before the mode check but is used only for navigation; in selecting
            // mode, Select receives the position and the row view.
            var item = Items.ElementAt(position);
            
            if (IsSelectingMode())
                Select(position, (View)sender);
            else
                _hasConnectedDevicesViewModel?.NavigateConnectedDeviceCommand(item);
        }
    }
}
