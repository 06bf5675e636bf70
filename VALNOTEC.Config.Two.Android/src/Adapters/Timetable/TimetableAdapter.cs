/*
 * Lists timetable trigger view models with a single view type and the timetable group layout. Add,
 * ChangeCollection and Clear each change Items and then call a full NotifyDataSetChanged. Binding
 * runs through the base adapter, then the SelectionHolder, then the holder's OnBindListItem. The
 * Activity given to the constructor is passed to every TimetableTriggerViewHolder this adapter
 * creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Runtime;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.Timetable.ViewHolders;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using Java.Lang;

namespace VALNOTEC.Config.Two.Android.Adapters.Timetable
{
    public class TimetableAdapter : GroupSelectingAdapter<TimetableTriggerViewModel>
    {
        /// <summary>
        /// The only view type. GetItemViewType, CreateViewHolder and GetItemLayoutId all compare
        /// against it.
        /// </summary>
        public const int TimetableTriggerIndex = 1;

        private SelectionHolder _selectionHolder;

        private readonly SmartHomeRulesViewModel _smartHomeRuleViewModel;
        private readonly Activity _activity;
        
        public TimetableAdapter(Activity activity, RecyclerView recyclerView, Action<RecyclerView> startSelecting) : base(recyclerView, startSelecting)
        {
            _activity = activity;
            _recyclerView = recyclerView;
            _selectionHolder = new SelectionHolder();
        }

        public void Add(TimetableTriggerViewModel timetableTriggerViewModel)
        {
            Items.Add(timetableTriggerViewModel);
            NotifyDataSetChanged();
        }

        public void ChangeCollection(ICollection<TimetableTriggerViewModel> timetableTriggerViewModel)
        {
            // Keeps the caller's collection itself as Items, so later Add and Clear change that
            // collection.
            Items = timetableTriggerViewModel;
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            Items.Clear();
            NotifyDataSetChanged();
        }

        public TimetableTriggerViewModel GetItem(int position)
        {
            return Items.ElementAt(position);
        }

        public override int GetItemViewType(int position)
        {
            var item = Items.ElementAt(position);
            // Any non-null item counts as a timetable trigger. A null entry gives -1, which then
            // gets no holder and the NotSet layout.
            if (item != null)
            {
                return TimetableTriggerIndex;
            }

            return -1;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            _selectionHolder.OnBindViewHolder(holder, position);
            // This adapter attaches no click or long-click handlers; it binds only the holder's
            // content.
            if (holder is IBindableViewHolder viewHolder)
            {
                var listItem = Items.ElementAt(position);
                viewHolder.OnBindListItem(listItem);                
            }
        }

        public override void OnViewRecycled(Java.Lang.Object holder)
        {
            base.OnViewRecycled(holder);
            _selectionHolder.OnViewRecycled(holder);
        }

        public override RecyclerView.ViewHolder CreateViewHolder(View view, int viewType)
        {
            RecyclerView.ViewHolder viewHolder = null;

            if (viewType == TimetableTriggerIndex)
            {
                // The holder keeps the Activity so it can build its group view on each bind.
                viewHolder =  new TimetableTriggerViewHolder(_activity, view);
            }

            return viewHolder;
        }

        public override int GetItemLayoutId(int viewType)
        {
            if (viewType == TimetableTriggerIndex)
            {
                return Resource.Layout.list_item_timetable_group;
            }
            return (int)LayoutIndexTypes.NotSet;
        }

        public override int ItemCount => Items.Count;
    }
}
