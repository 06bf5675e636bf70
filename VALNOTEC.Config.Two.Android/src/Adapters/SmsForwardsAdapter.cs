/*
 * Lists SMS forward entries in a RecyclerView, with group selection inherited from
 * GroupSelectingAdapter. All rows share one view type, which selects the ListItemSmsForward layout
 * and an SmsForwardViewHolder. Each bind passes the model to the holder and wires a tap and a long
 * press. While selection mode is on, a tap toggles the row's selection; otherwise it passes the
 * model to the edit command. Every member reads and writes the inherited Items collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.Models;
using static AndroidX.RecyclerView.Widget.RecyclerView;
using Object = Java.Lang.Object;

namespace VALNOTEC.Config.Two.Android.Adapters
{
    public class SmsForwardsAdapter : GroupSelectingAdapter<SmsForwardModel>
    {
        /// <summary>
        /// This is the view type of every SMS forward row; GetItemLayoutId and CreateViewHolder map
        /// it to the layout and to the holder.
        /// </summary>
        public const int SmsForwardIndex = 1;

        private readonly Action<object> _editSmsForwardCommand;

        public SmsForwardsAdapter(
            Action<object> editSmsForwardCommand,
            RecyclerView recyclerView,
            Action<RecyclerView> startSelecting)
            : base(recyclerView, startSelecting)
        {
            _editSmsForwardCommand = editSmsForwardCommand;
            // EditEvent uses this recycler view to find a tapped row's position.
            _recyclerView = recyclerView;
        }

        public void Add(SmsForwardModel smsForwardModel)
        {
            Items.Add(smsForwardModel);
            NotifyDataSetChanged();
        }

        /// <summary>
        /// A null collection is ignored; otherwise the models are appended.
        /// </summary>
        public void Add(ICollection<SmsForwardModel> smsForwardModels)
        {
            if (smsForwardModels == null)
            {
                return;
            }

            foreach (var smsForward in smsForwardModels)
            {
                Items.Add(smsForward);
            }

            NotifyDataSetChanged();
        }

        public void ChangeCollection(ICollection<SmsForwardModel> smsForwardModels)
        {
            // Items is replaced by the caller's collection, taken by reference.
            Items = smsForwardModels;
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            Items.Clear();
            NotifyDataSetChanged();
        }

        public SmsForwardModel GetItem(int position)
        {
            return Items.ElementAt(position);
        }

        public override int GetItemViewType(int position)
        {
            // Items holds SmsForwardModel, so any non-null element gives SmsForwardIndex and a
            // null element gives -1.
            if (Items.ElementAt(position) is SmsForwardModel)
            {
                return SmsForwardIndex;
            }

            return -1;
        }

        public override void OnBindViewHolder(ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            if (holder is IBindableViewHolder bindableViewHolder)
            {
                var item = Items.ElementAt(position);
                bindableViewHolder.OnBindListItem(item);

                // Detaching before attaching keeps one handler of each kind on a holder that is
                // bound many times.
                holder.ItemView.Click -= EditEvent;
                holder.ItemView.Click += EditEvent;

                // A long press is routed to the inherited StartSelectingEvent.
                holder.ItemView.LongClick -= StartSelectingEvent;
                holder.ItemView.LongClick += StartSelectingEvent;
            }
        }

        public override ViewHolder CreateViewHolder(View view, int viewType)
        {
            ViewHolder viewHolder = null;

            switch (viewType)
            {
                case SmsForwardIndex:
                    viewHolder = new SmsForwardViewHolder(view);
                    break;
            }

            // Any view type other than SmsForwardIndex leaves the holder null.
            return viewHolder;
        }

        public override int GetItemLayoutId(int viewType)
        {
            switch (viewType)
            {
                case SmsForwardIndex:
                    return Resource.Layout.ListItemSmsForward;
            }

            return -1;
        }

        public override int ItemCount => Items.Count;

        private void EditEvent(object sender, EventArgs e)
        {
            var position = _recyclerView.GetChildAdapterPosition((View)sender);
            var item = Items.ElementAt(position);
            // In selection mode a tap only changes the selection; FastClickLock is checked only on
            // the way to the editor.
            if (IsSelectingMode())
            {
                Select(position, (View)sender);
            }
            else if (FastClickLock.CanClick())
            {
                _editSmsForwardCommand.Invoke((SmsForwardModel)item);
            }
        }
    }
}
