// Stand-in for Android (host): Android.Views. A managed view tree: views keep their state (id, visibility,
// enabled, tag...), FindViewById searches the tree, Click/LongClick are raised by PerformClick/PerformLongClick,
// touches go through DispatchTouchEvent, and one view of a tree has the focus (RequestFocus moves it, FocusChange).
// Layout and menu inflation go through resolver hooks that a later step fills (LayoutInflater.LayoutResolver,
// MenuInflater.MenuResolver); without a resolver an empty container is returned.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Content.Res;


namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        Left = 3,
        Right = 5,
        Top = 48,
        Bottom = 80,
        CenterVertical = 16,
        CenterHorizontal = 1,
        Center = 17,
        Start = 8388611,
        End = 8388613
    }

    [Flags]
    public enum WindowManagerFlags
    {
        KeepScreenOn = 128,
        Fullscreen = 1024,
        Secure = 8192,
        TranslucentStatus = 67108864,
        DrawsSystemBarBackgrounds = int.MinValue
    }

    [Flags]
    public enum SoftInput
    {
        StateUnspecified = 0,
        StateUnchanged = 1,
        StateHidden = 2,
        StateAlwaysHidden = 3,
        StateVisible = 4,
        StateAlwaysVisible = 5,
        AdjustResize = 16,
        AdjustPan = 32
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3
    }

    public interface IViewParent : IJavaObject
    {
    }

    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        int GroupId { get; }
        Java.Lang.ICharSequence TitleFormatted { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        bool IsChecked { get; }
        Drawable Icon { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetTitle(Java.Lang.ICharSequence title);
        IMenuItem SetTitle(int titleRes);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetChecked(bool isChecked);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetIcon(Drawable icon);
    }

    public interface IMenu : IJavaObject
    {
        IMenuItem FindItem(int id);
        IMenuItem GetItem(int index);
        int Size();
        IMenuItem Add(string title);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        void RemoveItem(int id);
        void Clear();
    }

    /// <summary>A menu item that keeps what it is given.</summary>
    public class MenuItem : Java.Lang.Object, IMenuItem
    {
        public MenuItem(int groupId, int itemId, string title)
        {
            GroupId = groupId;
            ItemId = itemId;
            TitleFormatted = title == null ? null : new Java.Lang.String(title);
        }

        public int ItemId { get; }
        public int GroupId { get; }
        public Java.Lang.ICharSequence TitleFormatted { get; private set; }
        public int TitleRes { get; private set; }
        public bool IsVisible { get; private set; } = true;
        public bool IsEnabled { get; private set; } = true;
        public bool IsChecked { get; private set; }
        public Drawable Icon { get; private set; }
        public int IconRes { get; private set; }

        public IMenuItem SetTitle(string title) { TitleFormatted = title == null ? null : new Java.Lang.String(title); return this; }
        public IMenuItem SetTitle(Java.Lang.ICharSequence title) { TitleFormatted = title; return this; }
        public IMenuItem SetTitle(int titleRes) { TitleRes = titleRes; return this; }
        public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
        public IMenuItem SetChecked(bool isChecked) { IsChecked = isChecked; return this; }
        public IMenuItem SetIcon(int iconRes) { IconRes = iconRes; return this; }
        public IMenuItem SetIcon(Drawable icon) { Icon = icon; return this; }
    }

    /// <summary>A menu that keeps its items in order.</summary>
    public class Menu : Java.Lang.Object, IMenu
    {
        private readonly List<IMenuItem> _items = new List<IMenuItem>();

        public IMenuItem FindItem(int id) => _items.Find(i => i.ItemId == id);
        public IMenuItem GetItem(int index) => _items[index];
        public int Size() => _items.Count;
        public IMenuItem Add(string title) => Add(0, 0, 0, title);

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            // The order argument is ignored, so items stay in the order they were added; Android
            // sorts menu items by their order value.
            var item = new MenuItem(groupId, itemId, title);
            _items.Add(item);
            return item;
        }

        public void RemoveItem(int id) => _items.RemoveAll(i => i.ItemId == id);
        public void Clear() => _items.Clear();
    }

    public class MenuInflater : Java.Lang.Object
    {
        /// <summary>Hook a later step fills: adds the items of menu resource id to the menu.</summary>
        public static Action<int, IMenu, Context> MenuResolver { get; set; }

        public MenuInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public virtual void Inflate(int menuRes, IMenu menu)
        {
            MenuResolver?.Invoke(menuRes, menu, Context);
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        /// <summary>
        /// Hook a later step fills: builds the view tree of layout resource id (context, parent given; parent may be null),
        /// calling the last argument with each view and its attributes. Returns null when it does not know the layout.
        /// </summary>
        public static Func<int, Context, ViewGroup, Action<View, IAttributeSet>, View> LayoutResolver { get; set; }

        public LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public static LayoutInflater FromContext(Context context) => From(context);

        public virtual View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            // Android throws Resources.NotFoundException for a layout id it cannot find; here the
            // fallback container stands in for such an id.
            var view = LayoutResolver?.Invoke(resource, Context, root, OnViewCreated) ?? new Android.Widget.FrameLayout(Context) { LayoutResource = resource };
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        /// <summary>
        /// Called with each view the layout builds and its XML attributes, as a factory set on the inflater is on a
        /// device (MvvmCross's binding inflater binds the view here).
        /// </summary>
        protected virtual void OnViewCreated(View view, IAttributeSet attrs)
        {
        }
    }

    public class View : Java.Lang.Object
    {
        public const int NoId = -1;

        private ViewStates _visibility = ViewStates.Visible;
        private IOnClickListener _onClickListener;
        private IOnTouchListener _onTouchListener;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs)
            : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr)
            : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : this(context)
        {
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public event EventHandler Click;
        public event EventHandler<LongClickEventArgs> LongClick;
        public event EventHandler<FocusChangeEventArgs> FocusChange;

        /// <summary>Layout resource this view was inflated from when no resolver built it (0 otherwise).</summary>
        public int LayoutResource { get; set; }

        public Context Context { get; internal set; }
        public virtual int Id { get; set; } = NoId;
        public IViewParent Parent { get; internal set; }
        public virtual ViewStates Visibility
        {
            get => _visibility;
            set => _visibility = value;
        }
        public virtual bool Enabled { get; set; } = true;
        public virtual bool Selected { get; set; }
        public bool IsFocused { get; private set; }
        public virtual float Alpha { get; set; } = 1f;
        public virtual float TranslationX { get; set; }
        public virtual float TranslationY { get; set; }
        public virtual Java.Lang.Object Tag { get; set; }
        public virtual string TooltipText { get; set; }
        public IBinder WindowToken { get; } = new Binder();
        public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }
        public virtual Drawable Background { get; set; }
        public int BackgroundResource { get; private set; }
        public Color? BackgroundColor { get; private set; }
        public virtual int Width { get; set; }
        public virtual int Height { get; set; }
        public virtual int Left { get; set; }
        public virtual int Top { get; set; }
        public int Right => Left + Width;
        public int Bottom => Top + Height;
        public int PaddingLeft { get; private set; }
        public int PaddingTop { get; private set; }
        public int PaddingRight { get; private set; }
        public int PaddingBottom { get; private set; }
        public Android.Views.Animations.Animation Animation { get; private set; }
        public Resources Resources => Context?.Resources;

        /// <summary>Visible, and so are all its ancestors.</summary>
        public bool IsShown
        {
            get
            {
                // A view with no parent ends the walk as shown; Android's IsShown is false for a
                // view that is not attached to a window.
                for (View view = this; view != null; view = view.Parent as View)
                {
                    if (view.Visibility != ViewStates.Visible)
                        return false;
                }
                return true;
            }
        }

        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        public View FindViewById(int id)
        {
            if (id == NoId)
                return null;
            return FindViewTraversal(id);
        }

        protected virtual View FindViewTraversal(int id) => Id == id ? this : null;

        public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);

        public virtual void SetOnClickListener(IOnClickListener listener)
        {
            _onClickListener = listener;
        }

        public virtual void SetOnTouchListener(IOnTouchListener listener)
        {
            _onTouchListener = listener;
        }

        /// <summary>Raises the click as a tap would: the listener and the Click event.</summary>
        public virtual bool PerformClick()
        {
            // Android's performClick does not check Enabled and calls the listener of a disabled
            // view too; here a disabled view gives false and nothing runs.
            if (!Enabled)
                return false;
            OnPerformClick();
            _onClickListener?.OnClick(this);
            var handlers = Click;
            handlers?.Invoke(this, EventArgs.Empty);
            return _onClickListener != null || handlers != null;
        }

        /// <summary>Called before the click listeners run; check boxes and toggles flip their state here.</summary>
        protected virtual void OnPerformClick()
        {
        }

        /// <summary>Raises the long click as a long press would.</summary>
        public virtual bool PerformLongClick()
        {
            var args = new LongClickEventArgs(true);
            LongClick?.Invoke(this, args);
            return LongClick != null && args.Handled;
        }

        /// <summary>Delivers a touch as the screen would: the touch listener first, then OnTouchEvent.</summary>
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            // The touch listener runs even on a disabled view; Android skips it then and goes
            // straight to OnTouchEvent.
            if (_onTouchListener != null && _onTouchListener.OnTouch(this, e))
                return true;
            return OnTouchEvent(e);
        }

        public virtual bool OnTouchEvent(MotionEvent e) => false;

        /// <summary>Takes the focus from the view of the same tree that has it (which then loses it).</summary>
        public bool RequestFocus()
        {
            // Any view can take the focus here; Android's RequestFocus gives false for a view that
            // is not focusable or not visible.
            if (IsFocused)
                return true;
            var root = this;
            while (root.Parent is View parent)
                root = parent;
            root.FindFocus()?.ClearFocus();
            IsFocused = true;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(true));
            return true;
        }

        public void ClearFocus()
        {
            if (!IsFocused)
                return;
            IsFocused = false;
            FocusChange?.Invoke(this, new FocusChangeEventArgs(false));
        }

        /// <summary>The focused view in this view's subtree, if any.</summary>
        public virtual View FindFocus() => IsFocused ? this : null;

        public virtual void SetBackgroundResource(int resid)
        {
            // Only the id is kept and Background is left as it was; Android loads the drawable
            // into the background. SetBackgroundColor likewise only records the color, where
            // Android sets a ColorDrawable background.
            BackgroundResource = resid;
        }

        public virtual void SetBackgroundColor(Color color)
        {
            BackgroundColor = color;
        }

        public virtual void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public virtual void StartAnimation(Android.Views.Animations.Animation animation)
        {
            Animation = animation;
            animation?.Start();
        }

        public virtual void ClearAnimation()
        {
            Animation = null;
        }

        public virtual void Draw(Canvas canvas) { }

        public interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }

        public interface IOnTouchListener : IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }
    }

    public class ViewGroup : View, IViewParent
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context)
            : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        public virtual void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index)
        {
            // A child that already has a parent is moved here; Android throws
            // IllegalStateException for it. Android also throws for an index past the end, which
            // here appends.
            if (child.Parent is ViewGroup oldParent)
                oldParent.RemoveView(child);
            if (index < 0 || index > _children.Count)
                _children.Add(child);
            else
                _children.Insert(index, child);
            child.Parent = this;
            if (child.Context == null)
                child.Context = Context;
        }

        public virtual void AddView(View child, LayoutParams @params)
        {
            child.LayoutParameters = @params;
            AddView(child, -1);
        }

        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            child.LayoutParameters = @params;
            AddView(child, index);
        }

        public virtual void AddView(View child, int width, int height) => AddView(child, new LayoutParams(width, height));

        public virtual void RemoveView(View view)
        {
            if (_children.Remove(view))
                view.Parent = null;
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in _children.ToArray())
                RemoveView(child);
        }

        public override View FindFocus() => base.FindFocus() ?? _children.Select(c => c.FindFocus()).FirstOrDefault(f => f != null);

        protected override View FindViewTraversal(int id)
        {
            if (Id == id)
                return this;
            foreach (var child in _children)
            {
                var found = child.FindViewById(id);
                if (found != null)
                    return found;
            }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int FillParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public LayoutParams(LayoutParams source)
                : this(source.Width, source.Height)
            {
            }

            protected LayoutParams(IntPtr javaReference, JniHandleOwnership transfer)
                : base(javaReference, transfer)
            {
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height)
                : base(width, height)
            {
            }

            public MarginLayoutParams(LayoutParams source)
                : base(source)
            {
            }

            protected MarginLayoutParams(IntPtr javaReference, JniHandleOwnership transfer)
                : base(javaReference, transfer)
            {
            }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
        }
    }

    public class MotionEvent : Java.Lang.Object
    {
        public MotionEvent(MotionEventActions action, float x, float y)
        {
            Action = action;
            ActionMasked = action;
            RawX = x;
            RawY = y;
        }

        public MotionEventActions Action { get; }
        public MotionEventActions ActionMasked { get; }
        public float RawX { get; }
        public float RawY { get; }
        /// <summary>
        /// X and Y equal RawX and RawY; on Android, GetX and GetY are relative to the view and RawX
        /// and RawY to the screen.
        /// </summary>
        public float GetX() => RawX;
        public float GetY() => RawY;
        /// <summary>
        /// The times and meta state are dropped; Android's MotionEvent keeps them as DownTime,
        /// EventTime and MetaState.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState) => new MotionEvent(action, x, y);
    }

    public class Window : Java.Lang.Object
    {
        public Window(Context context)
        {
            Context = context;
            DecorView = new Android.Widget.FrameLayout(context);
        }

        public Context Context { get; }
        public View DecorView { get; }
        public WindowManagerFlags Flags { get; private set; }
        public SoftInput SoftInputMode { get; private set; }
        public int BackgroundDrawableResource { get; private set; }
        public Drawable BackgroundDrawable { get; private set; }
        public int LayoutWidth { get; private set; }
        public int LayoutHeight { get; private set; }

        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Flags &= ~flags;
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Flags = (Flags & ~mask) | (flags & mask);
        public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;
        public void SetBackgroundDrawableResource(int resid) => BackgroundDrawableResource = resid;
        public void SetBackgroundDrawable(Drawable drawable) => BackgroundDrawable = drawable;

        public void SetLayout(int width, int height)
        {
            LayoutWidth = width;
            LayoutHeight = height;
        }

        public View FindViewById(int id) => DecorView.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => DecorView.FindViewById<T>(id);
    }

    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper()
        {
        }

        public ContextThemeWrapper(Context baseContext, int themeResId)
            : base(baseContext)
        {
            SetTheme(themeResId);
        }

        protected ContextThemeWrapper(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }
}
