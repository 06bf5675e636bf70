/*
 * Draws a drawable divider between RecyclerView rows. Orientation comes from the
 * LinearLayoutManager, with Vertical as the default for any other layout manager. GetItemOffsets
 * reserves space after each visible item: one pixel below in vertical lists, or the divider's
 * width to the right in horizontal ones. OnDraw then paints the divider in that gap. An item
 * counts as visible by its DataContainer child when it has one, else by the item view itself.
 * Hidden rows get no offset, and in vertical lists they also get no divider.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using AndroidX.Core.Content.Resources;
using AndroidX.RecyclerView.Widget;
using Java.Interop;

namespace VALNOTEC.Config.Two.Android.Decorators
{
    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        private readonly Drawable _divider;

        public DividerItemDecoration(Context context)
        {
            // Loaded once with the context's theme; every item offset and every drawn divider uses
            // this single drawable instance.
            _divider = ResourcesCompat.GetDrawable(context.Resources, Resource.Drawable.CommonListDivider, context.Theme);
        }
        
        public override void OnDraw(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            base.OnDraw(c, parent, state);

            if (GetOrientation(parent) == LinearLayoutManager.Vertical)
            {
                DrawVertical(c, parent);
            }
            else
            {
                DrawHorizontal(c, parent);
            }
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            // A hidden item keeps whatever offsets outRect already holds, so it takes up no extra
            // divider space.
            if (!IsVisible(view))
            {
                return;
            }

            base.GetItemOffsets(outRect, view, parent, state);

            if (GetOrientation(parent) == LinearLayoutManager.Vertical)
            {
                outRect.Set(0, 0, 0, 1);
            }
            else
            {
                outRect.Set(0, 0, _divider.IntrinsicWidth, 0);
            }
        }

        private void DrawVertical(Canvas c, RecyclerView parent)
        {
            var left = parent.PaddingLeft;
            var right = parent.Width - parent.PaddingRight;
            var parentTop = parent.PaddingTop;
            var parentBottom = parent.Height - parent.PaddingBottom;

            var childCount = parent.ChildCount;
            var wasHidden = false;
            // Walks children from last to first, so the first visible child met is the bottom-most
            // one on screen.
            for (int i = childCount - 1; i >= 0; i--)
            {
                var child = parent.GetChildAt(i);
                var layoutParams = child.LayoutParameters.JavaCast<RecyclerView.LayoutParams>();

                if (!IsVisible(child))
                {
                    // Each pass lowers the stored height of a hidden child by the divider's
                    // height.
                    layoutParams.Height = layoutParams.Height - _divider.IntrinsicHeight;
                    continue;
                }

                // The bottom-most visible child is skipped, so no divider is drawn under the last
                // visible row.
                if (!wasHidden)
                {
                    wasHidden = true;
                    continue;
                }

                // Both values are clamped to the padded area; for example, with PaddingTop 8 and a
                // child whose bottom plus margin is 4, the divider starts at 8.
                var top = System.Math.Max(parentTop, child.Bottom + layoutParams.BottomMargin);
                var bottom = System.Math.Min(parentBottom, top + _divider.IntrinsicHeight);

                _divider.SetBounds(left, top, right, bottom);
                _divider.Draw(c);
            }
        }

        private bool IsVisible(View view)
        {
            var dataContainer = view.FindViewById(Resource.Id.DataContainer);
            if (dataContainer != null)
            {
                return dataContainer.Visibility == ViewStates.Visible;
            }

            return view.Visibility == ViewStates.Visible;
        }

        private void DrawHorizontal(Canvas c, RecyclerView parent)
        {
            var top = parent.PaddingTop + 1;
            var bottom = parent.Height - parent.PaddingBottom - 1;
            var left = parent.PaddingLeft;
            var right = parent.Width - parent.PaddingRight;

            var childCount = parent.ChildCount;
            // Stops one short of the child count, so the last laid-out child gets no divider after
            // it.
            for (var i = 0; i < childCount - 1; i++)
            {
                var child = parent.GetChildAt(i);
                var layoutParams = child.LayoutParameters.JavaCast<RecyclerView.LayoutParams>();
                var currentLeft = System.Math.Max(left, child.Right + layoutParams.RightMargin);
                var currentRight = System.Math.Min(right, currentLeft + _divider.IntrinsicHeight);
                _divider.SetBounds(currentLeft, top, currentRight, bottom);
                _divider.Draw(c);
            }
        }

        /// <summary>
        /// Any layout manager that is not a LinearLayoutManager is treated as vertical.
        /// </summary>
        private int GetOrientation(RecyclerView parent)
        {
            if (parent.GetLayoutManager() is LinearLayoutManager)
            {
                return ((LinearLayoutManager) parent.GetLayoutManager()).Orientation;
            }
            return LinearLayoutManager.Vertical;
        }
    }
}
