// Stand-in for the Flexbox layout binding (Xamarin FlexboxLayout, namespace Android.Flexbox): a layout manager that
// keeps its flex settings. Items are laid out by the RecyclerView stand-in, which does no measuring.
using System;
using Android.Content;
using Android.Runtime;
using AndroidX.RecyclerView.Widget;

namespace Android.Flexbox
{
    public static class FlexDirection
    {
        public const int Row = 0;
        public const int RowReverse = 1;
        public const int Column = 2;
        public const int ColumnReverse = 3;
    }

    public static class FlexWrap
    {
        public const int NoWrap = 0;
        public const int Wrap = 1;
        public const int WrapReverse = 2;
    }

    public static class JustifyContent
    {
        public const int FlexStart = 0;
        public const int FlexEnd = 1;
        public const int Center = 2;
        public const int SpaceBetween = 3;
        public const int SpaceAround = 4;
        public const int SpaceEvenly = 5;
    }

    public static class AlignItems
    {
        public const int FlexStart = 0;
        public const int FlexEnd = 1;
        public const int Center = 2;
        public const int Baseline = 3;
        public const int Stretch = 4;
    }

    public class FlexboxLayoutManager : RecyclerView.LayoutManager
    {
        public FlexboxLayoutManager(Context context)
            : this(context, Flexbox.FlexDirection.Row, Flexbox.FlexWrap.Wrap)
        {
        }

        public FlexboxLayoutManager(Context context, int flexDirection)
            : this(context, flexDirection, Flexbox.FlexWrap.Wrap)
        {
        }

        public FlexboxLayoutManager(Context context, int flexDirection, int flexWrap)
        {
            Context = context;
            FlexDirection = flexDirection;
            FlexWrap = flexWrap;
        }

        protected FlexboxLayoutManager(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Context Context { get; }
        /// <summary>
        /// Setting the direction here only stores the number, unlike the library, whose setter
        /// removes the laid-out views and requests a new layout when the value changes.
        /// </summary>
        public virtual int FlexDirection { get; set; }
        public virtual int FlexWrap { get; set; }
        public virtual int JustifyContent { get; set; } = Flexbox.JustifyContent.FlexStart;
        public virtual int AlignItems { get; set; } = Flexbox.AlignItems.Stretch;
    }
}
