/*
 * Keeps the fast-scroll bar of FastScrollRecyclerView permanently shown. It reports fast scrolling
 * as always enabled and replaces HideScrollBar with an empty method, so the base class's hide step
 * does nothing. The four constructors pass straight to the base. The IntPtr/JniHandleOwnership one
 * is the form Xamarin.Android uses when wrapping an existing Java instance.
 */
using System;

using Android.Content;
using Android.Media;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using SyviZo.FastScrollRecyclerViewLib;

namespace VALNOTEC.Config.Two.Android.Controls
{
    public class AlwaysVisibleFastScrollRecyclerView : FastScrollRecyclerView
    {
        public AlwaysVisibleFastScrollRecyclerView(Context context) : base(context)
        {
        }

        public AlwaysVisibleFastScrollRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public AlwaysVisibleFastScrollRecyclerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected AlwaysVisibleFastScrollRecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override bool IsFastScrollAlwaysEnabled => true;

        protected override void HideScrollBar()
        {

        }
    }
}
