// Stand-in for Android (host): Android.Widget. Widgets keep their state (text, hint, checked, progress...);
// setting Text runs the input filters and raises the text-changed callbacks; PerformClick toggles checkable
// widgets and raises Click.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Text.Method;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public FrameLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public enum Orientation
    {
        Horizontal = 0,
        Vertical = 1
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Orientation Orientation { get; set; } = Orientation.Horizontal;
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ListView : ViewGroup
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class TextView : View
    {
        private readonly List<ITextWatcher> _watchers = new List<ITextWatcher>();
        private IInputFilter[] _filters = new IInputFilter[0];
        private string _text = string.Empty;
        private Java.Lang.ICharSequence _formatted;

        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
            Editable = 2
        }

        /// <summary>The text. Setting it runs the input filters, then the text watchers and TextChanged (as setText does).</summary>
        public virtual string Text
        {
            get => _text;
            set => SetText(value, BufferType.Normal);
        }

        /// <summary>The text with its spans (kept as given when no input filter changed it).</summary>
        public Java.Lang.ICharSequence TextFormatted
        {
            get => _formatted ?? new SpannableString(_text);
            set
            {
                SetText(value?.ToString(), BufferType.Normal);
                if (value != null && value.ToString() == _text)
                    _formatted = value;
            }
        }

        public virtual string Hint { get; set; }
        public virtual InputTypes InputType { get; set; } = InputTypes.ClassText;
        public virtual ITransformationMethod TransformationMethod { get; set; }
        public Color? TextColor { get; private set; }
        public int Length() => _text.Length;
        public int SelectionStart { get; private set; }
        public int SelectionEnd { get; private set; }

        /// <summary>
        /// The type argument is ignored here and the text is always kept as a plain string, unlike
        /// Android, where the buffer type decides whether the stored text is spannable or editable.
        /// </summary>
        public void SetText(string text, BufferType type)
        {
            var value = ApplyFilters(text ?? string.Empty);
            var old = _text;
            _formatted = null;
            foreach (var watcher in _watchers.ToArray())
                watcher.BeforeTextChanged(new SpannableString(old), 0, old.Length, value.Length);
            _text = value;
            // The cursor is put at the end of the new text, unlike Android, where setText on an
            // EditText leaves the cursor at the start until SetSelection moves it.
            SelectionStart = SelectionEnd = value.Length;
            var seq = new SpannableString(value);
            foreach (var watcher in _watchers.ToArray())
                watcher.OnTextChanged(seq, 0, old.Length, value.Length);
            TextChanged?.Invoke(this, new TextChangedEventArgs(seq, 0, old.Length, value.Length));
            // Watchers get a fresh copy of the text, so edits made in AfterTextChanged are lost,
            // unlike an Android EditText, whose watchers get the live editable buffer and can
            // change the shown text.
            var editable = new SpannableStringBuilder(_text);
            foreach (var watcher in _watchers.ToArray())
                watcher.AfterTextChanged(editable);
        }

        public void SetFilters(IInputFilter[] filters) => _filters = filters ?? new IInputFilter[0];

        public IInputFilter[] GetFilters() => _filters;

        public void AddTextChangedListener(ITextWatcher watcher) => _watchers.Add(watcher);

        public void SetTextColor(Color color) => TextColor = color;

        protected void SetSelectionRange(int start, int stop)
        {
            SelectionStart = start;
            SelectionEnd = stop;
        }

        private string ApplyFilters(string text)
        {
            foreach (var filter in _filters)
            {
                var result = filter.FilterFormatted(new SpannableString(text), 0, text.Length, new SpannableString(string.Empty), 0, 0);
                if (result != null)
                    text = result.ToString();
            }
            return text;
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public void SelectAll() => SetSelectionRange(0, Length());

        /// <summary>
        /// Any index is accepted here, unlike Android, which throws an IndexOutOfBoundsException
        /// for an index beyond the text length.
        /// </summary>
        public void SetSelection(int index) => SetSelectionRange(index, index);
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public abstract class CompoundButton : Button
    {
        private bool _checked;

        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        /// <summary>Checked state (a click toggles it); a change raises CheckedChange.</summary>
        public virtual bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value)
                    return;
                _checked = value;
                OnCheckedChanged();
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public virtual void Toggle() => Checked = !Checked;

        protected virtual void OnCheckedChanged()
        {
        }

        protected override void OnPerformClick() => Toggle();

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; }
            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public RadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RadioButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected RadioButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>A radio button is only checked by a click, never unchecked.</summary>
        public override void Toggle()
        {
            if (!Checked)
                Checked = true;
        }

        /// <summary>Unchecks the other radio buttons of the same group (parent).</summary>
        protected override void OnCheckedChanged()
        {
            // Sibling radio buttons are unchecked under any ViewGroup parent, unlike Android,
            // where only a RadioGroup parent keeps its radio buttons mutually exclusive.
            if (!Checked || !(Parent is ViewGroup group))
                return;
            for (var i = 0; i < group.ChildCount; i++)
            {
                if (group.GetChildAt(i) is RadioButton other && other != this)
                    other.Checked = false;
            }
        }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { }
        public RadioGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected RadioGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ToggleButton : CompoundButton
    {
        public ToggleButton(Context context) : base(context) { }
        public ToggleButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ToggleButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ToggleButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        private string _textOn = "ON";
        private string _textOff = "OFF";

        public string TextOn
        {
            get => _textOn;
            set { _textOn = value; SyncText(); }
        }

        public string TextOff
        {
            get => _textOff;
            set { _textOff = value; SyncText(); }
        }

        /// <summary>The shown text follows the checked state (TextOn / TextOff).</summary>
        protected override void OnCheckedChanged() => SyncText();

        private void SyncText() => Text = Checked ? _textOn : _textOff;
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Drawable Drawable { get; private set; }
        public Bitmap ImageBitmap { get; private set; }

        public virtual void SetImageBitmap(Bitmap bm)
        {
            // Only ImageBitmap is set and Drawable keeps its old value, unlike Android, where
            // setImageBitmap wraps the bitmap in a BitmapDrawable that getDrawable then returns.
            ImageBitmap = bm;
        }

        public virtual void SetImageDrawable(Drawable drawable) => Drawable = drawable;
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ImageButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ImageButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ProgressBar : View
    {
        private int _progress;

        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ProgressBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual bool Indeterminate { get; set; }
        /// <summary>
        /// Lowering Max does not clamp a larger current Progress in this stub, unlike Android's
        /// setMax, which pulls the progress down to the new maximum.
        /// </summary>
        public virtual int Max { get; set; } = 100;
        public virtual ColorStateList ProgressTintList { get; set; }

        public virtual int Progress
        {
            get => _progress;
            set
            {
                // Indeterminate is not checked here, unlike Android, where setProgress does
                // nothing while the bar is indeterminate.
                var clamped = Math.Max(0, Math.Min(Max, value));
                if (clamped == _progress)
                    return;
                _progress = clamped;
                OnProgressRefresh(clamped, false);
            }
        }

        /// <summary>Sets the progress as the user's drag would (fromUser = true).</summary>
        public void SetProgressFromUser(int value)
        {
            var clamped = Math.Max(0, Math.Min(Max, value));
            _progress = clamped;
            OnProgressRefresh(clamped, true);
        }

        protected virtual void OnProgressRefresh(int progress, bool fromUser)
        {
        }
    }

    public class SeekBar : ProgressBar
    {
        public SeekBar(Context context) : base(context) { }
        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SeekBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected SeekBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>Raised on every progress change, with FromUser telling a drag from a program change.</summary>
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

        protected override void OnProgressRefresh(int progress, bool fromUser) =>
            ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, progress, fromUser));

        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser)
            {
                SeekBar = seekBar;
                Progress = progress;
                FromUser = fromUser;
            }

            public SeekBar SeekBar { get; }
            public int Progress { get; }
            public bool FromUser { get; }
        }
    }

    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { }
        public DatePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected DatePicker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Year, Month and DayOfMonth start at 0 in this stub, unlike Android, where a new
        /// DatePicker shows the current date.
        /// </summary>
        public int Year { get; private set; }
        /// <summary>Month, 0 based (Java style).</summary>
        public int Month { get; private set; }
        public int DayOfMonth { get; private set; }
        public long MaxDate { get; set; }
        public long MinDate { get; set; }

        public void UpdateDate(int year, int month, int dayOfMonth)
        {
            // MinDate and MaxDate are not applied here, unlike Android, which clamps the updated
            // date into that range.
            Year = year;
            Month = month;
            DayOfMonth = dayOfMonth;
        }
    }

    public class TimePicker : FrameLayout
    {
        public TimePicker(Context context) : base(context) { }
        public TimePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected TimePicker(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Hour and Minute start at 0 in this stub, unlike Android, where a new TimePicker shows
        /// the current time.
        /// </summary>
        public int Hour { get; set; }
        public int Minute { get; set; }
        public bool Is24HourView { get; private set; }

        public void SetIs24HourView(bool is24HourView) => Is24HourView = is24HourView;
    }

}
