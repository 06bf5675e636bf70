/*
 * Item decoration that gives every item the same configurable spacing on all four sides. Each side
 * starts at 4 and can be changed through its property.
 */
using Android.Graphics;
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace VALNOTEC.Config.Two.Android.Decorators
{
    public class MarginItemDecoration : RecyclerView.ItemDecoration
    {
        private const int DefaultMargin = 4;

        public int LeftMargin { get; set; }

        public int RightMargin { get; set; }

        public int TopMargin { get; set; }

        public int BottomMargin { get; set; }

        public MarginItemDecoration()
        {
            LeftMargin = DefaultMargin;
            RightMargin = DefaultMargin;
            TopMargin = DefaultMargin;
            BottomMargin = DefaultMargin;
        }

        public override void GetItemOffsets(Rect outRect, View view, RecyclerView parent, RecyclerView.State state)
        {
            base.GetItemOffsets(outRect, view, parent, state);
            // Overwrites whatever the base set, so each item gets exactly these four offsets;
            // adjacent items add up, e.g. 4 bottom plus 4 top gives 8 between rows.
            outRect.Set(LeftMargin, TopMargin, RightMargin, BottomMargin);
        }
    }
}
