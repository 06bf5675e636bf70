// Stand-in for MvvmCross's Android part: MvxAppCompatSpinner (MvvmCross.Droid.Support.V7.AppCompat.Widget) and its
// SelectedItem target binding. The spinner offers its ItemsSource; the user's pick (SetSelection, as the spinner's
// drop-down does) sets SelectedItem and reports it, so a layout's "SelectedItem Path" binding is two-way.
using System;
using System.Collections;
using System.Linq;
using Android.Content;
using Android.Util;
using MvvmCross.Binding;
using MvvmCross.Binding.Bindings.Target;

namespace MvvmCross.Droid.Support.V7.AppCompat.Widget
{
    public class MvxAppCompatSpinner : AndroidX.AppCompat.Widget.AppCompatSpinner
    {
        public MvxAppCompatSpinner(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
        }

        public IEnumerable ItemsSource { get; set; }

        public object SelectedItem { get; set; }

        public event EventHandler ItemSelected;

        /// <summary>The user picks the item at the position.</summary>
        public void SetSelection(int position)
        {
            SelectedItem = ItemsSource.Cast<object>().ElementAt(position);
            ItemSelected?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace MvvmCross.Droid.Support.V7.AppCompat.Target
{
    using MvvmCross.Droid.Support.V7.AppCompat.Widget;

    public class MvxAppCompatSpinnerSelectedItemBinding : MvxConvertingTargetBinding
    {
        public MvxAppCompatSpinnerSelectedItemBinding(MvxAppCompatSpinner spinner)
            : base(spinner)
        {
        }

        public override Type TargetType => typeof(object);

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        protected override void SetValueImpl(object target, object value) => ((MvxAppCompatSpinner)target).SelectedItem = value;

        public override void SubscribeToEvents() => ((MvxAppCompatSpinner)Target).ItemSelected += OnItemSelected;

        protected override void Dispose(bool isDisposing)
        {
            if (Target is MvxAppCompatSpinner spinner)
            {
                spinner.ItemSelected -= OnItemSelected;
            }
        }

        private void OnItemSelected(object sender, EventArgs e) => FireValueChanged(((MvxAppCompatSpinner)sender).SelectedItem);
    }
}
