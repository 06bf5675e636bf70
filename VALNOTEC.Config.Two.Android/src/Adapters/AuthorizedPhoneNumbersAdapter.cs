/*
 * Feeds AuthorizedPhoneNumberModel items to a RecyclerView that supports group selection. It gives
 * every non-null item the single view type AuthorizedPhoneNumberIndex, builds
 * AuthorizedPhoneNumberViewHolder rows from the CommonAuthorizedPhoneNumber layout, and wires each
 * row's click and long click. In the base class's selecting mode, a click toggles the selection of
 * that row. Otherwise it runs the edit callback with the row's model, but only when FastClickLock
 * allows a click. Every change to the list calls NotifyDataSetChanged, which redraws all rows.
 */
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.Models;
using MvvmCross;
using System;
using System.Collections.Generic;
using System.Linq;
using Application.Core.MvvmApp.Services;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;

namespace VALNOTEC.Config.Two.Android.Adapters
{
    public class AuthorizedPhoneNumbersAdapter : GroupSelectingAdapter<AuthorizedPhoneNumberModel>
    {
        public const int AuthorizedPhoneNumberIndex = 1;

        /// <summary>
        /// Called with the clicked AuthorizedPhoneNumberModel when a row is tapped outside
        /// selecting mode.
        /// </summary>
        private readonly Action<object> _editAuthorizedPhoneNumberCommand;

        public AuthorizedPhoneNumbersAdapter(Action<object> editAuthorizedPhoneNumberCommand, RecyclerView recyclerView, Action<RecyclerView> startSelecting) : base(recyclerView, startSelecting)
        {
            _editAuthorizedPhoneNumberCommand = editAuthorizedPhoneNumberCommand;

            // EditEvent uses this to map the clicked view back to its adapter position.
            _recyclerView = recyclerView;
        }

        public void Add(AuthorizedPhoneNumberModel authorizedPhoneNumberModel)
        {
            Items.Add(authorizedPhoneNumberModel);
            NotifyDataSetChanged();
        }

        public void Add(ICollection<AuthorizedPhoneNumberModel> authorizedPhoneNumberModels)
        {
            if (authorizedPhoneNumberModels == null)
            {
                return;
            }

            foreach (var authorizedPhoneNumber in authorizedPhoneNumberModels)
            {
                Items.Add(authorizedPhoneNumber);
            }

            NotifyDataSetChanged();
        }

        public void ChangeCollection(ICollection<AuthorizedPhoneNumberModel> authorizedPhoneNumberModels)
        {
            // The adapter keeps the passed collection itself, so later Add and Clear calls change
            // that same caller-owned collection.
            Items = authorizedPhoneNumberModels;
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            Items.Clear();
            NotifyDataSetChanged();
        }

        public AuthorizedPhoneNumberModel GetItem(int position)
        {
            // ElementAt walks the collection when it is not an IList, so lookups cost up to one
            // pass per call.
            return Items.ElementAt(position);
        }

        public override int GetItemViewType(int position)
        {
            var item = Items.ElementAt(position);

            if (item != null)
            {
                return AuthorizedPhoneNumberIndex;
            }

            // A null item gets -1, for which CreateViewHolder returns null and GetItemLayoutId
            // returns -1.
            return -1;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            if (holder is IBindableViewHolder bindableViewHolder)
            {
                var authorizedPhoneNumberModel = Items.ElementAt(position);
                bindableViewHolder.OnBindListItem(authorizedPhoneNumberModel);

                // Removing before adding keeps a recycled row at one subscription per event,
                // however many times it is bound.
                holder.ItemView.Click -= EditEvent;
                holder.ItemView.Click += EditEvent;

                holder.ItemView.LongClick -= StartSelectingEvent;
                holder.ItemView.LongClick += StartSelectingEvent;
            }
        }

        public override RecyclerView.ViewHolder CreateViewHolder(View view, int viewType)
        {
            RecyclerView.ViewHolder viewHolder = null;

            if (viewType == AuthorizedPhoneNumberIndex)
            {
                viewHolder = new AuthorizedPhoneNumberViewHolder(view);
            }

            return viewHolder;
        }

        public override int GetItemLayoutId(int viewType)
        {
            if (viewType == AuthorizedPhoneNumberIndex)
            {
                return Resource.Layout.CommonAuthorizedPhoneNumber;
            }

            return -1;
        }

        public override int ItemCount => Items.Count;

        private void EditEvent(object sender, EventArgs e)
        {
            // The position comes from the clicked view at click time, not from bind time, so it
            // stays right after items move.
            var position = _recyclerView.GetChildAdapterPosition((View)sender);
            var item = Items.ElementAt(position);

            if (IsSelectingMode())
            {
                Select(position, (View)sender);
            }
            else
            {
                if (!FastClickLock.CanClick())
                {
                    return;
                }

                _editAuthorizedPhoneNumberCommand(item);
            }
        }
    }
}
