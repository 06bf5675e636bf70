/*
 * Lists the triggers of a smart-home rule. Each item is a smart-device trigger, a timetable
 * trigger or a rules Event, and each kind has its own layout and holder class. GetItemViewType
 * maps an item's runtime type to one of three index constants, GetItemLayoutId maps that constant
 * to a layout, and CreateViewHolder maps it to a holder class, so these three switches must stay
 * in step. Binding runs through the base adapter, then the SelectionHolder, then the holder's own
 * OnBindListItem, and it also wires click and long-click handlers. A tap toggles selection while
 * the base is in selecting mode; otherwise it is handed to the SelectionHolder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.SmartHome.Trigger.ViewHolders;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using Application.Core.Tcl.Domain.Events;
using Event = Application.Core.Tcl.Domain.Events.Event;
using Java.Lang;

namespace VALNOTEC.Config.Two.Android.Adapters.SmartHome.Trigger
{
    internal class SmartHomeTriggerAdapter : GroupSelectingAdapter<object>
    {
        /// <summary>
        /// These view-type numbers are also the keys that GetItemLayoutId and CreateViewHolder
        /// switch on.
        /// </summary>
        public const int TimetableIndex = 1;
        public  const int EventIndex = 2;
        public const int SmartDeviceStateIndex = 3;
        
        private SelectionHolder _selectionHolder;

        public SmartHomeTriggerAdapter(RecyclerView recyclerView, Action<RecyclerView> startSelecting) : base(recyclerView, startSelecting)
        {
            _recyclerView = recyclerView;
            _selectionHolder = new SelectionHolder();
        }

        public void Add(object trigger)
        {            
            Items.Add(trigger);
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Stores the given collection itself as Items, so later Add and Clear change the caller's
        /// collection.
        /// </summary>
        public void ChangeCollection(ICollection<object> triggers)
        {
            Items = triggers;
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
               
        public override int GetItemViewType(int position)
        {
            var item = Items.ElementAt(position);
            
            // Example: a TimetableTriggerObservable gives 1, which selects
            // list_item_trigger_timetable and a TimeTableViewHolder. An item of none of the three
            // types gives -1.
            switch (item)
            {
                case SmartDeviceTriggerObservable viewModel:
                    return SmartDeviceStateIndex;
                case TimetableTriggerObservable timetableTrigger:
                    return TimetableIndex;
                case Event rulesEvent:
                    return EventIndex;
                default:
                    return -1;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {            
            base.OnBindViewHolder(holder, position);
            // The SelectionHolder sees every bind, after the base adapter has handled it.
            _selectionHolder.OnBindViewHolder(holder, position);
            if (holder is IBindableViewHolder viewHolder)
            {
                var trigger = Items.ElementAt(position);
                viewHolder.OnBindListItem(trigger);
                // Item views are reused across positions, so each handler is removed before it is
                // added to keep exactly one of each per view.
                holder.ItemView.Click -= EditEvent;
                holder.ItemView.Click += EditEvent;
                holder.ItemView.LongClick -= StartSelectingEvent;
                holder.ItemView.LongClick += StartSelectingEvent;
            }
        }

        public override void OnViewRecycled(Java.Lang.Object holder)
        {          
            base.OnViewRecycled(holder);
            _selectionHolder.OnViewRecycled(holder);
        }

        /// <summary>
        /// Returns null for any view type other than the three constants.
        /// </summary>
        public override RecyclerView.ViewHolder CreateViewHolder(View view, int viewType)
        {
            RecyclerView.ViewHolder holder = null;

            switch (viewType)
            {
                case SmartDeviceStateIndex:
                    holder = new SmartDeviceStateViewHolder(view);
                    break;
                case TimetableIndex:
                    holder = new TimeTableViewHolder(view);
                    break;
                case EventIndex:
                    holder = new EventViewHolder(view);
                    break;
            }

            return holder;
        }

        public override int GetItemLayoutId(int viewType)
        {
            switch (viewType)
            {
                case SmartDeviceStateIndex:
                    return Resource.Layout.list_item_trigger_smart_device_state;
                case TimetableIndex:
                    return Resource.Layout.list_item_trigger_timetable;
                case EventIndex:
                    return Resource.Layout.list_item_trigger_event;
                default:
                    // Any other view type falls back to the NotSet layout index.
                    return (int)LayoutIndexTypes.NotSet;
            }
        }

        public override int ItemCount => Items.Count;

        private void EditEvent(object sender, EventArgs e)
        {
            // The position comes from the clicked view's current place in the adapter, not from
            // the position it was bound at.
            var position = _recyclerView.GetChildAdapterPosition((View)sender);
            var item = Items.ElementAt(position);

            // In selecting mode, a tap changes the item's selection through the base Select
            // instead of going to the SelectionHolder.
            if (IsSelectingMode())
            {
                Select(position, (View)sender);
            }
            else
            {
                // When FastClickLock.CanClick returns false, the tap is dropped.
                if (!FastClickLock.CanClick()) return;

                _selectionHolder.Select(sender, position);
            }
        }
    }
}
