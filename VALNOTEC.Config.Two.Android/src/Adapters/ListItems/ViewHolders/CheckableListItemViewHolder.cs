/*
 * Binds a CheckableListItemModel to a list row that has a switch, a normal text, an invalid text
 * and an info line. OnBindListItem subscribes to the model's PropertyChanged event and to the
 * row's click, then InitValues copies every model value into the views. After that,
 * ProprtyChangedAction updates single views as properties change. A click flips the model's
 * Checked value, and the switch follows only through the change notification. OnItemSelected and
 * OnItemClear color the row's background while a touch gesture selects it.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Android.Views.AndroidViews;
using FFImageLoading;
using FFImageLoading.Svg.Platform;
using FFImageLoading.Views;
using MvvmCross.Converters;
using MvvmCross.Plugin.Visibility;
using Application.Core.MvvmApp.Models.ListModels;

namespace VALNOTEC.Config.Two.Android.Adapters.ListItems.ViewHolders
{
	public class CheckableListItemViewHolder : RecyclerView.ViewHolder, IBindableViewHolder, IItemTouchHelperViewHolder
	{
		/// <summary>
		/// Both converters turn a model value into ViewStates, and the inverted one gives the
		/// opposite result, so for a given IsValid just one of Text and InvalidText is shown.
		/// </summary>
		private readonly MvxVisibilityValueConverter _visbilityConverter;
		private readonly MvxVisibilityValueConverter _invertedVisibility;

		private CheckableListItemModel _model;

		public View MainLayout { get; }
		public TextView Text { get; }
		public TextView InvalidText { get; }
		public TextView Info { get; }
		public SwitchCompat SwitchCompat { get; }

		public CheckableListItemViewHolder(View view) : base(view)
		{
			// With a null view, every converter and view stays null, so such a holder cannot be
			// bound.
			if (view == null)
				return;

			_visbilityConverter = new MvxVisibilityValueConverter();
			_invertedVisibility = new MvxInvertedVisibilityValueConverter();

			MainLayout = view.FindViewById<View>(Resource.Id.list_item_layout);
			SwitchCompat = view.FindViewById<SwitchCompat>(Resource.Id.check_box);
			Text = view.FindViewById<TextView>(Resource.Id.item_text);
			InvalidText = view.FindViewById<TextView>(Resource.Id.item_text_invalid);
			Info = view.FindViewById<TextView>(Resource.Id.item_info);
		}

		public void OnBindListItem(object listItem)
		{
			_model = listItem as CheckableListItemModel;
			if (_model == null)
				return;

			// Removing the handler before adding it keeps a single subscription when the same
			// model is bound to this holder again.
			_model.PropertyChanged -= ProprtyChangedAction;
			_model.PropertyChanged += ProprtyChangedAction;

			// A read-only row gets no click subscription and is shown at 60% opacity. The click
			// handler is removed on this path, so a recycled holder that was editable before
			// stops toggling.
			if (!_model.IsReadOnly)
			{
				ItemView.Click -= ClickAction;
				ItemView.Click += ClickAction;
				ItemView.Alpha = 1;
			}
			else
			{
				ItemView.Click -= ClickAction;
				ItemView.Alpha = 0.6f;
			}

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
					InvalidText.Visibility = (ViewStates)_invertedVisibility.Convert(_model.IsValid, null, null, CultureInfo.CurrentCulture);
					break;
				case nameof(_model.IsVisible):
					MainLayout.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null, CultureInfo.CurrentCulture);
					break;
				// Read-only state can change while the row is on screen, and this case repeats the
				// two branches of OnBindListItem.
				case nameof(_model.IsReadOnly):
					if (_model.IsReadOnly)
					{
						ItemView.Click -= ClickAction;
						ItemView.Alpha = 0.6f;
					}
					else
					{
						ItemView.Click -= ClickAction;
						ItemView.Click += ClickAction;
						ItemView.Alpha = 1;
					}
					break;
			}
		}


		private void ClickAction(object sender, EventArgs args)
		{
			if (SwitchCompat == null)
				return;

			// Only the model changes here, and the switch is redrawn when the model reports
			// Checked to ProprtyChangedAction.
			_model.Checked = !_model.Checked;
		}

		private void InitValues()
		{
			// The second assignment overwrites the first, so after binding the switch shows
			// CheckedObservable.
			SwitchCompat.Checked = _model.Checked;
			SwitchCompat.Checked = _model.CheckedObservable;
			Text.Text = _model.Text;
			InvalidText.Text = _model.Text;
			Info.Text = _model.Info;
			Info.Visibility = (ViewStates)_visbilityConverter.Convert(_model.Info, null, null, CultureInfo.CurrentCulture);
			Text.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsValid, null, null, CultureInfo.CurrentCulture);
			InvalidText.Visibility = (ViewStates)_invertedVisibility.Convert(_model.IsValid, null, null, CultureInfo.CurrentCulture);
			MainLayout.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null, CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// A dark gray background marks the row while a touch gesture holds it, and OnItemClear
		/// sets it back to transparent.
		/// </summary>
		public void OnItemSelected()
		{
			MainLayout.SetBackgroundColor(Color.DarkGray);
		}

		public void OnItemClear()
		{
			MainLayout.SetBackgroundColor(Color.Transparent);
		}
	}
}
