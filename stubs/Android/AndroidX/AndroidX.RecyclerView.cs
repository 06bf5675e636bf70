// Stand-in for AndroidX RecyclerView (Xamarin.AndroidX.RecyclerView): a managed list view. When an adapter is set
// or notifies a change, the view asks it for one view holder per item (OnCreateViewHolder, reusing holders of the
// same view type by position), binds it (OnBindViewHolder) and holds the item views as its children; holders that
// are dropped go to OnViewRecycled. No scrolling or drawing: decorations are only called from Draw.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    [Register("androidx/recyclerview/widget/RecyclerView", DoNotGenerateAcw = true)]
    public class RecyclerView : ViewGroup
    {
        public const int NoPosition = -1;
        public const long NoId = -1;
        public const int Horizontal = 0;
        public const int Vertical = 1;

        private readonly List<ViewHolder> _holders = new List<ViewHolder>();
        private readonly List<ItemDecoration> _decorations = new List<ItemDecoration>();
        private readonly List<IOnItemTouchListener> _touchListeners = new List<IOnItemTouchListener>();
        private Adapter _adapter;
        private LayoutManager _layoutManager;
        private bool _populating;

        public RecyclerView(Context context)
            : base(context)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public RecyclerView(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public bool HasFixedSize { get; set; }
        public bool NestedScrollingEnabled { get; set; } = true;
        public int ScrolledToPosition { get; private set; } = NoPosition;
        public int ItemDecorationCount => _decorations.Count;

        public virtual void SetAdapter(Adapter adapter)
        {
            if (_adapter != null)
            {
                RecycleFrom(0);
                _adapter.Detach(this);
            }
            _adapter = adapter;
            _adapter?.Attach(this);
            Populate();
        }

        public Adapter GetAdapter() => _adapter;

        public virtual void SetLayoutManager(LayoutManager layout)
        {
            // A layout manager already attached to another RecyclerView is simply taken over here,
            // where AndroidX throws IllegalArgumentException.
            _layoutManager = layout;
            if (layout != null)
                layout.RecyclerView = this;
        }

        public LayoutManager GetLayoutManager() => _layoutManager;

        public virtual void AddItemDecoration(ItemDecoration decor) => _decorations.Add(decor);

        public virtual void AddItemDecoration(ItemDecoration decor, int index) => _decorations.Insert(index < 0 ? _decorations.Count : index, decor);

        public virtual void RemoveItemDecoration(ItemDecoration decor) => _decorations.Remove(decor);

        public ItemDecoration GetItemDecorationAt(int index) => _decorations[index];

        public virtual void AddOnItemTouchListener(IOnItemTouchListener listener) => _touchListeners.Add(listener);

        public virtual void RemoveOnItemTouchListener(IOnItemTouchListener listener) => _touchListeners.Remove(listener);

        /// <summary>
        /// Only records the position and nothing moves, unlike AndroidX, which hands the position
        /// to its layout manager to scroll.
        /// </summary>
        public virtual void ScrollToPosition(int position) => ScrolledToPosition = position;

        public virtual void SmoothScrollToPosition(int position) => ScrolledToPosition = position;

        public ViewHolder GetChildViewHolder(View child) => _holders.Find(h => h.ItemView == child);

        public int GetChildAdapterPosition(View child) => GetChildViewHolder(child)?.AdapterPosition ?? NoPosition;

        public int GetChildLayoutPosition(View child) => GetChildViewHolder(child)?.LayoutPosition ?? NoPosition;

        /// <summary>
        /// Every item keeps a holder here, so any position from 0 to ItemCount - 1 finds one.
        /// AndroidX finds only holders of items that are currently laid out as children.
        /// </summary>
        public ViewHolder FindViewHolderForAdapterPosition(int position) => position >= 0 && position < _holders.Count ? _holders[position] : null;

        public ViewHolder FindViewHolderForLayoutPosition(int position) => FindViewHolderForAdapterPosition(position);

        /// <summary>
        /// Always null in this stub; AndroidX returns the child whose bounds contain the point.
        /// </summary>
        public View FindChildViewUnder(float x, float y) => null;

        public override bool DispatchTouchEvent(MotionEvent e)
        {
            // Each event here asks every listener's OnInterceptTouchEvent anew. AndroidX keeps
            // sending OnTouchEvent to the listener that intercepted until the gesture ends.
            foreach (var listener in _touchListeners.ToArray())
            {
                if (listener.OnInterceptTouchEvent(this, e))
                {
                    listener.OnTouchEvent(this, e);
                    return true;
                }
            }
            return base.DispatchTouchEvent(e);
        }

        public override void Draw(Canvas canvas)
        {
            var state = new State(_adapter?.ItemCount ?? 0);
            foreach (var decoration in _decorations)
                decoration.OnDraw(canvas, this, state);
            base.Draw(canvas);
            foreach (var decoration in _decorations)
                decoration.OnDrawOver(canvas, this, state);
        }

        /// <summary>Builds the item views: reuses the holder at each position when its view type matches, else makes a new one.</summary>
        internal void Populate()
        {
            if (_populating)
                throw new Java.Lang.IllegalStateException("Cannot call this method while RecyclerView is computing a layout or scrolling");
            _populating = true;
            try
            {
                PopulateOnce();
            }
            finally
            {
                _populating = false;
            }
        }

        private void PopulateOnce()
        {
            var count = _adapter?.ItemCount ?? 0;
            for (var position = 0; position < count; position++)
            {
                var viewType = _adapter.GetItemViewType(position);
                ViewHolder holder = null;
                if (position < _holders.Count && _holders[position].ItemViewType == viewType)
                {
                    holder = _holders[position];
                }
                else
                {
                    if (position < _holders.Count)
                        Recycle(position);
                    holder = _adapter.CreateViewHolder(this, viewType);
                    _holders.Insert(position, holder);
                }
                _adapter.BindViewHolder(holder, position);
                if (holder.ItemView != null && GetChildAt(position) != holder.ItemView)
                {
                    if (!(holder.ItemView.LayoutParameters is LayoutParams))
                    {
                        holder.ItemView.LayoutParameters = holder.ItemView.LayoutParameters == null
                            ? new LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent)
                            : new LayoutParams(holder.ItemView.LayoutParameters);
                    }
                    AddView(holder.ItemView, position);
                }
            }
            RecycleFrom(count);
        }

        /// <summary>Rebinds one item in place (NotifyItemChanged); a missing holder rebuilds the list.</summary>
        internal void Rebind(int position)
        {
            if (position >= 0 && position < _holders.Count && position < (_adapter?.ItemCount ?? 0)
                && _holders[position].ItemViewType == _adapter.GetItemViewType(position))
            {
                _adapter.BindViewHolder(_holders[position], position);
                return;
            }
            Populate();
        }

        private void RecycleFrom(int start)
        {
            while (_holders.Count > start)
                Recycle(_holders.Count - 1);
        }

        private void Recycle(int index)
        {
            var holder = _holders[index];
            _holders.RemoveAt(index);
            if (holder.ItemView != null && holder.ItemView.Parent == this)
                RemoveView(holder.ItemView);
            holder.Position = NoPosition;
            _adapter?.OnViewRecycled(holder);
        }

        public abstract class Adapter : Java.Lang.Object
        {
            private readonly List<RecyclerView> _recyclerViews = new List<RecyclerView>();

            protected Adapter()
            {
            }

            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer)
                : base(javaReference, transfer)
            {
            }

            public abstract int ItemCount { get; }

            public bool HasStableIds { get; private set; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);

            public abstract void OnBindViewHolder(ViewHolder holder, int position);

            public virtual void OnBindViewHolder(ViewHolder holder, int position, IList<Java.Lang.Object> payloads) => OnBindViewHolder(holder, position);

            public virtual int GetItemViewType(int position) => 0;

            public virtual long GetItemId(int position) => NoId;

            public virtual void OnViewRecycled(Java.Lang.Object holder)
            {
            }

            public virtual void OnAttachedToRecyclerView(RecyclerView recyclerView)
            {
            }

            public virtual void OnDetachedFromRecyclerView(RecyclerView recyclerView)
            {
            }

            /// <summary>
            /// No check is made here; AndroidX throws IllegalStateException if the adapter already
            /// has registered observers, such as an attached RecyclerView.
            /// </summary>
            public void SetHasStableIds(bool hasStableIds) => HasStableIds = hasStableIds;

            public ViewHolder CreateViewHolder(ViewGroup parent, int viewType)
            {
                var holder = OnCreateViewHolder(parent, viewType);
                holder.ItemViewType = viewType;
                return holder;
            }

            public void BindViewHolder(ViewHolder holder, int position)
            {
                holder.Position = position;
                holder.ItemId = HasStableIds ? GetItemId(position) : NoId;
                // The payload list is always empty here, because NotifyItemChanged drops its
                // payload; AndroidX passes the payloads given to NotifyItemChanged.
                OnBindViewHolder(holder, position, new List<Java.Lang.Object>());
            }

            public void NotifyDataSetChanged() => ForEachView(v => v.Populate());
            public void NotifyItemChanged(int position) => ForEachView(v => v.Rebind(position));
            /// <summary>
            /// The payload is discarded, so the rebind is a full one. AndroidX delivers it in the
            /// payloads list of OnBindViewHolder.
            /// </summary>
            public void NotifyItemChanged(int position, Java.Lang.Object payload) => NotifyItemChanged(position);
            public void NotifyItemRangeChanged(int positionStart, int itemCount) => ForEachView(v => v.Populate());
            /// <summary>
            /// Each structural notify here rebuilds and rebinds the whole list with no animation,
            /// where AndroidX rebinds only the affected items.
            /// </summary>
            public void NotifyItemInserted(int position) => ForEachView(v => v.Populate());
            public void NotifyItemRangeInserted(int positionStart, int itemCount) => ForEachView(v => v.Populate());
            public void NotifyItemRemoved(int position) => ForEachView(v => v.Populate());
            public void NotifyItemRangeRemoved(int positionStart, int itemCount) => ForEachView(v => v.Populate());
            public void NotifyItemMoved(int fromPosition, int toPosition) => ForEachView(v => v.Populate());

            internal void Attach(RecyclerView recyclerView)
            {
                _recyclerViews.Add(recyclerView);
                OnAttachedToRecyclerView(recyclerView);
            }

            internal void Detach(RecyclerView recyclerView)
            {
                _recyclerViews.Remove(recyclerView);
                OnDetachedFromRecyclerView(recyclerView);
            }

            private void ForEachView(Action<RecyclerView> action)
            {
                foreach (var view in _recyclerViews.ToArray())
                    action(view);
            }
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView;
            }

            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer)
                : base(javaReference, transfer)
            {
            }

            public View ItemView { get; set; }
            public int ItemViewType { get; internal set; }
            public long ItemId { get; internal set; } = NoId;
            internal int Position { get; set; } = NoPosition;
            public int AdapterPosition => Position;
            public int BindingAdapterPosition => Position;
            public int AbsoluteAdapterPosition => Position;
            public int LayoutPosition => Position;
            /// <summary>
            /// Always NoPosition here; AndroidX gives the prior position while a change is being
            /// animated.
            /// </summary>
            public int OldPosition => NoPosition;
            public bool IsRecyclable { get; private set; } = true;

            public void SetIsRecyclable(bool recyclable) => IsRecyclable = recyclable;
        }

        public abstract class LayoutManager : Java.Lang.Object
        {
            protected LayoutManager()
            {
            }

            protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer)
                : base(javaReference, transfer)
            {
            }

            public RecyclerView RecyclerView { get; internal set; }
            public virtual bool AutoMeasureEnabled { get; set; } = true;
            public int ChildCount => RecyclerView?.ChildCount ?? 0;
            public int ItemCount => RecyclerView?.GetAdapter()?.ItemCount ?? 0;
            public View GetChildAt(int index) => RecyclerView?.GetChildAt(index);

            public virtual void ScrollToPosition(int position) => RecyclerView?.ScrollToPosition(position);
        }

        public abstract class ItemDecoration : Java.Lang.Object
        {
            protected ItemDecoration()
            {
            }

            protected ItemDecoration(IntPtr javaReference, JniHandleOwnership transfer)
                : base(javaReference, transfer)
            {
            }

            public virtual void OnDraw(Canvas c, RecyclerView parent, State state)
            {
            }

            public virtual void OnDrawOver(Canvas c, RecyclerView parent, State state)
            {
            }

            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state)
            {
                outRect.Set(0, 0, 0, 0);
            }
        }

        public class State : Java.Lang.Object
        {
            public State()
            {
            }

            internal State(int itemCount)
            {
                ItemCount = itemCount;
            }

            public int ItemCount { get; }
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height)
                : base(width, height)
            {
            }

            public LayoutParams(ViewGroup.LayoutParams source)
                : base(source)
            {
            }

            protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer)
                : base(javaReference, transfer)
            {
            }
        }

        public interface IOnItemTouchListener : IJavaObject
        {
            bool OnInterceptTouchEvent(RecyclerView rv, MotionEvent e);
            void OnRequestDisallowInterceptTouchEvent(bool disallowIntercept);
            void OnTouchEvent(RecyclerView rv, MotionEvent e);
        }
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context)
            : this(context, Vertical, false)
        {
        }

        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            Context = context;
            Orientation = orientation;
            ReverseLayout = reverseLayout;
        }

        public LinearLayoutManager(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : this(context)
        {
        }

        protected LinearLayoutManager(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Context Context { get; }
        public virtual int Orientation { get; set; }
        public virtual bool ReverseLayout { get; set; }
        public virtual bool StackFromEnd { get; set; }

        /// <summary>
        /// All items are children here, so this gives 0 whenever the list is not empty. AndroidX
        /// gives the adapter position of the first child actually on screen.
        /// </summary>
        public int FindFirstVisibleItemPosition() => ChildCount > 0 ? 0 : RecyclerView.NoPosition;

        /// <summary>
        /// For example, with 5 items this gives 4, so every item counts as visible. AndroidX gives
        /// the adapter position of the last child actually on screen.
        /// </summary>
        public int FindLastVisibleItemPosition() => ChildCount > 0 ? ChildCount - 1 : RecyclerView.NoPosition;

        /// <summary>
        /// The offset is ignored, so this acts as ScrollToPosition does.
        /// </summary>
        public virtual void ScrollToPositionWithOffset(int position, int offset) => ScrollToPosition(position);
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount)
            : this(context, spanCount, Vertical, false)
        {
        }

        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout)
            : base(context, orientation, reverseLayout)
        {
            SpanCount = spanCount;
        }

        protected GridLayoutManager(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public virtual int SpanCount { get; set; }
    }

    /// <summary>Drag and swipe helper. There are no gestures: StartDrag selects the holder as the real helper does.</summary>
    public class ItemTouchHelper : RecyclerView.ItemDecoration
    {
        public const int Up = 1;
        public const int Down = 2;
        public const int Left = 4;
        public const int Right = 8;
        public const int Start = 16;
        public const int End = 32;
        public const int ActionStateIdle = 0;
        public const int ActionStateSwipe = 1;
        public const int ActionStateDrag = 2;

        private readonly Callback _callback;
        private RecyclerView _recyclerView;

        public ItemTouchHelper(Callback callback)
        {
            _callback = callback;
        }

        public RecyclerView.ViewHolder Selected { get; private set; }

        /// <summary>
        /// Only the decoration is registered here. AndroidX also adds its own item touch listener
        /// and a child attach listener to the RecyclerView.
        /// </summary>
        public void AttachToRecyclerView(RecyclerView recyclerView)
        {
            if (_recyclerView == recyclerView)
                return;
            _recyclerView?.RemoveItemDecoration(this);
            _recyclerView = recyclerView;
            _recyclerView?.AddItemDecoration(this);
        }

        public void StartDrag(RecyclerView.ViewHolder viewHolder)
        {
            if (_recyclerView == null || viewHolder?.ItemView?.Parent != _recyclerView)
                return;
            var flags = _callback.GetMovementFlags(_recyclerView, viewHolder);
            if ((flags & 0xFF0000) == 0)
                return;
            Selected = viewHolder;
            _callback.OnSelectedChanged(viewHolder, ActionStateDrag);
        }

        public void StartSwipe(RecyclerView.ViewHolder viewHolder)
        {
            // Unlike StartDrag, this stub does not check the swipe flags from GetMovementFlags.
            // AndroidX logs an error and returns without selecting when the holder has no swipe
            // flag.
            if (_recyclerView == null || viewHolder?.ItemView?.Parent != _recyclerView)
                return;
            Selected = viewHolder;
            _callback.OnSelectedChanged(viewHolder, ActionStateSwipe);
        }

        public abstract class Callback : Java.Lang.Object
        {
            public virtual bool IsLongPressDragEnabled => true;
            public virtual bool IsItemViewSwipeEnabled => true;

            public abstract int GetMovementFlags(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder);

            public abstract bool OnMove(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, RecyclerView.ViewHolder target);

            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);

            public virtual void OnSelectedChanged(RecyclerView.ViewHolder viewHolder, int actionState)
            {
            }

            public virtual void OnChildDraw(Canvas c, RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder, float dX, float dY, int actionState, bool isCurrentlyActive)
            {
                viewHolder.ItemView.TranslationX = dX;
                viewHolder.ItemView.TranslationY = dY;
            }

            public virtual void ClearView(RecyclerView recyclerView, RecyclerView.ViewHolder viewHolder)
            {
                viewHolder.ItemView.TranslationX = 0;
                viewHolder.ItemView.TranslationY = 0;
            }

            public static int MakeFlag(int actionState, int directions) => directions << (actionState * 8);

            public static int MakeMovementFlags(int dragFlags, int swipeFlags)
            {
                return MakeFlag(ActionStateIdle, swipeFlags | dragFlags) | MakeFlag(ActionStateSwipe, swipeFlags) | MakeFlag(ActionStateDrag, dragFlags);
            }
        }
    }
}
