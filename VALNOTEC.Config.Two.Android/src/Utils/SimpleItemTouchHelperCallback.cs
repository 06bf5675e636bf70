/*
 * Connects an ItemTouchHelper to an adapter that implements IItemTouchHelperAdapter. It decides
 * which drag and swipe directions each row allows and forwards moves and dismissals to that
 * adapter. During a swipe it slides and fades the row itself. When a drag or swipe starts it tells
 * IItemTouchHelperViewHolder rows, and when the gesture ends ClearView restores full opacity and
 * tells them again. Long-press dragging starts enabled and swiping starts disabled. Both can be
 * switched at run time with their setters.
 */
using System;
using Android.Graphics;
using Android.Util;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using AndroidX.RecyclerView.Widget;

namespace VALNOTEC.Config.Two.Android.Utils
{
    public class SimpleItemTouchHelperCallback : ItemTouchHelper.Callback
    {
        /// <summary>
        /// Public and static, so a change here affects the reset alpha of every instance.
        /// </summary>
        public static float AlphaFull = 1.0f;
        private readonly IItemTouchHelperAdapter _adapter;

        private bool _dragEnabled = true;
        /// <summary>
        /// Also read by GetMovementFlags, so toggling it changes the allowed directions as well as
        /// whether ItemTouchHelper starts swipes from touches.
        /// </summary>
        private bool _swipeEnabled;

        public SimpleItemTouchHelperCallback(IItemTouchHelperAdapter adapter)
        {
            _adapter = adapter;
        }

        public override bool IsLongPressDragEnabled => _dragEnabled;

        public void SetLongPressDragEnabled(bool longPressDragEnabled)
        {
            _dragEnabled = longPressDragEnabled;
        }

        public override bool IsItemViewSwipeEnabled => _swipeEnabled;

        public void SetItemViewSwipeEnabled(bool itemViewSwipeEnabled)
        {
            _swipeEnabled = itemViewSwipeEnabled;
        }

        public override int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            var dragFlags = 0;
            var swipeFlags = 0;

            // Grids allow dragging in all four directions and no swiping.
            if (recyclerView.GetLayoutManager() is GridLayoutManager)
            {
                dragFlags = ItemTouchHelper.Up | ItemTouchHelper.Down | ItemTouchHelper.Left | ItemTouchHelper.Right;
            }
            else
            {
                // In a linear list, swipe mode allows only left and right swipes and no dragging
                // at all.
                if (_swipeEnabled)
                {
                    swipeFlags = ItemTouchHelper.Left | ItemTouchHelper.Right;
                }
                else
                {
                    dragFlags = ItemTouchHelper.Up | ItemTouchHelper.Down;
                    // Start/End swipe flags are set, but ItemTouchHelper does not start a swipe
                    // from touch while IsItemViewSwipeEnabled is false.
                    swipeFlags = ItemTouchHelper.Start | ItemTouchHelper.End;
                }
            }

            return MakeMovementFlags(dragFlags, swipeFlags);
        }

        public override bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder source, RecyclerView.ViewHolder target)
        {
            // Rows of different view types are never swapped; returning false tells
            // ItemTouchHelper the move did not happen.
            if (source.ItemViewType != target.ItemViewType)
            {
                return false;
            }

            return _adapter.OnItemMove(source.AdapterPosition, target.AdapterPosition);
        }

        public override void OnSwiped(RecyclerView.ViewHolder viewHolder, int i)
        {
            _adapter.OnItemDismiss(viewHolder.AdapterPosition);
        }

        public override void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
        {
            if (actionState == ItemTouchHelper.ActionStateSwipe)
            {
                // Fades linearly with distance; for example, a 400-pixel-wide row swiped 100
                // pixels either way gets alpha 1 - 100/400 = 0.75.
                var alpha = AlphaFull - Math.Abs(dX) / viewHolder.ItemView.Width;
                viewHolder.ItemView.Alpha = alpha;
                viewHolder.ItemView.TranslationX = dX;
            }
            else
            {
                base.OnChildDraw(c, recyclerView, viewHolder, dX, dY, actionState, isCurrentlyActive);
            }
        }

        public override void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState)
        {
            // Only the start of a drag or swipe notifies the holder; the idle state is handled in
            // ClearView.
            if (actionState != ItemTouchHelper.ActionStateIdle)
            {
                if (viewHolder is IItemTouchHelperViewHolder)
                {
                    var itemViewHolder = (IItemTouchHelperViewHolder)viewHolder;
                    itemViewHolder.OnItemSelected();
                }
            }

            base.OnSelectedChanged(viewHolder, actionState);
        }

        public override void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
        {
            base.ClearView(recyclerView, viewHolder);

            // Restores the opacity that OnChildDraw lowered during a swipe, so recycled rows do
            // not stay faded.
            viewHolder.ItemView.Alpha = AlphaFull;

            if (viewHolder is IItemTouchHelperViewHolder)
            {
                var itemViewHolder = (IItemTouchHelperViewHolder)viewHolder;
                itemViewHolder.OnItemClear();
            }
        }
    }
}
