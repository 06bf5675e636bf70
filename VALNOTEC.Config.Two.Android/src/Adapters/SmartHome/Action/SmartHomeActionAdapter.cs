/*
 * Shows smart home action observables in a RecyclerView, one row per item, and routes taps and
 * long presses into the selection handling of GroupSelectingAdapter. Callers fill the list through
 * Add, ChangeCollection or Clear, and each one redraws every row with NotifyDataSetChanged. For a
 * row, RecyclerView calls GetItemViewType, then GetItemLayoutId and CreateViewHolder to build a
 * holder, then OnBindViewHolder, which hands the item to the holder and attaches the click
 * handlers. The constructor creates a SelectionHolder, and every bind and recycle is passed on to
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.SmartHome.Action.ViewHolders;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using MvvmCross;

namespace VALNOTEC.Config.Two.Android.Adapters.SmartHome.Action
{
    public class SmartHomeActionAdapter : GroupSelectingAdapter<SmartHomeActionObservable>
    {
        /// <summary>
        /// View type returned for every non-null item; GetItemLayoutId and CreateViewHolder both
        /// switch on this value.
        /// </summary>
        public const int ActionIndex = 1;

        SelectionHolder _selectionHolder;

        public SmartHomeActionAdapter(RecyclerView recyclerView, System.Action<RecyclerView> startSelecting) : 
            base(recyclerView, startSelecting)
        {
            _recyclerView = recyclerView;
            _selectionHolder = new SelectionHolder();
        }

        public void Add(SmartHomeActionObservable smartHomeAction)
        {
            Items.Add(smartHomeAction);
            NotifyDataSetChanged();
        }

        public void ChangeCollection(ICollection<SmartHomeActionObservable> smartHomeActions)
        {
            // Hands the caller's collection to Items and redraws all rows, since any of them may
            // now differ.
            Items = smartHomeActions;
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            Items.Clear();
            NotifyDataSetChanged();
        }

        public SmartHomeActionObservable GetItem(int position)
        {
            // Uses LINQ ElementAt, so a position outside 0..Count-1 throws
            // ArgumentOutOfRangeException.
            return Items.ElementAt(position);
        }

        public override int GetItemViewType(int position)
        {
            switch (Items.ElementAt(position))
            {
                // A type pattern never matches null, so a null entry gets -1. GetItemLayoutId then
                // returns -1 and CreateViewHolder returns a null holder.
                case SmartHomeActionObservable _:
                    return ActionIndex;
                default:
                    return -1;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            // Runs before the holder type check, so SelectionHolder sees every bound row,
            // including rows whose holder is not an IBindableViewHolder.
            _selectionHolder.OnBindViewHolder(holder, position);

            if (!(holder is IBindableViewHolder bindableViewHolder))
            {
                return;
            }

            var item = Items.ElementAt(position);
            bindableViewHolder.OnBindListItem(item);

            // Removing before adding keeps one handler per view. RecyclerView binds the same
            // recycled view many times, and without the removal each bind would add another
            // EditEvent call per tap. Removing a handler that is not attached does nothing.
            holder.ItemView.Click -= EditEvent;
            holder.ItemView.Click += EditEvent;
            holder.ItemView.LongClick -= StartSelectingEvent;
            holder.ItemView.LongClick += StartSelectingEvent;
        }

        public override void OnViewRecycled(Java.Lang.Object holder)
        {
            base.OnViewRecycled(holder);
            // SelectionHolder is told of each recycle as well as each bind, which keeps it in step
            // with the rows RecyclerView shows.
            _selectionHolder.OnViewRecycled(holder);
        }

        public override RecyclerView.ViewHolder CreateViewHolder(View view, int viewType)
        {
            RecyclerView.ViewHolder viewHolder = null;

            if (viewType == ActionIndex)
            {
                viewHolder = new SmartHomeActionViewHolder(view);
            }

            return viewHolder;
        }

        public override int GetItemLayoutId(int viewType)
        {
            return viewType switch
            {
                ActionIndex => Resource.Layout.x_smart_home_action,
                _ => -1
            };
        }

        public override int ItemCount => Items.Count;

        private void EditEvent(object sender, EventArgs e)
        {
            // One handler serves every row, so the row's position is looked up from the
            // RecyclerView using the sender view.
            int position = _recyclerView.GetChildAdapterPosition((View)sender);
            var item = Items.ElementAt(position);

            // In selecting mode a tap goes to the base Select and skips the FastClickLock check.
            if (IsSelectingMode())
            {
                Select(position, (View)sender);
                return;
            }

            if (!FastClickLock.CanClick())
            {
                return;
            }

            _selectionHolder.Select(sender, position);
        }
    }
}
