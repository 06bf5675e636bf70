/*
 * Shows a list of monitor filtering event types in a RecyclerView and lets the user toggle each
 * one's selection by tapping its row. Callers fill the list with Add and empty it with Clear, and
 * each call refreshes the whole list. RecyclerView then asks for a view type, creates a
 * MonitorFilteringEventViewHolder from the matching layout and binds it. Binding hands the item to
 * the holder and attaches a click handler for that holder, which flips IsSelected and sets the
 * holder's check box to match.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Application.Core.Domain.Monitor;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.MonitorFiltering.ViewHolders;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.MonitorFiltering
{
    public class MonitorFilteringAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// View type returned for every non-null item; OnCreateViewHolder and GetItemLayoutId both
        /// switch on it to choose the event row layout and holder class.
        /// </summary>
        public const int MonitorFilteringEventTypeIndex = 1;

        private readonly RecyclerView _recyclerView;
        /// <summary>
        /// Holds the click handler last attached to each holder, so a recycled holder can drop it
        /// before a new one is added.
        /// </summary>
        private readonly Dictionary<RecyclerView.ViewHolder, EventHandler> _clickHandlers = new Dictionary<RecyclerView.ViewHolder, EventHandler>();
        private ICollection<MonitorFilteringEventType> _monitorFilteringEventTypes = new List<MonitorFilteringEventType>();

        public MonitorFilteringAdapter(RecyclerView recyclerView)
        {
            _recyclerView = recyclerView;
        }

        /// <summary>
        /// Appends every item in order with no duplicate check, then refreshes once for the whole
        /// batch; a null collection is ignored and causes no refresh.
        /// </summary>
        public void Add(ICollection<MonitorFilteringEventType> monitorFilteringEventTypes)
        {
            if (monitorFilteringEventTypes == null)
            {
                return;
            }

            foreach (var monitorFilteringEventType in monitorFilteringEventTypes)
            {
                _monitorFilteringEventTypes.Add(monitorFilteringEventType);
            }

            NotifyDataSetChanged();
        }

        public void Clear()
        {
            _monitorFilteringEventTypes.Clear();
            NotifyDataSetChanged();
        }

        public MonitorFilteringEventType GetItem(int position)
        {
            return _monitorFilteringEventTypes.ElementAt(position);
        }

        public override int GetItemViewType(int position)
        {
            if (_monitorFilteringEventTypes.ElementAt(position) != null)
            {
                return MonitorFilteringEventTypeIndex;
            }

            return -1;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is IBindableViewHolder bindableHolder)
            {
                var item = _monitorFilteringEventTypes.ElementAt(position);
                
                bindableHolder.OnBindListItem(item);

                // Holders are recycled, so the old handler has to go. Say a holder bound to
                // position 0 is rebound to position 5: if the old handler stayed, one tap would
                // toggle both items. Removing it first keeps one handler per holder.
                if (_clickHandlers.TryGetValue(holder, out var previousHandler))
                {
                    holder.ItemView.Click -= previousHandler;
                }

                // The lambda captures this binding's item, so a tap changes only that model and
                // the check box. No adapter notification is sent.
                EventHandler clickHandler = (sender, e) =>
                {
                    item.IsSelected = !item.IsSelected;
                    
                    if(holder is MonitorFilteringEventViewHolder eventHolder)
                    {
                        eventHolder.ComboBox.Checked = item.IsSelected;
                    }
                };

                _clickHandlers[holder] = clickHandler;
                holder.ItemView.Click += clickHandler;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            int resId = GetItemLayoutId(viewType);
            View itemView = LayoutInflater.From(parent.Context).Inflate(resId, parent, false);
            RecyclerView.ViewHolder viewHolder = null;

            switch (viewType)
            {
                case MonitorFilteringEventTypeIndex:
                    viewHolder = new MonitorFilteringEventViewHolder(itemView);
                    break;
            }

            return viewHolder;
        }

        private int GetItemLayoutId(int viewType)
        {
            switch (viewType)
            {
                case MonitorFilteringEventTypeIndex:
                    return Resource.Layout.item_monitor_filtering_event;
                default:
                    return -1;
            }
        }

        public override int ItemCount => _monitorFilteringEventTypes.Count;
    }
}
