// Stand-in for AndroidX AppCompat (Xamarin.AndroidX.AppCompat): AppCompatActivity with its support action bar,
// the AppCompat AlertDialog and its Builder, AppCompatDialogFragment and the AppCompat widgets the app names.
// Plain: the action bar and widgets keep what they are given. An AlertDialog builds its content from what the
// builder was given (title, message, custom view, choice items, buttons as Button views); a button click runs its
// handler and dismisses the dialog, as on a device.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;

namespace AndroidX.AppCompat.App
{
    public class ActionBar : Java.Lang.Object
    {
        public const int DisplayHomeAsUp = 4;
        public const int DisplayShowTitle = 8;

        private string _title;

        internal ActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
        {
            Toolbar = toolbar;
        }

        public AndroidX.AppCompat.Widget.Toolbar Toolbar { get; }

        public virtual string Title
        {
            get => Toolbar != null ? Toolbar.Title : _title;
            set
            {
                _title = value;
                if (Toolbar != null)
                    Toolbar.Title = value;
            }
        }

        /// <summary>
        /// The subtitle is only stored here and never reaches the toolbar, unlike Android, where a
        /// toolbar-backed action bar shows it on the toolbar.
        /// </summary>
        public virtual string Subtitle { get; set; }
        public int DisplayOptions { get; private set; }
        public bool HomeButtonEnabled { get; private set; }
        public bool IsShowing { get; private set; } = true;
        public Drawable HomeAsUpIndicator { get; private set; }
        public int HomeAsUpIndicatorRes { get; private set; }
        public View CustomView { get; set; }
        public float Elevation { get; set; }

        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => SetOption(DisplayHomeAsUp, showHomeAsUp);
        public void SetDisplayShowTitleEnabled(bool showTitle) => SetOption(DisplayShowTitle, showTitle);
        public void SetHomeButtonEnabled(bool enabled) => HomeButtonEnabled = enabled;
        public void SetHomeAsUpIndicator(Drawable indicator) => HomeAsUpIndicator = indicator;
        public void SetHomeAsUpIndicator(int resId) => HomeAsUpIndicatorRes = resId;
        public void Show() => IsShowing = true;
        public void Hide() => IsShowing = false;

        private void SetOption(int option, bool on) => DisplayOptions = on ? DisplayOptions | option : DisplayOptions & ~option;
    }

    public class AppCompatActivity : FragmentActivity
    {
        private ActionBar _supportActionBar;

        public AppCompatActivity()
        {
        }

        protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>The action bar: the toolbar's once SetSupportActionBar was called, else the window's own.</summary>
        public ActionBar SupportActionBar => _supportActionBar ??= new ActionBar(null);

        public virtual void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
        {
            _supportActionBar = toolbar == null ? null : new ActionBar(toolbar);
            if (toolbar != null && Title != null && toolbar.Title == null)
                toolbar.Title = Title;
        }

        public virtual bool OnSupportNavigateUp()
        {
            // This always finishes the activity and returns true, unlike AppCompat, which
            // navigates to the declared parent activity and returns false when there is none.
            Finish();
            return true;
        }

        public void SupportInvalidateOptionsMenu() => InvalidateOptionsMenu();
    }

    public class AppCompatDialog : Dialog
    {
        public AppCompatDialog(Context context)
            : base(context)
        {
        }

        public AppCompatDialog(Context context, int theme)
            : base(context, theme)
        {
        }

        protected AppCompatDialog(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }

    public class AppCompatDialogFragment : DialogFragment
    {
        public AppCompatDialogFragment()
        {
        }

        protected AppCompatDialogFragment(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public override Dialog OnCreateDialog(Bundle savedInstanceState) => new AppCompatDialog(RequireContext(), Theme);
    }

    public class AlertDialog : AppCompatDialog
    {
        public const int ButtonPositive = -1;
        public const int ButtonNegative = -2;
        public const int ButtonNeutral = -3;

        private readonly Dictionary<int, Button> _buttons = new Dictionary<int, Button>();
        private readonly List<View> _items = new List<View>();
        private string _message;
        private View _view;

        protected AlertDialog(Context context)
            : this(context, 0)
        {
        }

        protected AlertDialog(Context context, int themeResId)
            : base(context, themeResId)
        {
        }

        protected AlertDialog(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public string Message => _message;
        public IList<View> Items => _items;
        public Drawable Icon { get; private set; }
        public int IconRes { get; private set; }

        /// <summary>
        /// A button is returned as soon as the builder steps have run, unlike Android, where
        /// GetButton gives null until the dialog has been created, normally by showing it.
        /// </summary>
        public Button GetButton(int whichButton) => _buttons.TryGetValue(whichButton, out var button) ? button : null;

        public void SetMessage(string message) => _message = message;

        public void SetView(View view) => _view = view;

        public void SetIcon(int resId) => IconRes = resId;

        public void SetIcon(Drawable icon) => Icon = icon;

        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler)
        {
            var button = new Button(Context) { Text = text };
            button.Click += (sender, args) =>
            {
                handler?.Invoke(this, new DialogClickEventArgs(whichButton));
                Dismiss();
            };
            _buttons[whichButton] = button;
        }

        /// <summary>Lays out title, message, custom view, items and buttons as the content of the dialog.</summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var content = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            if (TitleText != null)
                content.AddView(new TextView(Context) { Text = TitleText });
            // Both the message and any items are laid out here, unlike Android, where a dialog
            // that has a message shows no item list.
            if (_message != null)
                content.AddView(new TextView(Context) { Text = _message });
            if (_view != null)
                content.AddView(_view);
            foreach (var item in _items)
                content.AddView(item);
            foreach (var which in new[] { ButtonNegative, ButtonNeutral, ButtonPositive })
            {
                if (_buttons.TryGetValue(which, out var button))
                    content.AddView(button);
            }
            SetContentView(content);
        }

        internal void AddItems(string[] items, int checkedItem, bool singleChoice, EventHandler<DialogClickEventArgs> handler)
        {
            for (var i = 0; i < items.Length; i++)
            {
                var which = i;
                // Plain items from SetItems become CheckBox views that toggle their own checked
                // state on a click, unlike Android, where plain items are list rows with no
                // checked state.
                CompoundButton item = singleChoice
                    ? new RadioButton(Context) { Text = items[i], Checked = i == checkedItem }
                    : (CompoundButton)new CheckBox(Context) { Text = items[i] };
                item.Click += (sender, args) =>
                {
                    if (singleChoice)
                    {
                        foreach (var other in _items)
                            ((CompoundButton)other).Checked = other == item;
                    }
                    handler?.Invoke(this, new DialogClickEventArgs(which));
                    if (!singleChoice)
                        Dismiss();
                };
                _items.Add(item);
            }
        }

        public class Builder : Java.Lang.Object
        {
            private readonly List<Action<AlertDialog>> _steps = new List<Action<AlertDialog>>();
            private bool _cancelable = true;

            public Builder(Context context)
                : this(context, 0)
            {
            }

            public Builder(Context context, int themeResId)
            {
                Context = context;
                ThemeResId = themeResId;
            }

            public Context Context { get; }
            public int ThemeResId { get; }

            public Builder SetTitle(string title) => Step(d => d.SetTitle(title));
            public Builder SetTitle(int titleId) => SetTitle(Context.GetString(titleId));
            public Builder SetMessage(string message) => Step(d => d.SetMessage(message));
            public Builder SetMessage(int messageId) => SetMessage(Context.GetString(messageId));
            public Builder SetView(View view) => Step(d => d.SetView(view));
            public Builder SetView(int layoutResId) => Step(d => d.SetView(LayoutInflater.From(Context).Inflate(layoutResId, null)));
            public Builder SetIcon(int iconId) => Step(d => d.SetIcon(iconId));
            public Builder SetIcon(Drawable icon) => Step(d => d.SetIcon(icon));
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(ButtonPositive, text, handler));
            public Builder SetPositiveButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(Context.GetString(textId), handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(ButtonNegative, text, handler));
            public Builder SetNegativeButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(Context.GetString(textId), handler);
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(ButtonNeutral, text, handler));
            public Builder SetNeutralButton(int textId, EventHandler<DialogClickEventArgs> handler) => SetNeutralButton(Context.GetString(textId), handler);
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) => Step(d => d.AddItems(items, -1, false, handler));
            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler) => Step(d => d.AddItems(items, checkedItem, true, handler));
            public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener listener) => Step(d => d.SetOnCancelListener(listener));
            public Builder SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => Step(d => d.SetOnDismissListener(listener));

            public Builder SetCancelable(bool cancelable)
            {
                _cancelable = cancelable;
                return this;
            }

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(Context, ThemeResId);
                foreach (var step in _steps)
                    step(dialog);
                dialog.SetCancelable(_cancelable);
                dialog.SetCanceledOnTouchOutside(_cancelable);
                return dialog;
            }

            public AlertDialog Show()
            {
                var dialog = Create();
                dialog.Show();
                return dialog;
            }

            private Builder Step(Action<AlertDialog> step)
            {
                _steps.Add(step);
                return this;
            }
        }
    }
}

namespace AndroidX.AppCompat.Content.Res
{
    public static class AppCompatResources
    {
        public static Drawable GetDrawable(Context context, int resId) => context.Resources.GetDrawable(resId, context.Theme);

        /// <summary>
        /// The context's theme is not passed here, unlike AppCompatResources on Android, which
        /// resolves themed attributes in the color list against the context's theme.
        /// </summary>
        public static Android.Content.Res.ColorStateList GetColorStateList(Context context, int resId) => context.Resources.GetColorStateList(resId);
    }
}

namespace AndroidX.AppCompat.Widget
{
    [Register("androidx/appcompat/widget/Toolbar", DoNotGenerateAcw = true)]
    public class Toolbar : ViewGroup
    {
        private View.IOnClickListener _navigationListener;

        public Toolbar(Context context) : base(context) { }
        public Toolbar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Toolbar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected Toolbar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<NavigationClickEventArgs> NavigationClick;

        public virtual string Title { get; set; }
        public virtual string Subtitle { get; set; }
        public virtual Drawable NavigationIcon { get; set; }
        public IMenu Menu { get; } = new Menu();

        public void SetNavigationOnClickListener(View.IOnClickListener listener) => _navigationListener = listener;

        public void SetNavigationIcon(int resId) => NavigationIcon = new Drawable { ResourceId = resId };

        public void InflateMenu(int resId) => new MenuInflater(Context).Inflate(resId, Menu);

        /// <summary>A tap on the navigation (home/up) button.</summary>
        public void PerformNavigationClick()
        {
            _navigationListener?.OnClick(this);
            NavigationClick?.Invoke(this, new NavigationClickEventArgs(this));
        }

        public class NavigationClickEventArgs : EventArgs
        {
            public NavigationClickEventArgs(View view) { View = view; }
            public View View { get; }
        }
    }

    [Register("androidx/appcompat/widget/SwitchCompat", DoNotGenerateAcw = true)]
    public class SwitchCompat : CompoundButton
    {
        public SwitchCompat(Context context) : base(context) { }
        public SwitchCompat(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SwitchCompat(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }

        public string TextOn { get; set; }
        public string TextOff { get; set; }
    }

    [Register("androidx/appcompat/widget/AppCompatSpinner", DoNotGenerateAcw = true)]
    public class AppCompatSpinner : ViewGroup
    {
        public const int ModeDialog = 0;
        public const int ModeDropdown = 1;

        public AppCompatSpinner(Context context) : base(context) { }
        public AppCompatSpinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatSpinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }

    [Register("androidx/appcompat/widget/LinearLayoutCompat", DoNotGenerateAcw = true)]
    public class LinearLayoutCompat : LinearLayout
    {
        public LinearLayoutCompat(Context context) : base(context) { }
        public LinearLayoutCompat(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayoutCompat(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }

    [Register("androidx/appcompat/widget/AlertDialogLayout", DoNotGenerateAcw = true)]
    public class AlertDialogLayout : LinearLayoutCompat
    {
        public AlertDialogLayout(Context context) : base(context) { }
        public AlertDialogLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    [Register("androidx/appcompat/widget/ButtonBarLayout", DoNotGenerateAcw = true)]
    public class ButtonBarLayout : LinearLayout
    {
        public ButtonBarLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    [Register("androidx/appcompat/widget/FitWindowsFrameLayout", DoNotGenerateAcw = true)]
    public class FitWindowsFrameLayout : FrameLayout
    {
        public FitWindowsFrameLayout(Context context) : base(context) { }
        public FitWindowsFrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    [Register("androidx/appcompat/widget/FitWindowsLinearLayout", DoNotGenerateAcw = true)]
    public class FitWindowsLinearLayout : LinearLayout
    {
        public FitWindowsLinearLayout(Context context) : base(context) { }
        public FitWindowsLinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    [Register("androidx/appcompat/widget/AppCompatTextView", DoNotGenerateAcw = true)]
    public class AppCompatTextView : TextView
    {
        public AppCompatTextView(Context context) : base(context) { }
        public AppCompatTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }

    [Register("androidx/appcompat/widget/DialogTitle", DoNotGenerateAcw = true)]
    public class DialogTitle : AppCompatTextView
    {
        public DialogTitle(Context context) : base(context) { }
        public DialogTitle(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public DialogTitle(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }

    [Register("androidx/appcompat/widget/AppCompatButton", DoNotGenerateAcw = true)]
    public class AppCompatButton : Button
    {
        public AppCompatButton(Context context) : base(context) { }
        public AppCompatButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }

    [Register("androidx/appcompat/widget/AppCompatEditText", DoNotGenerateAcw = true)]
    public class AppCompatEditText : EditText
    {
        public AppCompatEditText(Context context) : base(context) { }
        public AppCompatEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }

    [Register("androidx/appcompat/widget/AppCompatImageView", DoNotGenerateAcw = true)]
    public class AppCompatImageView : ImageView
    {
        public AppCompatImageView(Context context) : base(context) { }
        public AppCompatImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }

    [Register("androidx/appcompat/widget/AppCompatCheckBox", DoNotGenerateAcw = true)]
    public class AppCompatCheckBox : CheckBox
    {
        public AppCompatCheckBox(Context context) : base(context) { }
        public AppCompatCheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public AppCompatCheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }
}
