/*
 * Shows PartitionTransmitterViewModel items in a RecyclerView and passes a tap on a row to
 * PartitionsTransmitterViewModel.SetContentCommand. The adapter owns its item collection, which
 * starts empty, and each mutator (Add, ChangeCollection, Clear) ends with NotifyDataSetChanged.
 * OnCreateViewHolder inflates the layout that GetItemLayoutId picks for the type from
 * GetItemViewType. OnBindViewHolder fills the holder through IBindableViewHolder and wires the tap
 * handler. Unlike PartitionsAdapter, this adapter has no selection state and no long-press
 * handling.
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
    
    public class PartitionsTransmitterAdapter : RecyclerView.Adapter
    {
        public const int PartitionIndex = 1;
        /// <summary>
        /// Starts as an empty list, so ItemCount and Add work before any collection is supplied.
        /// </summary>
        private ICollection<PartitionTransmitterViewModel> _partitions = new List<PartitionTransmitterViewModel>();
        private readonly RecyclerView _recyclerView;
        private readonly PartitionsTransmitterViewModel _partitionsViewModel;
        
        public PartitionsTransmitterAdapter(PartitionsTransmitterViewModel partitionsViewModel, RecyclerView recyclerView)
        {
            _partitionsViewModel = partitionsViewModel;
            _recyclerView = recyclerView;
        }

        public void Add(PartitionTransmitterViewModel partitionViewModel)
        {
            _partitions.Add(partitionViewModel);
            NotifyDataSetChanged();
        }
        
        public void Add(ICollection<PartitionTransmitterViewModel> partitionViewModels)
        {
            // Null input leaves both the list and the display untouched; an empty collection still
            // causes a redraw.
            if(partitionViewModels == null) 
            {
                return;
            }
            foreach (PartitionTransmitterViewModel partitionViewModel in partitionViewModels)
            {
                _partitions.Add(partitionViewModel);
            }
            NotifyDataSetChanged();
        }
        
        public void ChangeCollection(ICollection<PartitionTransmitterViewModel> partitionViewModels)
        {
            // From here on the adapter holds the caller's collection object, so later Add and
            // Clear calls change that collection.
            _partitions = partitionViewModels;
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            _partitions.Clear();
            NotifyDataSetChanged();
        }

        public PartitionTransmitterViewModel GetItem(int position)
        {
            return _partitions.ElementAt(position);
        }
        
        public override int GetItemViewType(int position)
        {
            // Non-null items get PartitionIndex. A null item gets -1, which GetItemLayoutId maps
            // to -1 and OnCreateViewHolder maps to a null holder.
            var _partition = _partitions.ElementAt(position);
            if (_partition != null)
            {
                return PartitionIndex;
            } 
            return -1;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            
            if (!(holder is IBindableViewHolder bindableHolder))
            {
                return;
            }
            var item = _partitions.ElementAt(position);
            bindableHolder.OnBindListItem(item);
            // The handler is removed before it is added, so a recycled item view carries one
            // SelectEvent handler however often it is rebound.
            holder.ItemView.Click -= SelectEvent;
            holder.ItemView.Click += SelectEvent;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var itemLayoutId = GetItemLayoutId(viewType);
            // attachToRoot is false because RecyclerView attaches item views itself; the parent is
            // still passed so the layout parameters from the XML are applied.
            var view = LayoutInflater.From(parent.Context).Inflate(itemLayoutId, parent, false);
            RecyclerView.ViewHolder viewHolder = null;
            switch (viewType)
            {
                case PartitionIndex:
                    viewHolder = new PartitionTransmitterViewHolder(view);
                    break;
            }
            return viewHolder;
        }
        
        private int GetItemLayoutId(int viewType)
        {
            switch (viewType)
            {
                case PartitionIndex:
                    return Resource.Layout.item_partition_transmitter;
                default:
                    return -1;
            }
        }
        
        public override int ItemCount => _partitions.Count;
        
        private void SelectEvent(object sender, System.EventArgs e)
        {
            var index = _recyclerView.GetChildAdapterPosition((View) sender);
            // GetChildAdapterPosition returns NoPosition (-1) when the view's adapter position
            // cannot be determined; returning here keeps ElementAt from being called with -1.
            if (index == RecyclerView.NoPosition)
            {
                return;
            }
            var partitionViewModel = _partitions.ElementAt(index);
            // The lock is checked after the item lookup, so a quick repeated tap is dropped just
            // before the command runs.
            if (!FastClickLock.CanClick())
            {
                return;
            }
            _partitionsViewModel.SetContentCommand(partitionViewModel);
        }
    }
    
}
