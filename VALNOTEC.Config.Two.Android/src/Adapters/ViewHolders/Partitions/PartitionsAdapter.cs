/*
 * Backs a RecyclerView list of PartitionViewModel items that the user can open with a tap or
 * group-select with a long press. The item list, the _recyclerView field and the selecting-mode
 * state come from GroupSelectingAdapter. This class fills the list through Add, ChangeCollection
 * and Clear, and each of them ends with NotifyDataSetChanged so the list redraws. Binding runs in
 * a fixed order: the base first, then the local SelectionHolder, then the holder's own
 * OnBindListItem, and last the click handlers. In selecting mode a tap goes to selection;
 * otherwise, gated by FastClickLock, it marks the row and asks PartitionsViewModel to show that
 * partition.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.Partitions.ViewHolders;
using VALNOTEC.Config.Two.Core.ViewModels;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Utils;
using Java.Lang;
using Object = Java.Lang.Object;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.Partitions
{
    
    public class PartitionsAdapter : GroupSelectingAdapter<PartitionViewModel>
    {
        /// <summary>
        /// View type given to every non-null item; CreateViewHolder and GetItemLayoutId recognise
        /// only this value.
        /// </summary>
        public const int PartitionIndex = 1;
        /// <summary>
        /// Kept in step with the list: this adapter passes it every bind, every recycle and every
        /// tap selection.
        /// </summary>
        private SelectionHolder _selectionHolder;
        private readonly PartitionsViewModel _partitionsViewModel;

        public PartitionsAdapter(PartitionsViewModel partitionsViewModel, RecyclerView recyclerView, System.Action<RecyclerView> startSelecting) : base(recyclerView, startSelecting)
        {
            _partitionsViewModel = partitionsViewModel;
            // Sets the base class field to the same RecyclerView that was passed to the base
            // constructor.
            _recyclerView = recyclerView;
            _selectionHolder = new SelectionHolder();
        }

        public void Add(PartitionViewModel partitionViewModel)
        {
            Items.Add(partitionViewModel);
            NotifyDataSetChanged();
        }
        
        public void Add(ICollection<PartitionViewModel> partitionViewModels)
        {
            // A null collection is ignored and causes no redraw; an empty collection still
            // triggers NotifyDataSetChanged.
            if(partitionViewModels == null) 
            {
                return;
            }
            foreach (PartitionViewModel partitionViewModel in partitionViewModels)
            {
                Items.Add(partitionViewModel);
            }
            NotifyDataSetChanged();
        }
        
        public void ChangeCollection(ICollection<PartitionViewModel> partitionViewModels)
        {
            // Keeps a reference to the caller's collection object itself, so later Add and Clear
            // calls change that same collection.
            Items = partitionViewModels;
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            Items.Clear();
            NotifyDataSetChanged();
        }

        public PartitionViewModel GetItem(int position)
        {
            // ElementAt throws ArgumentOutOfRangeException for a position outside 0..Count-1.
            return Items.ElementAt(position);
        }
        
        public override int GetItemViewType(int position)
        {
            var _partition = Items.ElementAt(position);
            // A null entry gets -1, which matches no case in CreateViewHolder or GetItemLayoutId,
            // so those return null and -1 for it.
            if (_partition != null)
            {
                return PartitionIndex;
            } 
            return -1;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position); 
            _selectionHolder.OnBindViewHolder(holder, position);
            // A holder without IBindableViewHolder has already had base and selection binding, but
            // it gets no data and no click handlers.
            if (!(holder is IBindableViewHolder bindableHolder))
            {
                return;
            }
            var item = Items.ElementAt(position);
            bindableHolder.OnBindListItem(item);
            // Removing a handler before adding it keeps exactly one subscription when a recycled
            // view is bound again. Without the removal, each rebind would add another handler, and
            // one tap would run EditEvent several times.
            holder.ItemView.Click -= EditEvent;
            holder.ItemView.Click += EditEvent;
            holder.ItemView.LongClick -= StartSelectingEvent;
            holder.ItemView.LongClick += StartSelectingEvent;
        }

        public override void OnViewRecycled(Object holder)
        {
            base.OnViewRecycled(holder);
            _selectionHolder.OnViewRecycled(holder);
        }

        public override RecyclerView.ViewHolder CreateViewHolder(View view, int viewType)
        {
            RecyclerView.ViewHolder viewHolder = null;
            switch (viewType)
            {
                case PartitionIndex:
                    viewHolder = new PartitionViewHolder(view);
                    break;
            }
            return viewHolder;
        }

        public override int GetItemLayoutId(int viewType)
        {
            switch (viewType)
            {
                case PartitionIndex:
                    return Resource.Layout.item_partition;
                default:
                    return -1;
            }
        }

        public override int ItemCount => Items.Count;
        
        /// <summary>
        /// The position is read from the tapped view when the tap happens, not captured at bind
        /// time, so it stays correct after items shift.
        /// </summary>
        private void EditEvent(object sender, System.EventArgs e)
        {
            var index = _recyclerView.GetChildAdapterPosition((View) sender);
            var handlingDeviceViewModel = Items.ElementAt(index);
            // In selecting mode the tap goes only to the base Select; the click lock, the
            // SelectionHolder and the view model are not touched.
            if (IsSelectingMode())
            {
                Select(index, (View) sender);
                return;
            }
            // When FastClickLock.CanClick returns false, the tap is dropped before any selection
            // or view model call.
            if (!FastClickLock.CanClick())
            {
                return;
            }
            // The row is recorded as selected before the view model command runs.
            _selectionHolder.Select(sender, index);
            _partitionsViewModel.SetContentCommand(handlingDeviceViewModel);
        }
    }
    
}
