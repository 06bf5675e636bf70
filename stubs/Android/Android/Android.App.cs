// Stand-in for Android (host): Android.App. Activity and Dialog keep their view tree, window, intent and state;
// lifecycle callbacks are virtual and empty and are driven by the host through the Perform* methods.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1,
        FirstUser = 1
    }

    public enum AlarmType
    {
        RtcWakeup = 0,
        Rtc = 1,
        ElapsedRealtimeWakeup = 2,
        ElapsedRealtime = 3
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 1073741824,
        NoCreate = 536870912,
        CancelCurrent = 268435456,
        UpdateCurrent = 134217728,
        Immutable = 67108864
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Theme { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public class Application : ContextWrapper
    {
        private static Application _current;

        public Application()
        {
            _current = this;
        }

        protected Application(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
            _current = this;
        }

        /// <summary>The application context: the last Application created, or a default one.</summary>
        public static Context Context => _current ??= new Application();

        public override Context ApplicationContext => this;

        public virtual void OnCreate()
        {
        }
    }

    public class Activity : ContextThemeWrapper
    {
        private LayoutInflater _layoutInflater;
        private MenuInflater _menuInflater;
        private Window _window;

        public Activity()
        {
            // As Activity.attach: the activity's base context is one of the app's package (here the application's).
            AttachBaseContext(Application.Context);
        }

        protected Activity(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>Called when an activity calls StartActivityForResult (context, intent, requestCode); the host sets it.</summary>
        public static Action<Activity, Intent, int> ActivityForResultStarter { get; set; }

        /// <summary>Called when an activity finishes; the host sets it (e.g. to pop it from its back stack).</summary>
        public static Action<Activity> ActivityFinisher { get; set; }

        public Window Window => _window ??= new Window(this);
        public Intent Intent { get; set; } = new Intent();
        public virtual string Title { get; set; }
        public LayoutInflater LayoutInflater => _layoutInflater ??= LayoutInflater.From(this);
        public virtual MenuInflater MenuInflater => _menuInflater ??= new MenuInflater(this);
        public IMenu OptionsMenu { get; private set; }
        public View ContentView { get; private set; }
        public bool IsFinishing { get; private set; }
        public bool IsDestroyed { get; private set; }
        /// <summary>False: the host here never recreates an activity for a configuration change.</summary>
        public bool IsChangingConfigurations => false;

        public virtual void SetContentView(int layoutResID)
        {
            SetContentView(LayoutInflater.Inflate(layoutResID, null));
        }

        public virtual void SetContentView(View view)
        {
            var decor = (ViewGroup)Window.DecorView;
            decor.RemoveAllViews();
            decor.AddView(view);
            ContentView = view;
        }

        public View FindViewById(int id) => Window.FindViewById(id);

        public T FindViewById<T>(int id) where T : View => Window.FindViewById<T>(id);

        /// <summary>
        /// Only marks the activity and calls the host hook; no OnPause, OnStop or OnDestroy runs
        /// here, while Android goes on to run the activity through them.
        /// </summary>
        public virtual void Finish()
        {
            IsFinishing = true;
            ActivityFinisher?.Invoke(this);
        }

        /// <summary>Sends the task to the background; there is no launcher here, so nothing else happens.</summary>
        public bool MoveTaskToBack(bool nonRoot) => true;

        private AndroidX.Fragment.App.FragmentManager _fragmentManager;

        /// <summary>
        /// The platform fragment manager (android.app.FragmentManager), typed here as the support one: the app puts
        /// its fragments on SupportFragmentManager, so this one holds none.
        /// </summary>
        public AndroidX.Fragment.App.FragmentManager FragmentManager => _fragmentManager ??= new AndroidX.Fragment.App.FragmentManager(null, null);

        public virtual void Recreate()
        {
            PerformPause();
            PerformStop();
            PerformDestroy();
            IsDestroyed = false;
            IsFinishing = false;
            // The same instance is created again with a null bundle; Android builds a new activity
            // instance and passes it the state saved by onSaveInstanceState.
            PerformCreate(null);
            PerformStart();
            PerformResume();
        }

        /// <summary>
        /// Runs the action at once on the calling thread; Android posts it to the UI thread when
        /// called from another thread.
        /// </summary>
        public void RunOnUiThread(Action action) => action();

        public virtual void StartActivityForResult(Intent intent, int requestCode)
        {
            ActivityForResultStarter?.Invoke(this, intent, requestCode);
        }

        public virtual void OnBackPressed() => Finish();

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        // The host drives the lifecycle through these (Android calls performCreate etc. the same way).
        public void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);
        public void PerformStart() => OnStart();
        public void PerformRestart() => OnRestart();
        public void PerformResume() => OnResume();
        public void PerformPause() => OnPause();
        public void PerformStop() => OnStop();
        public void PerformNewIntent(Intent intent) => OnNewIntent(intent);
        public void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        public void PerformDestroy()
        {
            IsDestroyed = true;
            OnDestroy();
        }

        /// <summary>Builds the options menu: a fresh menu handed to OnCreateOptionsMenu.</summary>
        public IMenu PerformCreateOptionsMenu()
        {
            var menu = new Menu();
            OptionsMenu = OnCreateOptionsMenu(menu) ? menu : null;
            return OptionsMenu;
        }

        /// <summary>
        /// Rebuilds the menu at once; Android only marks it invalid and rebuilds it later.
        /// </summary>
        public void InvalidateOptionsMenu() => PerformCreateOptionsMenu();

        /// <summary>Selects the options menu item with the given id (or a bare item, e.g. Android.Resource.Id.Home).</summary>
        public bool PerformOptionsItemSelected(int itemId)
        {
            // A hidden or disabled item takes no tap, as on Android; Up (not in the menu) always does.
            var item = OptionsMenu?.FindItem(itemId);
            if (item != null && (!item.IsEnabled || !item.IsVisible))
                return false;
            return OnOptionsItemSelected(item ?? new MenuItem(0, itemId, null));
        }
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        private bool _created;
        private Window _window;
        private IDialogInterfaceOnCancelListener _onCancelListener;
        private IDialogInterfaceOnDismissListener _onDismissListener;

        public Dialog(Context context)
            : this(context, 0)
        {
        }

        public Dialog(Context context, int themeResId)
        {
            Context = context;
            ThemeResId = themeResId;
        }

        protected Dialog(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        /// <summary>Raised for every dialog that is shown; lets the host see what is on the screen.</summary>
        public static event EventHandler DialogShown;

        public Context Context { get; }
        public int ThemeResId { get; }
        public Window Window => _window ??= new Window(Context);
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public bool CanceledOnTouchOutside { get; private set; } = true;
        public string TitleText { get; private set; }
        public LayoutInflater LayoutInflater => LayoutInflater.From(Context);

        public virtual void SetTitle(string title) => TitleText = title;
        public virtual void SetTitle(int titleId) => TitleText = Context?.GetString(titleId);
        public virtual void SetCancelable(bool flag) => Cancelable = flag;
        public virtual void SetCanceledOnTouchOutside(bool cancel) => CanceledOnTouchOutside = cancel;
        public void SetOnCancelListener(IDialogInterfaceOnCancelListener listener) => _onCancelListener = listener;
        public void SetOnDismissListener(IDialogInterfaceOnDismissListener listener) => _onDismissListener = listener;

        public virtual void SetContentView(int layoutResID) => SetContentView(LayoutInflater.Inflate(layoutResID, null));

        public virtual void SetContentView(View view)
        {
            var decor = (ViewGroup)Window.DecorView;
            decor.RemoveAllViews();
            decor.AddView(view);
        }

        public View FindViewById(int id) => Window.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => Window.FindViewById<T>(id);

        public virtual void Create()
        {
            if (_created)
                return;
            _created = true;
            OnCreate(null);
        }

        public virtual void Show()
        {
            Create();
            if (IsShowing)
                return;
            IsShowing = true;
            OnStart();
            DialogShown?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Unlike Android, Hide clears IsShowing, so a later Show runs OnStart and raises
        /// DialogShown again, and a later Dismiss returns early without OnStop or the dismiss
        /// listener.
        /// </summary>
        public virtual void Hide() => IsShowing = false;

        public virtual void Dismiss()
        {
            if (!IsShowing)
                return;
            IsShowing = false;
            OnStop();
            _onDismissListener?.OnDismiss(this);
        }

        public virtual void Cancel()
        {
            _onCancelListener?.OnCancel(this);
            Dismiss();
        }

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
    }

    public class DatePickerDialog : Dialog
    {
        private readonly IOnDateSetListener _listener;

        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth)
            : this(context, 0, listener, year, month, dayOfMonth)
        {
        }

        public DatePickerDialog(Context context, int themeResId, IOnDateSetListener listener, int year, int monthOfYear, int dayOfMonth)
            : base(context, themeResId)
        {
            _listener = listener;
            DatePicker = new DatePicker(context);
            DatePicker.UpdateDate(year, monthOfYear, dayOfMonth);
            SetContentView(DatePicker);
        }

        public DatePicker DatePicker { get; }

        /// <summary>The positive button: reports the picker's date to the listener and closes.</summary>
        public void Confirm()
        {
            _listener?.OnDateSet(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth);
            Dismiss();
        }

        public interface IOnDateSetListener : IJavaObject
        {
            void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
        }
    }

    public class TimePickerDialog : Dialog
    {
        private readonly IOnTimeSetListener _listener;

        public TimePickerDialog(Context context, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView)
            : this(context, 0, listener, hourOfDay, minute, is24HourView)
        {
        }

        public TimePickerDialog(Context context, int themeResId, IOnTimeSetListener listener, int hourOfDay, int minute, bool is24HourView)
            : base(context, themeResId)
        {
            _listener = listener;
            TimePicker = new TimePicker(context) { Hour = hourOfDay, Minute = minute };
            TimePicker.SetIs24HourView(is24HourView);
            SetContentView(TimePicker);
        }

        public TimePicker TimePicker { get; }

        /// <summary>The positive button: reports the picker's time to the listener and closes.</summary>
        public void Confirm()
        {
            _listener?.OnTimeSet(TimePicker, TimePicker.Hour, TimePicker.Minute);
            Dismiss();
        }

        public interface IOnTimeSetListener : IJavaObject
        {
            void OnTimeSet(TimePicker view, int hourOfDay, int minute);
        }
    }

    /// <summary>An alert dialog: title, custom view, single-choice items and buttons laid out as its content.</summary>
    public class AlertDialog : Dialog
    {
        public const int ButtonPositive = -1;
        public const int ButtonNegative = -2;

        private readonly Dictionary<int, Button> _buttons = new Dictionary<int, Button>();
        private readonly List<RadioButton> _items = new List<RadioButton>();
        private View _view;

        protected AlertDialog(Context context)
            : base(context)
        {
        }

        protected AlertDialog(Context context, int themeResId)
            : base(context, themeResId)
        {
        }

        public Button GetButton(int whichButton) => _buttons.TryGetValue(whichButton, out var button) ? button : null;

        public void SetView(View view) => _view = view;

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

        internal void SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler)
        {
            for (var i = 0; i < items.Length; i++)
            {
                var which = i;
                var item = new RadioButton(Context) { Text = items[i], Checked = i == checkedItem };
                item.Click += (sender, args) => handler?.Invoke(this, new DialogClickEventArgs(which));
                _items.Add(item);
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            var content = new LinearLayout(Context) { Orientation = Orientation.Vertical };
            if (TitleText != null)
                content.AddView(new TextView(Context) { Text = TitleText });
            if (_view != null)
                content.AddView(_view);
            if (_items.Count > 0)
            {
                var group = new RadioGroup(Context);
                foreach (var item in _items)
                    group.AddView(item);
                content.AddView(group);
            }
            foreach (var which in new[] { ButtonNegative, ButtonPositive })
            {
                if (_buttons.TryGetValue(which, out var button))
                    content.AddView(button);
            }
            SetContentView(content);
        }

        public class Builder : Java.Lang.Object
        {
            private readonly List<Action<AlertDialog>> _steps = new List<Action<AlertDialog>>();

            public Builder(Context context)
            {
                Context = context;
            }

            public Context Context { get; }

            public Builder SetTitle(string title) => Step(d => d.SetTitle(title));
            public Builder SetView(View view) => Step(d => d.SetView(view));
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(ButtonPositive, text, handler));
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Step(d => d.SetButton(ButtonNegative, text, handler));
            public Builder SetSingleChoiceItems(string[] items, int checkedItem, EventHandler<DialogClickEventArgs> handler) =>
                Step(d => d.SetSingleChoiceItems(items, checkedItem, handler));

            public AlertDialog Create()
            {
                var dialog = new AlertDialog(Context);
                foreach (var step in _steps)
                    step(dialog);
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

    public sealed class PendingIntent : Java.Lang.Object
    {
        private PendingIntent(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            Context = context;
            RequestCode = requestCode;
            Intent = intent;
            Flags = flags;
        }

        public Context Context { get; }
        public int RequestCode { get; }
        public Intent Intent { get; }
        public PendingIntentFlags Flags { get; }

        /// <summary>
        /// Always makes a new object and only stores the flags; Android returns the existing
        /// matching PendingIntent, and null for NoCreate when none exists.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) =>
            new PendingIntent(context, requestCode, intent, flags);

        public void Send() => Context.StartActivity(Intent);
    }

    /// <summary>Alarms are recorded; the host decides whether to fire them (nothing runs by itself).</summary>
    public class AlarmManager : Java.Lang.Object
    {
        public List<(AlarmType Type, long TriggerAtMillis, PendingIntent Operation)> Alarms { get; } =
            new List<(AlarmType, long, PendingIntent)>();

        /// <summary>
        /// Each call adds an entry; Android replaces an alarm already set for the same
        /// PendingIntent.
        /// </summary>
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation) => Alarms.Add((type, triggerAtMillis, operation));

        public void Cancel(PendingIntent operation) => Alarms.RemoveAll(a => a.Operation == operation);
    }
}
