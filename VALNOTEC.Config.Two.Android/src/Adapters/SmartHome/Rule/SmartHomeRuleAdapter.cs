/*
 * Lists smart home rule view models in a RecyclerView and passes a tapped rule to its
 * SmartHomeRulesViewModel when the list is not in selecting mode. Items change through Add,
 * ChangeCollection or Clear, and each is followed by a full NotifyDataSetChanged. For each row,
 * GetItemViewType picks the view type, GetItemLayoutId and CreateViewHolder build a
 * SmartHomeRuleViewHolder, and OnBindViewHolder binds the item and attaches the click and
 * long-click handlers. SelectionHolder is kept in step with every bind and recycle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.SmartHome.Rule.ViewHolders;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;

namespace VALNOTEC.Config.Two.Android.Adapters.SmartHome.Rule
{
    public class SmartHomeRuleAdapter : GroupSelectingAdapter<SmartHomeRuleViewModel>
    {
        public const int RuleIndex = 1;

        SelectionHolder _selectionHolder;
        /// <summary>
        /// Receives the tapped rule through SetContentCommand and is set only in the constructor.
        /// </summary>
        readonly SmartHomeRulesViewModel _smartHomeRuleViewModel;

        public SmartHomeRuleAdapter(SmartHomeRulesViewModel smartHomeRuleViewModel, RecyclerView recyclerView, System.Action<RecyclerView> startSelecting) : 
            base(recyclerView, startSelecting)
        {
            _smartHomeRuleViewModel = smartHomeRuleViewModel;
            _recyclerView = recyclerView;
            _selectionHolder = new SelectionHolder();
        }

        public void Add(SmartHomeRuleViewModel smartHomeRuleViewModel)
        {
            Items.Add(smartHomeRuleViewModel);
            NotifyDataSetChanged();
        }

        public void ChangeCollection(ICollection<SmartHomeRuleViewModel> smartHomeRuleViewModels)
        {
            // Replaces the whole item set, so every row is redrawn, not just the changed ones.
            Items = smartHomeRuleViewModels;
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            Items.Clear();
            NotifyDataSetChanged();
        }

        public SmartHomeRuleViewModel GetItem(int position)
        {
            // ElementAt throws ArgumentOutOfRangeException for a position outside the list.
            return Items.ElementAt(position);
        }

        public override int GetItemViewType(int position)
        {
            switch (Items.ElementAt(position))
            {
                // Null entries do not match this pattern and fall through to -1, which yields no
                // layout and no holder.
                case SmartHomeRuleViewModel _:
                    return RuleIndex;
                default:
                    return -1;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            base.OnBindViewHolder(holder, position);

            // Called before the holder type check, so SelectionHolder sees every bound row, even
            // one that is not an IBindableViewHolder.
            _selectionHolder.OnBindViewHolder(holder, position);

            if (!(holder is IBindableViewHolder bindableViewHolder))
            {
                return;
            }

            var item = Items.ElementAt(position);
            bindableViewHolder.OnBindListItem(item);

            // Each bind first removes the handlers it may have added on an earlier bind of this
            // recycled view, so one tap fires EditEvent once.
            holder.ItemView.Click -= EditEvent;
            holder.ItemView.Click += EditEvent;
            holder.ItemView.LongClick -= StartSelectingEvent;
            holder.ItemView.LongClick += StartSelectingEvent;
        }

        public override void OnViewRecycled(Java.Lang.Object holder)
        {
            base.OnViewRecycled(holder);
            // Recycles are forwarded to SelectionHolder just as binds are.
            _selectionHolder.OnViewRecycled(holder);
        }

        public override RecyclerView.ViewHolder CreateViewHolder(View view, int viewType)
        {
            RecyclerView.ViewHolder viewHolder = null;

            if (viewType == RuleIndex)
            {
                viewHolder = new SmartHomeRuleViewHolder(view);
            }

            return viewHolder;
        }

        public override int GetItemLayoutId(int viewType)
        {
            return viewType switch
            {
                RuleIndex => Resource.Layout.x_smart_home_rule,
                _ => -1
            };
        }

        public override int ItemCount => Items.Count;

        private void EditEvent(object sender, EventArgs e)
        {
            // A view that is no longer attached gives -1, and the tap is then ignored.
            int position = _recyclerView.GetChildAdapterPosition((View)sender);
            if (position < 0)
            {
                return;
            }
            var item = Items.ElementAt(position);

            // While selecting, a tap only changes the selection and never reaches
            // SetContentCommand.
            if (IsSelectingMode())
            {
                Select(position, (View)sender);
                return;
            }

            if (!FastClickLock.CanClick())
            {
                return;
            }

            // The row is marked in SelectionHolder before the view model is given the rule.
            _selectionHolder.Select(sender, position);
            _smartHomeRuleViewModel.SetContentCommand(item);
        }
    }
}
