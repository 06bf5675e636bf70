// Stand-in for the smaller AndroidX libraries (Xamarin.AndroidX.Core, DrawerLayout, CoordinatorLayout, ViewPager,
// CardView, SwipeRefreshLayout, VectorDrawable): the types the app names, plain. Compat lookups go to the context's
// resources; a drawer layout keeps which drawers are open and raises DrawerOpened/DrawerClosed when that changes
// (DrawerClosed later, when the close animation would end).
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.Res;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        /// <summary>
        /// The theme is not passed on here; ContextCompat.GetColorStateList in AndroidX resolves
        /// theme attributes in the list against the context's theme.
        /// </summary>
        public static ColorStateList GetColorStateList(Context context, int id) => context.Resources.GetColorStateList(id);

        public static int GetColor(Context context, int id) => context.Resources.GetColor(id, context.Theme).ToArgb();

        public static Drawable GetDrawable(Context context, int id) => context.Resources.GetDrawable(id, context.Theme);
    }

    /// <summary>Content URIs for files: content://authority/absolute-path (the resolver reads the path back).</summary>
    public class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            // Here the file's whole absolute path follows the authority and no check is made. The
            // AndroidX FileProvider maps the file onto one of the roots declared in its paths XML
            // metadata and throws IllegalArgumentException for a file outside them.
            return Android.Net.Uri.Parse("content://" + authority + new System.Uri(file.AbsolutePath).AbsolutePath);
        }
    }
}

namespace AndroidX.Core.Content.Resources
{
    public static class ResourcesCompat
    {
        public static int GetColor(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) => res.GetColor(id, theme).ToArgb();

        public static Drawable GetDrawable(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) => res.GetDrawable(id, theme);

        /// <summary>
        /// The theme argument is ignored here, while AndroidX resolves theme attributes in the
        /// color state list with it.
        /// </summary>
        public static ColorStateList GetColorStateList(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) => res.GetColorStateList(id);
    }
}

namespace AndroidX.VectorDrawable.Graphics.Drawable
{
    public class VectorDrawableCompat : Android.Graphics.Drawables.Drawable
    {
        public static VectorDrawableCompat Create(Android.Content.Res.Resources res, int resId, Android.Content.Res.Resources.Theme theme)
        {
            // This stub ignores res and theme, reads nothing and returns an empty drawable that
            // only records the id. The AndroidX Create inflates the vector XML and returns null
            // when that fails.
            return new VectorDrawableCompat { ResourceId = resId };
        }
    }
}

namespace AndroidX.DrawerLayout.Widget
{
    [Register("androidx/drawerlayout/widget/DrawerLayout", DoNotGenerateAcw = true)]
    public class DrawerLayout : ViewGroup
    {
        private readonly Dictionary<int, View> _openDrawers = new Dictionary<int, View>();

        public DrawerLayout(Context context) : base(context) { }
        public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public DrawerLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected DrawerLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<DrawerOpenedEventArgs> DrawerOpened;
        public event EventHandler<DrawerClosedEventArgs> DrawerClosed;

        /// <summary>
        /// With no child drawer on that side, this stub still marks the side open and raises
        /// DrawerOpened with a null view. AndroidX DrawerLayout throws IllegalArgumentException
        /// when no drawer has that gravity.
        /// </summary>
        public void OpenDrawer(int gravity) => Open(Side(gravity), FindDrawer(Side(gravity)));
        /// <summary>
        /// A view that is not a drawer is taken as the start drawer here, while AndroidX throws
        /// IllegalArgumentException for a view that is not a sliding drawer.
        /// </summary>
        public void OpenDrawer(View drawerView) => Open(SideOf(drawerView), drawerView);
        public void CloseDrawer(int gravity) => Close(Side(gravity));
        public void CloseDrawer(View drawerView) => Close(SideOf(drawerView));
        public bool IsDrawerOpen(int drawerGravity) => _openDrawers.ContainsKey(Side(drawerGravity));
        public bool IsDrawerOpen(View drawer) => _openDrawers.ContainsKey(SideOf(drawer));

        public void CloseDrawers()
        {
            foreach (var side in new List<int>(_openDrawers.Keys))
                Close(side);
        }

        /// <summary>Start and Left are one side, End and Right the other (left-to-right layout).</summary>
        private static int Side(int gravity) => gravity & 7;

        /// <summary>A drawer's side is its layout gravity; a drawer without DrawerLayout.LayoutParams counts as a start drawer.</summary>
        private static int SideOf(View drawer) => Side((drawer?.LayoutParameters as LayoutParams)?.Gravity ?? (int)GravityFlags.Start);

        private View FindDrawer(int side)
        {
            for (var i = 0; i < ChildCount; i++)
            {
                var child = GetChildAt(i);
                if (child.LayoutParameters is LayoutParams lp && lp.Gravity != 0 && Side(lp.Gravity) == side)
                    return child;
            }
            return null;
        }

        private void Open(int side, View drawer)
        {
            if (_openDrawers.ContainsKey(side))
                return;
            _openDrawers[side] = drawer;
            // Raised at once here; AndroidX raises it only when the open animation has finished.
            DrawerOpened?.Invoke(this, new DrawerOpenedEventArgs(drawer));
        }

        private void Close(int side)
        {
            if (!_openDrawers.TryGetValue(side, out var drawer))
                return;
            _openDrawers.Remove(side);
            // As Android: raised when the close animation ends, on the thread's looper, after the caller has returned.
            var looper = SynchronizationContext.Current ?? new SynchronizationContext();
            Task.Delay(250).ContinueWith(_ => looper.Post(state => DrawerClosed?.Invoke(this, new DrawerClosedEventArgs(drawer)), null));
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(int width, int height, int gravity) : base(width, height) { Gravity = gravity; }

            public int Gravity { get; set; }
        }

        public class DrawerOpenedEventArgs : EventArgs
        {
            public DrawerOpenedEventArgs(View drawerView) { DrawerView = drawerView; }
            public View DrawerView { get; }
        }

        public class DrawerClosedEventArgs : EventArgs
        {
            public DrawerClosedEventArgs(View drawerView) { DrawerView = drawerView; }
            public View DrawerView { get; }
        }
    }
}

namespace AndroidX.CoordinatorLayout.Widget
{
    [Register("androidx/coordinatorlayout/widget/CoordinatorLayout", DoNotGenerateAcw = true)]
    public class CoordinatorLayout : ViewGroup
    {
        public CoordinatorLayout(Context context) : base(context) { }
        public CoordinatorLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CoordinatorLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }
}

namespace AndroidX.CardView.Widget
{
    [Register("androidx/cardview/widget/CardView", DoNotGenerateAcw = true)]
    public class CardView : FrameLayout
    {
        public CardView(Context context) : base(context) { }
        public CardView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CardView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public float Radius { get; set; }
        public float CardElevation { get; set; }
    }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    [Register("androidx/swiperefreshlayout/widget/SwipeRefreshLayout", DoNotGenerateAcw = true)]
    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context) { }
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler Refresh;

        public bool Refreshing { get; set; }

        /// <summary>A pull-down by the user: sets Refreshing and raises Refresh.</summary>
        public void PerformRefresh()
        {
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace AndroidX.ViewPager.Widget
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }

        public virtual string GetPageTitle(int position) => null;

        public void NotifyDataSetChanged() => DataSetChanged?.Invoke(this, EventArgs.Empty);

        internal event EventHandler DataSetChanged;
    }

    [Register("androidx/viewpager/widget/ViewPager", DoNotGenerateAcw = true)]
    public class ViewPager : ViewGroup
    {
        private PagerAdapter _adapter;
        private int _currentItem;

        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public event EventHandler<PageSelectedEventArgs> PageSelected;
        internal event EventHandler AdapterChanged;

        public PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter != null)
                    _adapter.DataSetChanged -= OnDataSetChanged;
                _adapter = value;
                if (_adapter != null)
                    _adapter.DataSetChanged += OnDataSetChanged;
                _currentItem = 0;
                AdapterChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public int OffscreenPageLimit { get; set; } = 1;

        public int CurrentItem
        {
            get => _currentItem;
            set => SetCurrentItem(value, true);
        }

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            var count = _adapter?.Count ?? 0;
            if (count == 0)
                return;
            item = Math.Max(0, Math.Min(item, count - 1));
            if (item == _currentItem)
                return;
            _currentItem = item;
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
        }

        private void OnDataSetChanged(object sender, EventArgs e) => AdapterChanged?.Invoke(this, EventArgs.Empty);

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position) { Position = position; }
            public int Position { get; }
        }
    }
}
