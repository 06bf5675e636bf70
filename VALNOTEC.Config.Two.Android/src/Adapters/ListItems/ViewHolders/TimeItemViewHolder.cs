/*
 * Binds a TimeListItemModel to a row that shows a label, a time and an info line, and lets the
 * user pick a new time. OnBindListItem detaches the handler of the previous model, builds a new
 * PropertyChanged handler and a click handler, and calls InitValues to fill every view. The click
 * opens a TimePickerFragment whose callback writes the chosen time back into the model. The Value
 * text changes only when the model then reports Time.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Android.Views.AndroidViews;
using FFImageLoading;
using FFImageLoading.Svg.Platform;
using FFImageLoading.Views;
using MvvmCross.Converters;
using MvvmCross.Plugin.Visibility;
using Application.Core.MvvmApp.Converters;
using Application.Core.MvvmApp.Models.ListModels;



namespace VALNOTEC.Config.Two.Android.Adapters.ListItems.ViewHolders
{
	public class TimeItemViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
	{
		private readonly MvxVisibilityValueConverter _visbilityConverter;
		private readonly MvxVisibilityValueConverter _invertedVisibilityConverter;
		private readonly EnumDescriptionToStringConverter _enumDescriptionConverter;

		/// <summary>
		/// This is only used to reach a support fragment manager, so it must be an
		/// AppCompatActivity when a row is clicked, or the cast yields null.
		/// </summary>
		private readonly Activity _activity;
		private TimeListItemModel _model;
		/// <summary>
		/// The delegate is kept so that exactly this instance can be unsubscribed at the next bind,
		/// because a lambda cannot be removed from the event otherwise.
		/// </summary>
		private System.ComponentModel.PropertyChangedEventHandler _propertyChangedHandler;

		public View MainLayout { get; }
		public TextView Text { get; }
		public TextView Value { get; }
		public TextView Info { get; }

		public TimeItemViewHolder(View view, Activity activity) : base(view)
		{
			// With a null view, every converter, the activity and the views stay null.
			if (view == null)
				return;

			_activity = activity;
			_visbilityConverter = new MvxVisibilityValueConverter();
			_invertedVisibilityConverter = new MvxInvertedVisibilityValueConverter();
			_enumDescriptionConverter = new EnumDescriptionToStringConverter();

			_activity = activity;
			_visbilityConverter = new MvxVisibilityValueConverter();
			_invertedVisibilityConverter = new MvxInvertedVisibilityValueConverter();
			_enumDescriptionConverter = new EnumDescriptionToStringConverter();

			MainLayout = view.FindViewById<View>(Resource.Id.list_item_layout);
			Text = view.FindViewById<TextView>(Resource.Id.item_text);
			Value = view.FindViewById<TextView>(Resource.Id.value_text);
			Info = view.FindViewById<TextView>(Resource.Id.item_info);
		}

		public void OnBindListItem(object listItem)
		{
			// This runs before _model is replaced, because once the field is overwritten the old
			// model could no longer be reached to detach the handler.
			if (_model != null && _propertyChangedHandler != null)
				_model.PropertyChanged -= _propertyChangedHandler;
			_model = listItem as TimeListItemModel;
			if (_model == null)
				return;

			// The handler from the previous bind is removed above, so only the model currently
			// shown updates this holder's views.
			_propertyChangedHandler = (sender, args) =>
			{
				// The lambda reads the _model field and not a captured local, so it acts on
				// whichever model is bound when the event fires.
				switch (args.PropertyName)
				{
					case nameof(_model.IsVisible):
						MainLayout.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null, CultureInfo.CurrentCulture);
						break;
					case nameof(_model.IsValid):
						// This row has no invalid text, so an invalid item only hides its label.
						Text.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsValid, null, null, CultureInfo.CurrentCulture);
						break;
					case nameof(_model.Text):
						Text.Text = _model.Text;
						break;
					case nameof(_model.Time):
						// The format is 24-hour, so a time of 9:05 PM shows as 21:05.
						Value.Text = _model.Time.ToString("HH:mm");
						break;
					case nameof(_model.Info):
						Info.Text = _model.Info;
						Info.Visibility = (ViewStates)_visbilityConverter.Convert(_model.Info, null, null, CultureInfo.CurrentCulture);
						break;
				}

			};
			_model.PropertyChanged += _propertyChangedHandler;
			// This click handler is added again on each bind.
			MainLayout.Click += (events, args) =>
			{
				// No dialog opens while FastClickLock.CanClick returns false.
				if (!FastClickLock.CanClick())
					return;

				TimePickerFragment.NewInstance(delegate (DateTime time)
				{
					// The _model field is read when the picker reports its result, so the time
					// goes to whichever model is bound to the holder at that moment.
					_model.Time = time;
				}).Show((_activity as AppCompatActivity).SupportFragmentManager, "dialog");
			};
			InitValues();
		}

		private void InitValues()
		{
			MainLayout.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null, CultureInfo.CurrentCulture);
			Text.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsValid, null, null, CultureInfo.CurrentCulture);
			Text.Text = _model.Text;
			Info.Text = _model.Info;
			Value.Text = _model.Time.ToString("HH:mm");
			Info.Visibility = (ViewStates)_visbilityConverter.Convert(_model.Info, null, null, CultureInfo.CurrentCulture);
		}

	}
}
