/*
 * Shows a model's text value in a numeric-input row for a TextListItemModel and keeps it in sync
 * with the model in both directions. On each bind it moves its property-change handler to the new
 * model, attaches a single text-change handler and seeds the views through InitValues. Edits are
 * written to the model's Value, while model changes arrive through ObservableValue.
 */
using Android.App;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Models.ListModels;
using MvvmCross.Binding.Extensions;
using MvvmCross.Plugin.Visibility;
using System;
using System.Globalization;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders
{
	public class TextNumericListItemInlineViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
	{
		private readonly MvxVisibilityValueConverter _visbilityConverter;
		private readonly Activity _activity;
		
		private TextListItemModel _model;
		private System.ComponentModel.PropertyChangedEventHandler _propertyChangedHandler;

		public View MainLayout { get; }
		public TextView Text { get; }
		public TextView Value { get; }
		public RecyclerView SubRecyclerView { get; }



		public TextNumericListItemInlineViewHolder(View view, Activity activity) : base(view)
		{
			if (view == null)
			{
				return;
			}


			_visbilityConverter = new MvxVisibilityValueConverter();
			_activity = activity;

			MainLayout = view.FindViewById<View>(Resource.Id.main_layout);
			Text = view.FindViewById<TextView>(Resource.Id.inline_numeric_text_view);
			Value = view.FindViewById<TextView>(Resource.Id.inline_numeric_value);
			SubRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.sub_items_recycler_view);
		}
		
		public void OnBindListItem(object listItem)
		{
			if (_model != null && _propertyChangedHandler != null)
			{
				_model.PropertyChanged -= _propertyChangedHandler;
			}

			_model = listItem as TextListItemModel;
			if (_model == null)
			{
				return;
			}

			// The handler is detached from the previous model before it is attached to the new one,
			// so a rebound holder reacts only to the model it currently shows.
			_propertyChangedHandler = (sender, args) =>
			{
				switch (args.PropertyName)
				{
					case nameof(_model.IsVisible):
						var visibility = (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null, CultureInfo.CurrentCulture);

						MainLayout.Visibility = visibility;
						SubRecyclerView.Visibility = visibility;
						return;

					case nameof(_model.ObservableValue):
						// Writing only differing text means an update that echoes the field's own
						// edit does not raise TextChanged again.
						if (Value.Text != _model.ObservableValue)
						{
							Value.Text = _model.ObservableValue;
						}

						return;

					case nameof(_model.HintObservable):
						Value.Hint = _model.HintObservable;
						return;


					case nameof(_model.Text):
						if (Text.Text != _model.Text)
						{
							Text.Text = _model.Text;
						}

						return;
				}
			};

			_model.PropertyChanged += _propertyChangedHandler;

			// A method group is used, so removing and re-adding it keeps exactly one subscription
			// however often the holder is rebound.
			Value.TextChanged -= OnValueTextChanged;
			Value.TextChanged += OnValueTextChanged;

			InitValues();
		}

		private void OnValueTextChanged(object sender, TextChangedEventArgs args)
		{
			// Reads _model at event time, so edits go to the currently bound model without
			// resubscribing.
			_model.Value = Value.Text;
		}

		private void InitValues()
		{
			MainLayout.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null, CultureInfo.CurrentCulture);
			// The sub-list's visibility is set here along with the row's, so both start in the
			// same state.
			SubRecyclerView.Visibility = MainLayout.Visibility;

			// The text-change handler is already attached, so seeding the field also writes
			// ObservableValue into the model's Value.
			Value.Text = _model.ObservableValue;
			Value.Hint = _model.HintObservable;
			Value.InputType = InputTypes.ClassNumber;

			Text.Text = _model.Text;

			Value.RequestFocus();
		}
	}
}
