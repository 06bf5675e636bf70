/*
 * Shows a masked password field for a PasswordTextListItemModel inside a list and keeps the field
 * and the model in sync in both directions. Both event handlers are kept in fields, so a rebind
 * can detach them from the previous model and field before attaching new ones. InitValues then
 * applies the value, hint, length limit, input type and masking.
 */
using Android.App;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Models.ListModels;
using Google.Android.Material.TextField;
using MvvmCross.Binding.Extensions;
using MvvmCross.Plugin.Visibility;
using System;
using System.ComponentModel;
using System.Globalization;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders
{
	public class PasswordTextListItemInlineViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
	{
		private readonly MvxVisibilityValueConverter _visbilityConverter;
		private readonly Activity _activity;
		
		private PasswordTextListItemModel _model;
		private PropertyChangedEventHandler _modelPropertyChangedHandler;
		private EventHandler<TextChangedEventArgs> _valueTextChangedHandler;

		public View MainLayout { get; }
		public TextView Text { get; }
		public TextInputEditText Value { get; }
		public RecyclerView SubRecyclerView { get; }



		public PasswordTextListItemInlineViewHolder(View view, Activity activity) : base(view)
		{
			if (view == null)
			{
				return;
			}
			
			_visbilityConverter = new MvxVisibilityValueConverter();
			_activity = activity;

			MainLayout = view.FindViewById<View>(Resource.Id.main_layout);
			Value = view.FindViewById<TextInputEditText>(Resource.Id.inline_text_input_edit_text);
			SubRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.sub_items_recycler_view);

			Text = view.FindViewById<TextView>(Resource.Id.inline_numeric_text_view);
		}

		public void OnBindListItem(object listItem)
		{
			// Detaching happens before _model is reassigned, because after that the old model can
			// no longer be reached.
			if (_model != null && _modelPropertyChangedHandler != null)
			{
				_model.PropertyChanged -= _modelPropertyChangedHandler;
			}

			_model = listItem as PasswordTextListItemModel;
			if (_model == null)
			{
				return;
			}

			_modelPropertyChangedHandler = (sender, args) =>
			{
				switch (args.PropertyName)
				{
					case nameof(_model.IsVisible):
						var visibility = (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null, CultureInfo.CurrentCulture);

						MainLayout.Visibility = visibility;
						SubRecyclerView.Visibility = visibility;
						return;

					case nameof(_model.Value):
						// The comparison skips redundant writes, so a model change that came from
						// this field does not set the text again and re-raise TextChanged.
						if (Value.Text != _model.Value)
						{
							Value.Text = _model.Value;
						}

						return;

					case nameof(_model.HintObservable):
						Value.Hint = _model.HintObservable;
						return;


					case nameof(_model.Text):
						Text.Text = _model.Text;
						return;
				}
			};
			_model.PropertyChanged += _modelPropertyChangedHandler;

			if (_valueTextChangedHandler != null)
			{
				Value.TextChanged -= _valueTextChangedHandler;
			}

			// Every edit is copied to the model as typed, with no validation; length is limited
			// only by the input filter set in InitValues.
			_valueTextChangedHandler = (sender, args) =>
			{
				_model.Value = Value.Text;
			};
			Value.TextChanged += _valueTextChangedHandler;

			InitValues();
		}

		private void InitValues()
		{
			MainLayout.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null, CultureInfo.CurrentCulture);

			// The text-change handler is already attached, so this assignment also writes the same
			// value back to the model.
			Value.Text = _model.Value;
			Value.Hint = _model.HintObservable;
			Value.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(_model.MaxLength) });
			// IsNumericOnly selects a numeric password input type, and a text password type is
			// used otherwise. The transformation method below masks the characters in both cases.
			Value.InputType = _model.IsNumericOnly ? InputTypes.ClassNumber | InputTypes.NumberVariationPassword : InputTypes.ClassText | InputTypes.TextVariationPassword;
			Value.TransformationMethod = PasswordTransformationMethod.Instance;

			Text.Text = _model.Text;

			Value.RequestFocus();
		}
	}
}
