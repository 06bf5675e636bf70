/*
 * Feeds a RecyclerView with rows for CheckableListItemWrapper items. The items are held in _items,
 * which ChangeCollection replaces and Clear empties, and each of those calls redraws all rows.
 * RecyclerView asks GetItemViewType for each position, and OnCreateViewHolder maps that type to
 * the checkable layout and a CheckableListItemWrapperViewHolder that receives the Activity.
 * OnBindViewHolder then hands the item at the position to any holder that implements
 * IBindableViewHolder. Only one view type exists, so every non-null item uses the same layout and
 * holder.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Android.App;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Models.ListModels.Wrappers;
using VALNOTEC.Config.Two.Android.Adapters.ListItems.Wrappers.Checkable.ViewHolders;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;

namespace VALNOTEC.Config.Two.Android.Adapters.ListItems
{
    public class CheckableWrapperListAdapter : RecyclerView.Adapter
    {
        #region Constants

        /// <summary>
        /// View-type code shared by GetItemViewType, GetItemLayoutId and GetViewHolder; all three
        /// must agree on it.
        /// </summary>
        public const int CheckableListItemWrapperIndex = 1;

        #endregion

        #region Fields

        private readonly Activity _activity;

        private ObservableCollection<CheckableListItemWrapper> _items = new ObservableCollection<CheckableListItemWrapper>();

        #endregion

        #region Constructors

        public CheckableWrapperListAdapter(Activity activity)
        {
            _activity = activity;
        }

        #endregion

        #region Public

        public void ChangeCollection(IList<CheckableListItemWrapper> items)
        {
            // An ObservableCollection is kept as the same instance, not copied, so Clear here also
            // empties the caller's collection; any other list is copied into a new collection.
            if (items is ObservableCollection<CheckableListItemWrapper> ocitems)
            {
                _items = ocitems;
            }
            else
            {
                _items = new ObservableCollection<CheckableListItemWrapper>(items);
            }

            // Redraws every row, since the new collection may differ in size and content.
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            _items.Clear();
            NotifyDataSetChanged();
        }

        public CheckableListItemWrapper GetItem(int position)
        {
            // A position outside 0..Count-1 throws ArgumentOutOfRangeException.
            return _items.ElementAt(position);
        }

        public override int GetItemViewType(int position)
        {
            var item = _items.ElementAt(position);
            // A null entry fails this type test and gets -1.
            if (item is CheckableListItemWrapper)
            {
                return CheckableListItemWrapperIndex;
            }

            return -1;
        }

        #endregion

        #region Protected

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var layoutId = GetItemLayoutId(viewType);
            View view = LayoutInflater.From(parent.Context).Inflate(layoutId, parent, false);
            return GetViewHolder(view, viewType);
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            if (holder is IBindableViewHolder bindable)
            {
                var listItem = _items.ElementAt(position);
                // Null entries are skipped, so a recycled holder keeps showing what it was last
                // bound to.
                if (listItem == null)
                {
                    return;
                }

                bindable.OnBindListItem(listItem);
            }
        }

        #endregion

        #region Properties

        public override int ItemCount => _items.Count;

        #endregion

        #region Private methods

        private int GetItemLayoutId(int viewType)
        {
            switch (viewType)
            {
                case CheckableListItemWrapperIndex:
                    return Resource.Layout.list_item_wrapper_checkable;
                default:
                    return -1;
            }
        }

        private RecyclerView.ViewHolder GetViewHolder(View view, int viewType)
        {
            RecyclerView.ViewHolder viewHolder = null;
            switch (viewType)
            {
                case CheckableListItemWrapperIndex:
                    viewHolder = new CheckableListItemWrapperViewHolder(view, _activity);
                    break;
                // Any unknown view type yields a null holder.
                default:
                    break;
            }

            return viewHolder;
        }

        #endregion
    }
}
