/*
 * Shows a compact menu of nodes, items and separators, using icon-only holders and their own
 * layouts, and passes taps to a navigation callback. Model types map to view type constants, and
 * those constants choose the layout and the holder. Binding goes through IBindableViewHolder and
 * attaches SelectEvent. When showSelection is true, one SelectionHolder receives every bind,
 * recycle and tap, and a tap marks the row before navigating. When showSelection is false, the
 * holder is null and those calls are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Models.MenuModels;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.Menu.ViewHeaders;
using VALNOTEC.Config.Two.Android.Utils;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.Menu
{
    public class ShortMenuAdapter : RecyclerView.Adapter
    {
        public const int MenuNodeIndex = 1;
        public const int MenuItemIndex = 2;
        public const int SeparatorIndex = 3;

        private readonly RecyclerView _recyclerView;
        /// <summary>
        /// Null when the constructor's showSelection is false; every use goes through ?., so the
        /// adapter then runs without selection.
        /// </summary>
        private SelectionHolder _selectionHolder;

        private readonly Action<MenuItemBaseModel, int> _navigate;

        /// <summary>
        /// Starts empty; ChangeCollection replaces it with the caller's collection by reference, so
        /// Add and Clear then change that collection.
        /// </summary>
        private ICollection<MenuItemBaseModel> _items =
            new List<MenuItemBaseModel>();

        public ShortMenuAdapter(RecyclerView recyclerView, Action<MenuItemBaseModel, int> navigate, bool showSelection = true)
        {
            _navigate = navigate;
            _recyclerView = recyclerView;
            _selectionHolder = showSelection ? new SelectionHolder() : null;
        }

        public void Add(MenuItemBaseModel menuItem)
        {
            _items.Add(menuItem);
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Appends in order with one refresh at the end; a null collection is ignored and triggers
        /// no refresh.
        /// </summary>
        public void Add(ICollection<MenuItemBaseModel> menuItems)
        {
            if (menuItems == null)
            {
                return;
            }

            foreach (var item in menuItems)
            {
                _items.Add(item);
            }

            NotifyDataSetChanged();
        }

        public void ChangeCollection(ICollection<MenuItemBaseModel> menuItems)
        {
            _items = menuItems;
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            _items.Clear();
            NotifyDataSetChanged();
        }

        public MenuItemBaseModel GetItem(int position)
        {
            return _items.ElementAt(position);
        }

        public override int GetItemViewType(int position)
        {
            var menuItem = _items.ElementAt(position);
            
            // A null entry or an unlisted model type yields -1, which GetItemLayoutId and
            // OnCreateViewHolder do not map.
            switch (menuItem)
            {
                case MenuItemModel _:
                    return MenuItemIndex;
                case MenuNodeModel _:
                    return MenuNodeIndex;
                case MenuSeparatorModel _:
                    return SeparatorIndex;
            }

            return -1;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            // Called before the type check, so separator rows, whose holder is not bindable, still
            // pass through the selection holder.
            _selectionHolder?.OnBindViewHolder(holder, position);
            if (holder is IBindableViewHolder bindableViewHolder)
            {
                var menuItem = _items.ElementAt(position);
                bindableViewHolder.OnBindListItem(menuItem);
                // Unsubscribing first keeps exactly one handler per item view across rebinds, so
                // one tap navigates once.
                holder.ItemView.Click -= SelectEvent;
                holder.ItemView.Click += SelectEvent;
            }
        }

        public override void OnViewRecycled(Java.Lang.Object holder)
        {
            base.OnViewRecycled(holder);
            _selectionHolder?.OnViewRecycled(holder);
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            int itemLayoutId = GetItemLayoutId(viewType);
            View view = LayoutInflater.From(parent.Context).Inflate(itemLayoutId, parent, false);
            RecyclerView.ViewHolder holder = null;

            switch (viewType)
            {
                case MenuNodeIndex:
                    holder = new ShortMenuNodeModelViewHolder(view);
                    break;
                case MenuItemIndex:
                    holder = new ShortMenuItemModelViewHolder(view);
                    break;
                case SeparatorIndex:
                    // Separators reuse the full menu's holder class but inflate the short
                    // separator layout chosen in GetItemLayoutId.
                    holder = new MenuSeparatorModelViewHolder(view);
                    break;
            }
            return holder;
        }

        private int GetItemLayoutId(int viewType)
        {
            switch (viewType)
            {
                case MenuNodeIndex:
                    return Resource.Layout.listShortMenuNode;
                case MenuItemIndex:
                    return Resource.Layout.listShortMenuItem;
                case SeparatorIndex:
                    return Resource.Layout.listShortMenuSeparator;
                default:
                    return -1;
            }
        }

        public override int ItemCount => _items.Count;
        
        private void SelectEvent(object sender, EventArgs e)
        {
            if (!FastClickLock.CanClick())
                return;

            var view = (View)sender;
            int itemPosition = _recyclerView.GetChildAdapterPosition(view);
            // A view with no current adapter position, for example while its removal is pending,
            // is ignored rather than passed to ElementAt.
            if (itemPosition == RecyclerView.NoPosition)
                return;
            var menuItem = _items.ElementAt(itemPosition);
            // Selection is updated before the callback runs, so the row is already marked when
            // navigation begins.
            _selectionHolder?.Select(view, itemPosition);

            _navigate.Invoke(menuItem, itemPosition);
        }
    }
}
