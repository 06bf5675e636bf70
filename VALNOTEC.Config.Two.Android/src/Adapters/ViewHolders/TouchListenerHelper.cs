/*
 * Starts a drag for one list row as soon as a finger touches down on the view this listener is
 * attached to.
 */
using Android.Runtime;
using Android.Views;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders
{
    [Preserve(AllMembers = true)]
    public class TouchListenerHelper : Java.Lang.Object, View.IOnTouchListener
    {
        private readonly RecyclerView.ViewHolder _itemHolder;
        private readonly IOnStartDragListener _mDragStartListener;

        public TouchListenerHelper(RecyclerView.ViewHolder holder,
            IOnStartDragListener mDragStartListener)
        {
            _itemHolder = holder;
            _mDragStartListener = mDragStartListener;
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            if (e.Action == MotionEventActions.Down)
            {
                _mDragStartListener.OnStartDrag(_itemHolder);
            }

            // Returning false leaves the touch unconsumed, so the view's own click and long-press
            // handling still runs.
            return false;
        }
    }
}
