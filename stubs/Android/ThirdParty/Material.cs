// Stand-in for Google Material Components (Xamarin.Google.Android.Material): the widgets the app names, plain.
// Snackbar.Make(..).Show() records the text in Snackbar.ShownTexts so a test can read what was shown; the
// snackbar's view holds a TextView with the "snackbar_text" id, as the real one does.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;

namespace Google.Android.Material.Snackbar
{
    public class Snackbar : Java.Lang.Object
    {
        public const int LengthIndefinite = -2;
        public const int LengthShort = -1;
        public const int LengthLong = 0;

        private static readonly List<string> _shownTexts = new List<string>();
        private readonly TextView _textView;

        /// <summary>
        /// The given view is kept as Parent as it is. The library's Make instead looks up a
        /// suitable parent (a coordinator layout or the content frame) and throws when it finds
        /// none.
        /// </summary>
        private Snackbar(View parent, string text, int duration)
        {
            Parent = parent;
            Duration = duration;
            var context = parent.Context;
            var layout = new SnackbarLayout(context);
            _textView = new TextView(context) { Text = text };
            if (context != null)
                _textView.Id = context.Resources.GetIdentifier("snackbar_text", "id", context.PackageName);
            layout.AddView(_textView);
            View = layout;
        }

        /// <summary>Texts of every snackbar shown, oldest first.</summary>
        public static IReadOnlyList<string> ShownTexts => _shownTexts;

        public View Parent { get; }
        public View View { get; }
        public int Duration { get; set; }
        public string Text => _textView.Text;
        public bool IsShown { get; private set; }

        public static Snackbar Make(View view, string text, int duration) => new Snackbar(view, text, duration);

        public static Snackbar Make(View view, int resId, int duration) => new Snackbar(view, view.Context?.GetString(resId), duration);

        public Snackbar SetText(string message)
        {
            _textView.Text = message;
            return this;
        }

        /// <summary>
        /// This shows at once and stays shown until Dismiss, and each call appends Text to
        /// ShownTexts again. The library queues the snackbar through its manager and hides it after
        /// Duration unless the length is indefinite.
        /// </summary>
        public void Show()
        {
            IsShown = true;
            _shownTexts.Add(Text);
        }

        public void Dismiss() => IsShown = false;

        [Register("com/google/android/material/snackbar/Snackbar$SnackbarLayout", DoNotGenerateAcw = true)]
        public class SnackbarLayout : FrameLayout
        {
            public SnackbarLayout(Context context) : base(context) { }
            public SnackbarLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        }
    }
}

namespace Google.Android.Material.AppBar
{
    [Register("com/google/android/material/appbar/AppBarLayout", DoNotGenerateAcw = true)]
    public class AppBarLayout : LinearLayout
    {
        public AppBarLayout(Context context) : base(context) { }
        public AppBarLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace Google.Android.Material.Navigation
{
    [Register("com/google/android/material/navigation/NavigationView", DoNotGenerateAcw = true)]
    public class NavigationView : FrameLayout
    {
        public NavigationView(Context context) : base(context) { }
        public NavigationView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public NavigationView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }
}

namespace Google.Android.Material.FloatingActionButton
{
    [Register("com/google/android/material/floatingactionbutton/FloatingActionButton", DoNotGenerateAcw = true)]
    public class FloatingActionButton : ImageButton
    {
        public FloatingActionButton(Context context) : base(context) { }
        public FloatingActionButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FloatingActionButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }
}

namespace Google.Android.Material.TextField
{
    [Register("com/google/android/material/textfield/TextInputLayout", DoNotGenerateAcw = true)]
    public class TextInputLayout : LinearLayout
    {
        public TextInputLayout(Context context) : base(context) { }
        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextInputLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public string Hint { get; set; }
        /// <summary>
        /// Setting Error here leaves ErrorEnabled as it is. The library's setter turns error
        /// display on by itself for non-empty text.
        /// </summary>
        public string Error { get; set; }
        public bool ErrorEnabled { get; set; }
        public bool PasswordVisibilityToggleEnabled { get; set; }
    }

    [Register("com/google/android/material/textfield/TextInputEditText", DoNotGenerateAcw = true)]
    public class TextInputEditText : EditText
    {
        public TextInputEditText(Context context) : base(context) { }
        public TextInputEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextInputEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }
}

namespace Google.Android.Material.Tabs
{
    /// <summary>Tabs kept in order; SetupWithViewPager makes one tab per page of the pager's adapter and keeps them in step.</summary>
    [Register("com/google/android/material/tabs/TabLayout", DoNotGenerateAcw = true)]
    public class TabLayout : FrameLayout
    {
        private readonly List<Tab> _tabs = new List<Tab>();
        private ViewPager _viewPager;

        public TabLayout(Context context) : base(context) { }
        public TabLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TabLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public event EventHandler<TabSelectedEventArgs> TabSelected;

        public int TabCount => _tabs.Count;
        public int SelectedTabPosition { get; private set; } = -1;

        public Tab NewTab() => new Tab(this);

        public Tab GetTabAt(int index) => index >= 0 && index < _tabs.Count ? _tabs[index] : null;

        public void AddTab(Tab tab) => AddTab(tab, _tabs.Count == 0);

        public void AddTab(Tab tab, bool setSelected)
        {
            _tabs.Add(tab);
            if (setSelected)
                Select(tab);
        }

        public void RemoveAllTabs()
        {
            _tabs.Clear();
            SelectedTabPosition = -1;
        }

        /// <summary>
        /// Only the pager's adapter is watched here. The library also selects the matching tab when
        /// the pager is swiped, and rebuilds the tabs when the adapter's data changes.
        /// </summary>
        public void SetupWithViewPager(ViewPager viewPager)
        {
            if (_viewPager != null)
                _viewPager.AdapterChanged -= OnPagerAdapterChanged;
            _viewPager = viewPager;
            if (_viewPager != null)
                _viewPager.AdapterChanged += OnPagerAdapterChanged;
            PopulateFromPager();
        }

        internal void Select(Tab tab)
        {
            var position = _tabs.IndexOf(tab);
            // Selecting the tab that is already selected returns without any event, where the
            // library raises its reselected callback.
            if (position < 0 || position == SelectedTabPosition)
                return;
            SelectedTabPosition = position;
            if (_viewPager != null)
                _viewPager.CurrentItem = position;
            TabSelected?.Invoke(this, new TabSelectedEventArgs(tab));
        }

        private void OnPagerAdapterChanged(object sender, EventArgs e) => PopulateFromPager();

        private void PopulateFromPager()
        {
            RemoveAllTabs();
            var adapter = _viewPager?.Adapter;
            if (adapter == null)
                return;
            for (var i = 0; i < adapter.Count; i++)
                AddTab(NewTab().SetText(adapter.GetPageTitle(i)), false);
            if (_tabs.Count > 0)
                Select(_tabs[Math.Min(_viewPager.CurrentItem, _tabs.Count - 1)]);
        }

        public class Tab : Java.Lang.Object
        {
            private readonly TabLayout _parent;

            internal Tab(TabLayout parent)
            {
                _parent = parent;
            }

            public string Text { get; private set; }
            public int Position => _parent._tabs.IndexOf(this);
            public bool IsSelected => _parent.SelectedTabPosition == Position;

            public Tab SetText(string text)
            {
                Text = text;
                return this;
            }

            public void Select() => _parent.Select(this);
        }

        public class TabSelectedEventArgs : EventArgs
        {
            public TabSelectedEventArgs(Tab tab) { Tab = tab; }
            public Tab Tab { get; }
        }
    }
}

namespace Google.Android.Material.DatePicker
{
    /// <summary>Placeholder: the namespace is imported by the app, nothing in it is used.</summary>
    public class MaterialDatePicker : AndroidX.Fragment.App.DialogFragment
    {
    }
}

namespace Google.Android.Material.Internal
{
    /// <summary>Placeholder: the namespace is imported by the app, nothing in it is used.</summary>
    public class CheckableImageButton : ImageButton
    {
        public CheckableImageButton(Context context) : base(context) { }
        public CheckableImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
