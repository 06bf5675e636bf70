/*
 * Lists users and admins in a RecyclerView, with group selection inherited from
 * GroupSelectingAdapter. A SelectionHolder is also told about each bind, each recycle and each
 * ordinary tap. Items holds UserBaseViewModel, and admin and user items get separate view types,
 * layouts and holders. In selection mode a tap toggles selection. Otherwise it passes the row to
 * the SelectionHolder and the item to the UsersViewModel's SetContentCommand. Only user rows get a
 * long-press handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using static AndroidX.RecyclerView.Widget.RecyclerView;
using Object = Java.Lang.Object;

namespace VALNOTEC.Config.Two.Android.Adapters
{
    public class UsersAdapter : GroupSelectingAdapter<UserBaseViewModel>
    {
        public const int UserIndex = 1;
        public const int AdminIndex = 2;

        private readonly UsersViewModel _usersViewModel;
        /// <summary>
        /// This holder receives every bind, every recycle and every tap made outside selection
        /// mode.
        /// </summary>
        private SelectionHolder _selectionHolder;

        public UsersAdapter(
            UsersViewModel usersViewModel,
            RecyclerView recyclerView,
            Action<RecyclerView> startSelecting)
            : base(recyclerView, startSelecting)
        {
            _usersViewModel = usersViewModel;
            _recyclerView = recyclerView;
            _selectionHolder = new SelectionHolder();
        }

        public void Add(UserBaseViewModel userBaseViewModel)
        {
            Items.Add(userBaseViewModel);
            NotifyDataSetChanged();
        }

        /// <summary>
        /// ICollection&lt;T&gt; is invariant, so separate overloads accept UserViewModel and
        /// AdminViewModel collections. A null collection is ignored. Otherwise Items is cleared and
        /// refilled in place rather than replaced.
        /// </summary>
        public void ChangeCollection(ICollection<UserViewModel> userViewModels)
        {
            if (userViewModels == null)
            {
                return;
            }

            Items.Clear();
            foreach (var userViewModel in userViewModels)
            {
                Items.Add(userViewModel);
            }

            NotifyDataSetChanged();
        }

        public void ChangeCollection(ICollection<AdminViewModel> userViewModels)
        {
            if (userViewModels == null)
            {
                return;
            }

            Items.Clear();
            foreach (var userViewModel in userViewModels)
            {
                Items.Add(userViewModel);
            }

            NotifyDataSetChanged();
        }

        public void Clear()
        {
            Items.Clear();
            NotifyDataSetChanged();
        }

        public UserBaseViewModel GetItem(int position)
        {
            return Items.ElementAt(position);
        }

        public override int GetItemViewType(int position)
        {
            var item = Items.ElementAt(position);
            // The admin check runs first, so an item that passes both checks is shown as an admin.
            if (item is AdminViewModel)
            {
                return AdminIndex;
            }

            if (item is UserViewModel)
            {
                return UserIndex;
            }

            // Any other item gets -1, which has no layout and no holder.
            return -1;
        }

        public override void OnBindViewHolder(ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            // The selection holder sees every bind before the item is handed to the row's holder.
            _selectionHolder.OnBindViewHolder(holder, position);

            if (holder is IBindableViewHolder bindableViewHolder)
            {
                var item = Items.ElementAt(position);
                bindableViewHolder.OnBindListItem(item);

                holder.ItemView.Click -= EditEvent;
                holder.ItemView.Click += EditEvent;

                // Long-press handlers go only on user rows, whether the holder is a UserViewHolder
                // itself or one wrapped in a GroupSelectingViewHolder; admin rows get no
                // long-press handler.
                if (holder is UserViewHolder || (holder is GroupSelectingViewHolder groupSelectingViewHolder && groupSelectingViewHolder.SubViewHolder is UserViewHolder))
                {
                    holder.ItemView.LongClick -= StartSelectingEvent;
                    holder.ItemView.LongClick += StartSelectingEvent;
                }
            }
        }

        public override void OnViewRecycled(Object holder)
        {
            base.OnViewRecycled(holder);

            // Recycled holders are also passed on to the selection holder, after the base
            // handling.
            _selectionHolder.OnViewRecycled(holder);
        }

        public override ViewHolder CreateViewHolder(View view, int viewType)
        {
            ViewHolder viewHolder = null;

            switch (viewType)
            {
                case UserIndex:
                    viewHolder = new UserViewHolder(view);
                    break;
                case AdminIndex:
                    viewHolder = new AdminViewHolder(view);
                    break;
            }

            return viewHolder;
        }

        public override int GetItemLayoutId(int viewType)
        {
            switch (viewType)
            {
                case UserIndex:
                    return Resource.Layout.ListItemUserView;
                case AdminIndex:
                    return Resource.Layout.ListItemAdmin;
            }

            return -1;
        }

        public override int ItemCount => Items.Count;

        private void EditEvent(object sender, EventArgs e)
        {
            var position = _recyclerView.GetChildAdapterPosition((View)sender);
            var item = Items.ElementAt(position);
            if (IsSelectingMode())
            {
                Select(position, (View)sender);
            }
            else if (FastClickLock.CanClick())
            {
                // Outside selection mode, the tapped row is passed to the selection holder before
                // the view model is asked to show the item.
                _selectionHolder.Select(sender, position);
                _usersViewModel.SetContentCommand(item);
            }
        }
    }
}
