/*
 * Shows a flat menu of nodes, items and separators in a RecyclerView and passes taps to a
 * navigation callback. Each model type maps to a view type constant, and that constant picks both
 * the inflated layout and the holder class. Binding goes through IBindableViewHolder and attaches
 * SelectEvent. SelectEvent resolves the tapped row's current position and hands the model and
 * position to the callback on the UI thread.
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
    public class MenuAdapter : RecyclerView.Adapter
    {
        public const int MenuNodeIndex = 1;
        public const int MenuItemIndex = 2;
        public const int SeparatorIndex = 3;

        private readonly RecyclerView _recyclerView;

        private readonly Action<MenuItemBaseModel, int> _navigate;

        /// <summary>
        /// Starts empty; after ChangeCollection it is the caller's own collection rather than a
        /// copy.
        /// </summary>
        private ICollection<MenuItemBaseModel> _items =
            new List<MenuItemBaseModel>();

        public MenuAdapter(RecyclerView recyclerView, Action<MenuItemBaseModel, int> navigate)
        {
            _navigate = navigate;
            _recyclerView = recyclerView;
        }

        public void Add(MenuItemBaseModel menuItem)
        {
            _items.Add(menuItem);
            NotifyDataSetChanged();
        }

        /// <summary>
        /// Appends in enumeration order and refreshes once at the end rather than once per item; a
        /// null collection is ignored without a refresh.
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
            // Stores the reference as given, so later Add and Clear calls modify the caller's
            // collection.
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
            
            // Type patterns never match null, so a null entry and any other model type fall
            // through to -1.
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
            // MenuSeparatorModelViewHolder does not implement IBindableViewHolder, so separators
            // get no binding and no click handler, and taps on them do nothing.
            if (holder is IBindableViewHolder bindableViewHolder)
            {
                var menuItem = _items.ElementAt(position);
                bindableViewHolder.OnBindListItem(menuItem);
                // Removing before adding keeps a single handler on a view whose holder is rebound
                // many times.
                holder.ItemView.Click -= SelectEvent;
                holder.ItemView.Click += SelectEvent;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            int itemLayoutId = GetItemLayoutId(viewType);
            View view = LayoutInflater.From(parent.Context).Inflate(itemLayoutId, parent, false);
            RecyclerView.ViewHolder holder = null;

            switch (viewType)
            {
                case MenuNodeIndex:
                    holder = new MenuNodeModelViewHolder(view);
                    break;
                case MenuItemIndex:
                    holder = new MenuItemModelViewHolder(view);
                    break;
                case SeparatorIndex:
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
                    return Resource.Layout.listMenuNode;
                case MenuItemIndex:
                    return Resource.Layout.listMenuItem;
                case SeparatorIndex:
                    return Resource.Layout.listMenuSeparator;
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
            // Read at tap time, so the position reflects moves since binding. RecyclerView returns
            // NoPosition (-1) for a view with no current adapter position, and the next check
            // turns that into a no-op instead of an out-of-range ElementAt.
            int itemPosition = _recyclerView.GetChildAdapterPosition(view);
            if (itemPosition < 0)
                return;
            var menuItem = _items.ElementAt(itemPosition);

            _navigate.Invoke(menuItem, itemPosition);
        }
    }
}
