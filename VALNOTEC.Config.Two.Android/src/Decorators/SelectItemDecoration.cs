/*
 * Item decoration that stores four public margin values, each starting at 4. Its drawing step
 * defers entirely to the base RecyclerView.ItemDecoration.
 */
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace VALNOTEC.Config.Two.Android.Decorators
{
    public class SelectItemDecoration : RecyclerView.ItemDecoration
    {
        private const int DefaultMargin = 4;

        public int LeftMargin { get; set; }

        public int RightMargin { get; set; }

        public int TopMargin { get; set; }

        public int BottomMargin { get; set; }

        public SelectItemDecoration()
        {
            LeftMargin = DefaultMargin;
            RightMargin = DefaultMargin;
            TopMargin = DefaultMargin;
            BottomMargin = DefaultMargin;
        }

        public override void OnDraw(Canvas c, RecyclerView parent, RecyclerView.State state)
        {
            base.OnDraw(c, parent, state);
        }
    }
}
