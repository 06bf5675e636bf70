/*
 * Feeds a RecyclerView with SMS custom message models on top of GroupSelectingAdapter, which holds
 * the Items collection, the recycler reference and the selection state. Add, ChangeCollection and
 * Clear each change Items and then call NotifyDataSetChanged, so every row is bound again. On
 * binding, each row gets a tap handler and a long-press handler. The tap handler either toggles
 * selection, when the base class reports selection mode, or passes the message to the edit
 * callback. The long-press handler comes from the base class and starts selecting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.Models;

namespace VALNOTEC.Config.Two.Android.Adapters
{
    public class SmsCustomMessageAdapter : GroupSelectingAdapter<SmsCustomMessageModel>
    {
        /// <summary>
        /// View type returned for every non-null message. GetItemLayoutId and CreateViewHolder both
        /// key on it, so a new row type needs its own constant in all three places.
        /// </summary>
        public const int SmsCustomMessageIndex = 1;
        private readonly Action<object> _editSmsCustomMessageCommand;

        public SmsCustomMessageAdapter(Action<object> editSmsCustomMessageCommand, RecyclerView recyclerView, Action<RecyclerView> startSelecting) : base(recyclerView, startSelecting)
        {
            _editSmsCustomMessageCommand = editSmsCustomMessageCommand;
            // _recyclerView is a base-class member. EditEvent needs it to turn a tapped row view
            // back into an adapter position.
            _recyclerView = recyclerView;
        }

        public void Add(SmsCustomMessageModel smsCustomMessageModel)
        {
            Items.Add(smsCustomMessageModel);
            NotifyDataSetChanged();
        }

        public void ChangeCollection(ICollection<SmsCustomMessageModel> smsCustomMessageModels)
        {
            Items = smsCustomMessageModels;
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            Items.Clear();
            NotifyDataSetChanged();
        }

        public SmsCustomMessageModel GetItem(int position)
        {
            return Items.ElementAt(position);
        }

        public override int GetItemViewType(int position)
        {
            SmsCustomMessageModel smsCustomMessage = Items.ElementAt(position);
            if (smsCustomMessage != null)
                return SmsCustomMessageIndex;
            return -1;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);
            if (holder is IBindableViewHolder viewHolder)
            {
                var smsCustomMessage = Items.ElementAt(position);
                viewHolder.OnBindListItem(smsCustomMessage);
                // Each handler is removed before it is added, so a row view that is recycled and
                // bound again keeps exactly one handler per event. Removing a handler that was
                // never attached does nothing.
                holder.ItemView.Click -= EditEvent;
                holder.ItemView.Click += EditEvent;
                holder.ItemView.LongClick -= StartSelectingEvent;
                holder.ItemView.LongClick += StartSelectingEvent;
            }
        }

        public override RecyclerView.ViewHolder CreateViewHolder(View view, int viewType)
        {
            RecyclerView.ViewHolder viewHolder = null;
            if (viewType == SmsCustomMessageIndex)
                viewHolder = new SmsCustomMessageViewHolder(view);
            return viewHolder;
        }

        public override int GetItemLayoutId(int viewType)
        {
            if (viewType == SmsCustomMessageIndex)
                return Resource.Layout.item_sms_custom_message;
            return -1;
        }

        public override int ItemCount => Items.Count;

        private void EditEvent(object sender, EventArgs e)
        {
            var position = _recyclerView.GetChildAdapterPosition((View)sender);
            var smsCustomMessage = Items.ElementAt(position);
            if (IsSelectingMode())
            {
                Select(position, (View)sender);
                return;
            }

            if (!FastClickLock.CanClick())
            {
                return;
            }

            _editSmsCustomMessageCommand(smsCustomMessage);
        }
    }
}
