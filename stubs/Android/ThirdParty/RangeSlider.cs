// Stand-in for Xamarin.RangeSlider: a two-thumb slider that keeps its absolute range and selected values (each
// clamped to the range, the lower one never above the upper one) and raises LowerValueChanged / UpperValueChanged
// when a value is set with notification. No drawing or touch tracking.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Xamarin.RangeSlider
{
    public class RangeSliderControl : ImageView
    {
        private float _selectedMin;
        private float _selectedMax = 100f;

        public RangeSliderControl(Context context) : base(context) { }
        public RangeSliderControl(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RangeSliderControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public RangeSliderControl(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr) { }
        protected RangeSliderControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler LowerValueChanged;
        public event EventHandler UpperValueChanged;

        public float AbsoluteMinValue { get; set; }
        public float AbsoluteMaxValue { get; set; } = 100f;

        public float GetSelectedMinValue() => _selectedMin;

        public float GetSelectedMaxValue() => _selectedMax;

        public void SetSelectedMinValue(float value, bool notify = true)
        {
            _selectedMin = Math.Max(AbsoluteMinValue, Math.Min(value, Math.Min(_selectedMax, AbsoluteMaxValue)));
            if (notify)
                LowerValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public void SetSelectedMaxValue(float value, bool notify = true)
        {
            _selectedMax = Math.Min(AbsoluteMaxValue, Math.Max(value, Math.Max(_selectedMin, AbsoluteMinValue)));
            if (notify)
                UpperValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
