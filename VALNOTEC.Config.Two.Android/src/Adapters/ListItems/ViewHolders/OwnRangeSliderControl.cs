/*
 * Subclasses the Xamarin range slider only to add two public methods that set its absolute minimum
 * and maximum; RangeSliderListItemModelViewHolder calls the maximum one. Every constructor just
 * forwards to the base.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Java.Lang;
using Xamarin.RangeSlider;

namespace VALNOTEC.Config.Two.Android.Adapters.ListItems.ViewHolders
{
    public class OwnRangeSliderControl : RangeSliderControl
    {
        /// <summary>
        /// Used by the Xamarin.Android runtime when it wraps an existing Java instance of this
        /// view.
        /// </summary>
        protected OwnRangeSliderControl(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public OwnRangeSliderControl(Context context) : base(context)
        {
        }

        public OwnRangeSliderControl(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public OwnRangeSliderControl(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public OwnRangeSliderControl(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }
        public void SetAbsoluteMinValue(float value)
        {
            AbsoluteMinValue = value;
        }

        public void SetAbsoluteMaxValue(float value)
        {
            AbsoluteMaxValue = value;
        }
    }
}
