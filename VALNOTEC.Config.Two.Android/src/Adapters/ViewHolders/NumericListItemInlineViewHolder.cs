/*
 * Shows an editable numeric field for a NumericListItemModel inside a list and can drive a
 * dialog's positive button. OnBindListItem subscribes to model changes to update visibility,
 * value, hint and label. It also subscribes to the edit field so typed text is parsed,
 * range-checked and pushed back to the model, then seeds the views through InitValues. Input
 * outside the model's Min..Max disables the positive button and is not written to the model.
 */
using Android.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Converters;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Services;
using MvvmCross;
using MvvmCross.Binding.Extensions;
using MvvmCross.Plugin.Visibility;
using System.Globalization;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders
{
	public class NumericListItemInlineViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
	{
		private readonly MvxVisibilityValueConverter _visbilityConverter;
		private readonly MvxVisibilityValueConverter _invertedVisibility;
		private readonly LongToStringConverter _longToStringConverter;
		private readonly Activity _activity;
		/// <summary>
		/// Holds the model's Value after InitValues, then the last value parsed from the field,
		/// whether or not that value was in range.
		/// </summary>
		private long _currentValue;
		/// <summary>
		/// May be null; the text-change handler then only updates the model.
		/// </summary>
		private readonly Button _positiveButton;
		private readonly IColorService _colorService;

		private NumericListItemModel _model;

		public View MainLayout { get; }
		public TextView Text { get; }
		public EditText Value { get; }
		public RecyclerView SubRecyclerView { get; }



		public NumericListItemInlineViewHolder(View view, Activity activity, Button positiveButton) : base(view)
		{
			if (view == null)
			{
				return;
			}

			_positiveButton = positiveButton;
			
			_colorService = Mvx.IoCProvider.Resolve<IColorService>();

			_visbilityConverter = new MvxVisibilityValueConverter();
			_invertedVisibility = new MvxInvertedVisibilityValueConverter();
			_longToStringConverter = new LongToStringConverter();
			_activity = activity;

			MainLayout = view.FindViewById<View>(Resource.Id.main_layout);
			Text = view.FindViewById<TextView>(Resource.Id.inline_numeric_text_view);
			Value = view.FindViewById<EditText>(Resource.Id.inline_numeric_value);
			SubRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.sub_items_recycler_view);
		}

		public void OnBindListItem(object listItem)
		{
			_model = listItem as NumericListItemModel;
			if (_model == null)
			{
				return;
			}

			_model.PropertyChanged += (sender, args) =>
			{
				switch (args.PropertyName)
				{
					case nameof(_model.IsVisible):
						var visibility = (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null, CultureInfo.CurrentCulture);

						MainLayout.Visibility = visibility;
						SubRecyclerView.Visibility = visibility;
						return;

					case nameof(_model.ObservableValue):
						// we don't want to catch letters or symbols
						string convertedLong = (string)_longToStringConverter.Convert(_model.ObservableValue, null, null, CultureInfo.CurrentCulture);

						// Writing only when the text differs avoids raising TextChanged again when
						// the model change came from the field itself.
						if (convertedLong != Value.Text)
						{
							Value.Text = convertedLong;
						}

						return;

					case nameof(_model.HintObservable):
						Value.Hint = _model.HintObservable;
						return;


					case nameof(_model.Text):
					case nameof(_model.Sufix):
						// extra " " is to create nice margin between the numbers and suffix
						Text.Text = _model.Text + " " + _model.Sufix;
						return;
				}
			};

			Value.TextChanged += (sender, args) =>
			{
				// The field's text is parsed back to a long on every change. The range check below
				// decides both the button state and whether the model receives the value.
				_currentValue = (long)_longToStringConverter.ConvertBack(Value.Text, null, null, CultureInfo.CurrentCulture);
				bool correctValue = IsCorrectValue(_currentValue, _model.Min, _model.Max);

				if (_positiveButton != null)
				{
					_positiveButton.Enabled = correctValue;

					// The button colour follows its enabled state: the theme's accent colour when
					// enabled, the disabled-text colour otherwise.
					if (_positiveButton.Enabled == true)
					{
						_positiveButton.SetTextColor(_activity.Resources.GetColor(_colorService.GetColorId(Resource.Attribute.colorAccent)));
					}
					else
					{
						_positiveButton.SetTextColor(_activity.Resources.GetColor(_colorService.GetColorId(Resource.Attribute.colorTextControlDisabled)));
					}
				}
				


				if (correctValue)
				{
					_model.Value = _currentValue;
				}
			};

			InitValues();
		}

		/// <summary>
		/// Both bounds are inclusive: with Min 0 and Max 100, the values 0 and 100 pass, while -1
		/// and 101 fail.
		/// </summary>
		private bool IsCorrectValue(long value, long min, long max)
		{
			if (value < min)
			{
				return false;
			}

			if (value > max)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Must run after _model is set and non-null; only MainLayout visibility is set here, not
		/// the sub-list's. The text-change handler is already attached, so setting Value.Text
		/// raises it, and it parses the text and updates the button state.
		/// </summary>
		private void InitValues()
		{
			MainLayout.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null, CultureInfo.CurrentCulture);

			Value.Text = (string)_longToStringConverter.Convert(_model.ObservableValue, null, null, CultureInfo.CurrentCulture);
			Value.Hint = _model.HintObservable;
			
			// extra " " is to create nice margin between the numbers and suffix
			Text.Text = _model.Text + " " + _model.Sufix;
			_currentValue = _model.Value;

			Value.RequestFocus();
		}
	}
}
