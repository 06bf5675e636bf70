/*
 * Binds a ComboBoxListItemModel to a RecyclerView row that shows a label, a selected value and
 * optional info text, and lets the user change the selection through a single-choice AlertDialog.
 * OnBindListItem is the entry point. It moves the PropertyChanged subscription to the new model,
 * wires a row click that builds the dialog from the model's ComboBoxItems, and then calls
 * InitValues to copy the model's current state into the views. Later model changes reach the views
 * through the stored handler, which reads the _model field, so it acts on the model most recently
 * bound.
 */
using System;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Converters;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using MvvmCross;
using MvvmCross.Plugin.Visibility;
using MvvmCross.ViewModels;
using NLog;
using System.Collections.Generic;
using System.Linq;
using Java.Lang;
using Exception = Java.Lang.Exception;

namespace VALNOTEC.Config.Two.Android.Adapters.ListItems.ViewHolders
{
    public class ComboBoxListItemViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        /// <summary>
        /// The model currently shown, replaced on each bind and read by the property handler, the
        /// click handler and InitValues.
        /// </summary>
        private ComboBoxListItemModel _model;
        /// <summary>
        /// Kept so the exact same delegate can be removed from the old model at the next bind,
        /// because a newly created lambda would not match it.
        /// </summary>
        private System.ComponentModel.PropertyChangedEventHandler _propertyChangedHandler;

        /// <summary>
        /// These turn a value into a ViewStates. The inverted one yields the opposite state, so
        /// InvalidText is shown exactly when Text is hidden.
        /// </summary>
        private readonly MvxVisibilityValueConverter _visbilityConverter;
        private readonly MvxVisibilityValueConverter _invertedVisibilityConverter;
        /// <summary>
        /// Turns the selected enum value into its display text for Value.
        /// </summary>
        private readonly EnumDescriptionToStringConverter _enumDescriptionConverter;
        /// <summary>
        /// Context for the AlertDialog.Builder used by the row click.
        /// </summary>
        private readonly Activity _activity;

        public View MainLayout { get; }
        public TextView Text { get; }
        public TextView InvalidText { get; }
        public TextView Value { get; }
        public TextView Info { get; }

        /// <summary>
        /// Looks up the row's child views by resource id once, so binding does not search the
        /// layout again. A null view leaves every field and view property unset.
        /// </summary>
        public ComboBoxListItemViewHolder(View view, Activity activity) : base(view)
        {
            if (view == null)
                return;

            _activity = activity;

            _visbilityConverter = new MvxVisibilityValueConverter();
            _invertedVisibilityConverter = new MvxInvertedVisibilityValueConverter();
            _enumDescriptionConverter = new EnumDescriptionToStringConverter();

            MainLayout = view.FindViewById<View>(Resource.Id.mainLayout);
            Text = view.FindViewById<TextView>(Resource.Id.textTextView);
            InvalidText = view.FindViewById<TextView>(Resource.Id.invalidTextView);
            Value = view.FindViewById<TextView>(Resource.Id.valueTextView);
            Info = view.FindViewById<TextView>(Resource.Id.infoTextView);
        }

        public void OnBindListItem(object listItem)
        {
            // Both checks are needed because on the first bind there is no previous model or
            // handler to detach.
            if (_model != null && _propertyChangedHandler != null)
                _model.PropertyChanged -= _propertyChangedHandler;

            // Any other item type yields null and the bind stops, so the views keep whatever they
            // showed before.
            _model = listItem as ComboBoxListItemModel;

            if (_model == null)
                return;

            // The handler for the previous model is detached above, so a recycled holder only
            // reacts to the model it currently shows.
            _propertyChangedHandler = (sender, args) =>
            {
                // Each case refreshes only the views tied to the changed property, matching the
                // corresponding line in InitValues. Unknown names are ignored.
                switch (args.PropertyName)
                {
                    case nameof(ComboBoxListItemModel.IsVisible):
                        MainLayout.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null, System.Globalization.CultureInfo.CurrentCulture);
                        break;
                    case nameof(ComboBoxListItemModel.IsValid):
                        // Text and InvalidText share the label and are toggled in opposite ways:
                        // IsValid true shows Text and hides InvalidText, and false does the
                        // reverse.
                        Text.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsValid, null, null, System.Globalization.CultureInfo.CurrentCulture);
                        InvalidText.Visibility = (ViewStates)_invertedVisibilityConverter.Convert(_model.IsValid, null, null, System.Globalization.CultureInfo.CurrentCulture);

                        break;
                    case nameof(ComboBoxListItemModel.Text):
                        Text.Text = _model.Text;
                        InvalidText.Text = _model.Text;
                        break;
                    case nameof(ComboBoxListItemModel.SelectedItem):
                        Value.Text = (string)_enumDescriptionConverter.Convert(_model.SelectedItem, null, null, System.Globalization.CultureInfo.CurrentCulture);
                        break;
                    case nameof(ComboBoxListItemModel.Info):
                        Info.Text = _model.Info;
                        // The converter decides visibility from the Info string itself rather than
                        // from a bool flag.
                        Info.Visibility = (ViewStates)_visbilityConverter.Convert(_model.Info, null,null, System.Globalization.CultureInfo.CurrentCulture);
                        break;
                    default:
                        break;
                }
            };
            _model.PropertyChanged += _propertyChangedHandler;

            // This click handler is added again on each bind.
            ItemView.Click += (events, args) =>
            {
                // Clicks are dropped while FastClickLock.CanClick() returns false.
                if(!FastClickLock.CanClick())
                    return;

                var items = new List<string>();

                // The dialog labels come from ComboBoxItems in the same order, so a tapped
                // position maps straight back to an item.
                foreach (var comboBoxItem in _model.ComboBoxItems)
                {
                    var strItem = comboBoxItem.EnumDescriptionToString();
                    items.Add(strItem);
                }

                AlertDialog alertDialog = null;
                var builder = new AlertDialog.Builder(_activity);
                // IndexOf returns -1 when SelectedItem is not in the list, and Android then opens
                // the dialog with no item checked. Example: items A, B and C with B selected give
                // index 1, so B is pre-checked.
                var selectedIndex = _model.ComboBoxItems.IndexOf(_model.SelectedItem);
                builder.SetTitle(Text.Text)
                    .SetSingleChoiceItems(items.ToArray(), selectedIndex, (sender, eventArgs) =>
                    {
                        // Which is the tapped position. With items A, B and C, tapping the third
                        // gives 2 and ElementAt(2) picks C. The SelectedItem change comes back
                        // through PropertyChanged to update Value.
                        _model.SelectedIndex = eventArgs.Which;
                        _model.SelectedItem = _model.ComboBoxItems.ElementAt(eventArgs.Which);
 
                        // alertDialog is still null when this lambda is created, but Create
                        // assigns it before Show, so it holds the dialog by the time a choice is
                        // tapped.
                        alertDialog?.Dismiss();
                    })
                    .SetNegativeButton(Application.Core.Resources.Resource.Cancel1, (sender, eventArgs) => {});
                alertDialog = builder.Create();
                var colorService = MvvmCross.Mvx.IoCProvider.Resolve<IColorService>();
                // The popup background is a theme attribute looked up through IColorService, which
                // is resolved from the MvvmCross container on each click.
                alertDialog.Window.SetBackgroundDrawableResource(colorService.GetColorId(Resource.Attribute.popup_background));

                // Only Java.Lang.Exception is caught, because of the alias in the usings. A
                // failure to show the dialog is logged and the click has no other effect.
                try
                {
                    alertDialog.Show();
                }
                catch (Exception e)
                {
                    LogManager.GetCurrentClassLogger().Error($"Cannot show Alert Dialog - {e}");
                }
            };

            // Runs after the subscriptions so the views start from the model's current state,
            // because PropertyChanged only reports later changes.
            InitValues();
        }

        /// <summary>
        /// Sets every bound view from the model in one pass, using the same conversions as the
        /// property handler, so a freshly bound row matches what incremental updates would produce.
        /// </summary>
        private void InitValues()
        {
            MainLayout.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null,
                System.Globalization.CultureInfo.CurrentCulture);
            Text.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsValid, null, null,
                System.Globalization.CultureInfo.CurrentCulture);
            InvalidText.Visibility = (ViewStates)_invertedVisibilityConverter.Convert(_model.IsValid, null,
                null, System.Globalization.CultureInfo.CurrentCulture);
            Text.Text = _model.Text;
            InvalidText.Text = _model.Text;
            Value.Text = (string)_enumDescriptionConverter.Convert(_model.SelectedItem, null, null,
                System.Globalization.CultureInfo.CurrentCulture);
            Info.Text = _model.Info;
            Info.Visibility = (ViewStates)_visbilityConverter.Convert(_model.Info, null,
                null, System.Globalization.CultureInfo.CurrentCulture);
        }
    }
}
