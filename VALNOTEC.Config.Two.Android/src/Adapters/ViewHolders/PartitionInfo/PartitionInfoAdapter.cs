/*
 * Lists partition info models in a RecyclerView, with two row layouts chosen by each model's IsSet
 * flag. Add, Clear and ChangeCollection change the held collection and refresh the whole view.
 * Every row, checked or unchecked, gets a PartitionInfoViewHolder, which does not implement
 * IBindableViewHolder, so rows show only what their inflated layout contains.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.PartitionInfo.ViewHolders;
using VALNOTEC.Config.Two.Core.Models.ListModels;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.PartitionInfo
{
    public class PartitionInfoAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// IsSet true maps to 1 and the checked layout, false to 2 and the unchecked layout.
        /// </summary>
        public const int PartitionCheckedIndex = 1;
        public const int PartitionUncheckedIndex = 2;

        private ICollection<ListItemPartitionModel> _listItemPartitionModels =
            new List<ListItemPartitionModel>();

        /// <summary>
        /// Adds to whatever collection is held, including one passed to ChangeCollection.
        /// </summary>
        public void Add(ListItemPartitionModel listItemPartitionModel)
        {
            _listItemPartitionModels.Add(listItemPartitionModel);
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Keeps the given reference without copying, so Add and Clear then change the caller's
        /// collection. Null is allowed and is treated as an empty collection.
        /// </summary>
        public void ChangeCollection(ICollection<ListItemPartitionModel> listItemPartitionModels)
        {
            _listItemPartitionModels = listItemPartitionModels ?? new List<ListItemPartitionModel>();
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            _listItemPartitionModels.Clear();
            NotifyDataSetChanged();
        }

        public ListItemPartitionModel GetItem(int position)
        {
            return _listItemPartitionModels.ElementAt(position);
        }

        public override int GetItemViewType(int position)
        {
            var menuItem = _listItemPartitionModels.ElementAt(position);

            // For example, a model with IsSet false returns 2, and OnCreateViewHolder then
            // inflates listUncheckedPartitionInfo.
            return menuItem.IsSet ? PartitionCheckedIndex : PartitionUncheckedIndex;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is IBindableViewHolder bindableViewHolder)
            {
                var partitionInfo = _listItemPartitionModels.ElementAt(position);
                bindableViewHolder.OnBindListItem(partitionInfo);
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            int itemLayoutId = GetItemLayoutId(viewType);
            View view = LayoutInflater.From(parent.Context).Inflate(itemLayoutId, parent, false);

            // Both view types share one holder class; only the layout differs.
            return new PartitionInfoViewHolder(view);
        }

        private int GetItemLayoutId(int viewType)
        {
            switch (viewType)
            {
                case PartitionCheckedIndex:
                    return Resource.Layout.listCheckedPartitionInfo;
                case PartitionUncheckedIndex:
                    return Resource.Layout.listUncheckedPartitionInfo;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Reflects the held collection, so changes made through the caller's reference after
        /// ChangeCollection show up here, though only Add, Clear and ChangeCollection notify the
        /// view.
        /// </summary>
        public override int ItemCount => _listItemPartitionModels?.Count ?? 0;
    }
}
