/*
 * Adds a lower value to the slider, kept by the same rules as Value. LowerValue reads 0 when
 * hidden and ObservableLowerValue reads the stored value. Both setters clamp to Min and Max,
 * notify the twin property and run ChangeStateAction.
 */
using System.Linq.Expressions;

namespace Application.Core.MvvmApp.Models.ListModels
{
	public class RangeSliderListItemModel : SliderListItemModel
	{
		private long _lowerValue;
		public long LowerValue
		{
			get
			{
				if (!IsVisible) return 0;
				return _lowerValue;
			}
			set
			{
				if (value < Min) value = Min;
				if (value > Max) value = Max;
				SetProperty(ref _lowerValue, value);
				RaisePropertyChanged(() => ObservableLowerValue);
				ChangeStateAction?.Invoke();
			}
		}

		public long ObservableLowerValue
		{
			get
            {
				return _lowerValue;
            }
			set
            {
				if (value < Min) value = Min;
				if (value > Max) value = Max;
				SetProperty(ref _lowerValue, value);
				RaisePropertyChanged(() => LowerValue);
				ChangeStateAction?.Invoke();
			}
		}
	}
}
