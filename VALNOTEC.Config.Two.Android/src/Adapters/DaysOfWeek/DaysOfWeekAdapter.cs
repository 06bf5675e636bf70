/*
 * Feeds a RecyclerView with DayOfWeekModel items, each shown as one inflated day-of-week list
 * item. The items live in one collection that Add, ChangeCollection and Clear edit, each then
 * calling NotifyDataSetChanged so the whole list is redrawn. For each position, GetItemViewType
 * picks a view type, and OnCreateViewHolder turns that type into a layout and a
 * DayOfWeekModelViewHolder. OnBindViewHolder then passes the item at that position to any holder
 * that implements IBindableViewHolder.
 */
using System.Collections.Generic;
using System.Linq;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Models.ListModels;
using VALNOTEC.Config.Two.Android.Adapters.DaysOfWeek.ViewHolders;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;

namespace VALNOTEC.Config.Two.Android.Adapters.DaysOfWeek
{
    public class DaysOfWeekAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// View type code for DayOfWeekModel items; GetItemLayoutId and GetViewHolder both switch
        /// on it.
        /// </summary>
        public const int DayOfWeekModelIndex = 1;

        ICollection<DayOfWeekModel> _items = new List<DayOfWeekModel>();

        public DaysOfWeekAdapter(RecyclerView recyclerView)
        {
        }

        public void Add(DayOfWeekModel dayIfWeek)
        {
            _items.Add(dayIfWeek);
            NotifyDataSetChanged();
        }

        public void ChangeCollection(ICollection<DayOfWeekModel> daysOfWeek)
        {
            // Keeps the caller's collection itself rather than a copy of it, so later Add and
            // Clear calls change that same collection.
            _items = daysOfWeek;
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            _items.Clear();
            NotifyDataSetChanged();
        }

        public DayOfWeekModel GetItem(int position) => _items.ElementAt(position);

        /// <summary>
        /// A non-null item gives DayOfWeekModelIndex, and a null element gives -1 because null
        /// never matches the type test.
        /// </summary>
        public override int GetItemViewType(int position) => this._items.ElementAt(position) is DayOfWeekModel ? DayOfWeekModelIndex : -1;

        public override RecyclerView.ViewHolder OnCreateViewHolder(global::Android.Views.ViewGroup parent, int viewType)
        {
            var layout = GetItemLayoutId(viewType);
            var view = global::Android.Views.LayoutInflater.From(parent.Context).Inflate(layout, parent, false);
            var ViewHolder = GetViewHolder(view, viewType);
            return ViewHolder;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Holders that cannot bind, and null items, are left showing the view as it was
            // inflated.
            if (holder is IBindableViewHolder bindableViewHolder is false)
            {
                return;
            }

            var itemModel = this._items.ElementAt(position);

            if (itemModel is null)
            {
                return;
            }

            bindableViewHolder.OnBindListItem(itemModel);
        }

        public override int ItemCount => _items.Count;

        int GetItemLayoutId(int viewType)
        {
            switch (viewType)
            {
                case DayOfWeekModelIndex:
                    return Resource.Layout.listitem_dayOfWeek;

                default:
                    return -1;
            }
        }

        RecyclerView.ViewHolder GetViewHolder(global::Android.Views.View view, int viewType)
        {
            RecyclerView.ViewHolder viewHolder = null;

            switch (viewType)
            {
                case DayOfWeekModelIndex:
                    viewHolder = new DayOfWeekModelViewHolder(view);
                    break;
            }

            return viewHolder;
        }
    }
}
