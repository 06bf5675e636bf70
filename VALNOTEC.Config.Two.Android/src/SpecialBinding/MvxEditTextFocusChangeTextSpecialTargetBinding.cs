using System;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding;
using MvvmCross.Platforms.Android.Binding.Target;

namespace VALNOTEC.Config.Two.Android.SpecialBinding
{
    /// <summary>
    /// "FocusText" target of an EditText: the view model gets the text only when the field loses
    /// focus, not on every key, and a value set while the user is typing in the field is not
    /// written over the text being edited.
    /// </summary>
    public class MvxEditTextFocusChangeTextSpecialTargetBinding : MvxAndroidTargetBinding
    {
        private bool _subscribed;

        public MvxEditTextFocusChangeTextSpecialTargetBinding(EditText editText)
            : base(editText)
        {
        }

        protected EditText EditText => Target as EditText;

        public override Type TargetType => typeof(string);

        public override MvxBindingMode DefaultMode => MvxBindingMode.TwoWay;

        protected override bool ShouldSkipSetValueForViewSpecificReasons(object target, object value)
        {
            return ((EditText)target).IsFocused;
        }

        protected override void SetValueImpl(object target, object value)
        {
            ((EditText)target).Text = (string)value ?? string.Empty;
        }

        public override void SubscribeToEvents()
        {
            var editText = EditText;
            if (editText == null)
            {
                return;
            }

            editText.FocusChange += HandleFocusChange;
            _subscribed = true;
        }

        private void HandleFocusChange(object sender, View.FocusChangeEventArgs e)
        {
            var editText = EditText;
            if (editText == null || e.HasFocus)
            {
                return;
            }

            FireValueChanged(editText.Text);
        }

        protected override void Dispose(bool isDisposing)
        {
            if (isDisposing)
            {
                var editText = EditText;
                if (editText != null && _subscribed)
                {
                    editText.FocusChange -= HandleFocusChange;
                    _subscribed = false;
                }
            }

            base.Dispose(isDisposing);
        }
    }
}
