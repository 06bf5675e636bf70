/*
 * Binds a CheckableListItemModel to a row like the plain checkable row, with an added move handle
 * whose visibility is fixed when the holder is built. OnBindListItem subscribes to model changes
 * and to the row click, then InitValues fills every view, and ProprtyChangedAction keeps single
 * views in step afterwards. Every bound row toggles on click, because read-only state is not
 * consulted here. OnItemSelected and OnItemClear highlight the row during a touch gesture.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Android.Content;
using Android.Graphics;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Views.AndroidViews;
using FFImageLoading;
using FFImageLoading.Svg.Platform;
using FFImageLoading.Views;
using MvvmCross.Converters;
using MvvmCross.Plugin.Visibility;
using Application.Core.MvvmApp.Models.ListModels;

namespace VALNOTEC.Config.Two.Android.Adapters.ListItems.ViewHolders
{
	public class TouchCheckableListItemViewHolder : RecyclerView.ViewHolder, IBindableViewHolder, IItemTouchHelperViewHolder
	{
		private readonly MvxVisibilityValueConverter _visbilityConverter;
		private readonly MvxVisibilityValueConverter _invertedVisibility;

		/// <summary>
		/// The flag is set once per holder, so every item later bound to this holder shows or hides
		/// the move handle the same way.
		/// </summary>
		private readonly bool _isMovable;
		private CheckableListItemModel _model;

		public ImageButton MoveImage { get; }
		public View MainLayout { get; }
		public TextView Text { get; }
		public TextView InvalidText { get; }
		public TextView Info { get; }
		public SwitchCompat SwitchCompat { get; }

		public TouchCheckableListItemViewHolder(View view, bool isMovable) : base(view)
		{
			// With a null view, the converters, the flag's views and the move handle stay unset.
			if (view == null)
				return;

			_visbilityConverter = new MvxVisibilityValueConverter();
			_invertedVisibility = new MvxInvertedVisibilityValueConverter();
			
			_isMovable = isMovable;
			MainLayout = view.FindViewById<View>(Resource.Id.list_item_layout);
			SwitchCompat = view.FindViewById<SwitchCompat>(Resource.Id.check_box);
			Text = view.FindViewById<TextView>(Resource.Id.item_text);
			InvalidText = view.FindViewById<TextView>(Resource.Id.item_text_invalid);
			Info = view.FindViewById<TextView>(Resource.Id.item_info);

			MoveImage = view.FindViewById<ImageButton>(Resource.Id.move);
		}

		public void OnBindListItem(object listItem)
		{
			_model = listItem as CheckableListItemModel;
			if (_model == null)
				return;

			// Removing the handler before adding it keeps a single subscription when the same
			// model is bound again.
			_model.PropertyChanged -= ProprtyChangedAction;
			_model.PropertyChanged += ProprtyChangedAction;

			// The click handler is attached on every bind with no read-only branch, and the row's
			// alpha is never changed in this holder.
			ItemView.Click -= ClickAction;
			ItemView.Click += ClickAction;

			InitValues();
		}

		void ProprtyChangedAction(object sender, PropertyChangedEventArgs args)
		{
			switch (args.PropertyName)
			{
				case nameof(_model.Checked):
					SwitchCompat.Checked = _model.Checked;
					break;
				case nameof(_model.CheckedObservable):
					SwitchCompat.Checked = _model.CheckedObservable;
					break;
				case nameof(_model.Text):
					Text.Text = _model.Text;
					InvalidText.Text = _model.Text;
					break;
				case nameof(_model.Info):
					Info.Text = _model.Info;
					Info.Visibility = (ViewStates)_visbilityConverter.Convert(_model.Info, null, null, CultureInfo.CurrentCulture);
					break;
				case nameof(_model.IsValid):
					Text.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsValid, null, null, CultureInfo.CurrentCulture);
					// The inverted converter makes InvalidText the opposite of Text: with IsValid
					// false, Text hides and InvalidText shows.
					InvalidText.Visibility = (ViewStates)_invertedVisibility.Convert(_model.IsValid, null, null, CultureInfo.CurrentCulture);
					break;
				case nameof(_model.IsVisible):
					MainLayout.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null, CultureInfo.CurrentCulture);
					break;
			}
		}

		private void ClickAction(object sender, EventArgs args)
		{
			if (SwitchCompat == null)
				return;

			// The switch is not set here; it follows once the model raises Checked.
			_model.Checked = !_model.Checked;
		}

		private void InitValues()
		{
			SwitchCompat.Checked = _model.Checked;
			// The second assignment overwrites the first, so after binding the switch shows
			// CheckedObservable.
			SwitchCompat.Checked = _model.CheckedObservable;
			Text.Text = _model.Text;
			InvalidText.Text = _model.Text;
			Info.Text = _model.Info;
			Info.Visibility = (ViewStates)_visbilityConverter.Convert(_model.Info, null, null, CultureInfo.CurrentCulture);
			Text.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsValid, null, null, CultureInfo.CurrentCulture);
			InvalidText.Visibility = (ViewStates)_invertedVisibility.Convert(_model.IsValid, null, null, CultureInfo.CurrentCulture);
			MainLayout.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null, CultureInfo.CurrentCulture);
			// MoveImage depends on _isMovable and not on the model, and ProprtyChangedAction never
			// touches it.
			MoveImage.Visibility = (ViewStates)_visbilityConverter.Convert(_isMovable, null, null, CultureInfo.CurrentCulture);
		}

		public void OnItemSelected()
		{
			// A dark gray background marks the row while a touch gesture holds it, and OnItemClear
			// sets it back to transparent.
			MainLayout.SetBackgroundColor(Color.DarkGray);
		}

		public void OnItemClear()
		{
			MainLayout.SetBackgroundColor(Color.Transparent);
		}
	}
}
