/*
 * Binds a ComboBoxWithIconItemModel to a RecyclerView row with a label, the selected value and an
 * SVG icon tinted with the theme's accent color, and lets the user choose a new value from a
 * single-choice AlertDialog. OnBindListItem subscribes a PropertyChanged handler and a row click
 * handler for the model, then calls InitValues to copy the model's current state into the views.
 * The handlers read the _model field rather than a captured model, so each update they make uses
 * the model bound most recently.
 */
using System;
using Android.App;
using Android.Widget;
using MvvmCross.Plugin.Visibility;
using NLog;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Converters;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using MvvmCross;
using Java.Lang;
using Exception = Java.Lang.Exception;

namespace VALNOTEC.Config.Two.Android.Adapters.ListItems.ViewHolders
{
    public class ComboBoxWithIconListItemViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        /// <summary>
        /// The model most recently bound, shared by the handlers and InitValues.
        /// </summary>
        private ComboBoxWithIconItemModel _model;
        /// <summary>
        /// Resolved once from the MvvmCross container and used to fetch the accent color for the
        /// icon.
        /// </summary>
        private readonly IColorService _colorService;

        /// <summary>
        /// The inverted converter gives the opposite visibility, so Text and InvalidText swap
        /// visibility as IsValid changes.
        /// </summary>
        private readonly MvxVisibilityValueConverter _visbilityConverter;
        private readonly MvxVisibilityValueConverter _invertedVisibilityConverter;
        private readonly EnumDescriptionToStringConverter _enumDescriptionConverter;
        private readonly Activity _activity;

        public View MainLayout { get; }
        public TextView Text { get; }
        public TextView InvalidText { get; }
        public TextView Value { get; }
        public ImageView Image { get; }


        /// <summary>
        /// Looks up the child views by id once. A null view returns before anything is set, leaving
        /// the color service, converters and views unset.
        /// </summary>
        public ComboBoxWithIconListItemViewHolder(View view, Activity activity) : base(view)
        {
            if (view == null)
                return;
            _activity = activity;

            _visbilityConverter = new MvxVisibilityValueConverter();
            _invertedVisibilityConverter = new MvxInvertedVisibilityValueConverter();
            _enumDescriptionConverter = new EnumDescriptionToStringConverter();
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();

            MainLayout = view.FindViewById<View>(Resource.Id.mainLayout);
            Text = view.FindViewById<TextView>(Resource.Id.textTextView);
            InvalidText = view.FindViewById<TextView>(Resource.Id.invalidTextView);
            Value = view.FindViewById<TextView>(Resource.Id.valueTextView);
            Image = view.FindViewById<ImageView>(Resource.Id.prefix_image);
        }

        public void OnBindListItem(object listItem)
        {
            // Any other item type gives null, and the bind stops before touching the views.
            _model = listItem as ComboBoxWithIconItemModel;

            if (_model == null)
                return;

            // Each case updates only the views for the named property, and other names are
            // ignored.
            _model.PropertyChanged += (sender, args) =>
            {
                switch (args.PropertyName)
                {
                    case nameof(ComboBoxWithIconItemModel.IsVisible):
                        MainLayout.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null,
                            System.Globalization.CultureInfo.CurrentCulture);
                        break;
                    case nameof(ComboBoxWithIconItemModel.IsValid):
                        Text.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsValid, null, null,
                            System.Globalization.CultureInfo.CurrentCulture);
                        InvalidText.Visibility = (ViewStates)_invertedVisibilityConverter.Convert(_model.IsValid, null,
                            null, System.Globalization.CultureInfo.CurrentCulture);
                        break;
                    case nameof(ComboBoxWithIconItemModel.Text):
                        Text.Text = _model.Text;
                        InvalidText.Text = _model.Text;
                        break;
                    case nameof(ComboBoxWithIconItemModel.SelectedItem):
                        Value.Text = (string)_enumDescriptionConverter.Convert(_model.SelectedItem,null,null,System.Globalization.CultureInfo.CurrentCulture);
                        break;
                    // The icon is redrawn from the new resource name and tinted with the accent
                    // color read from the current theme.
                    case nameof(ComboBoxWithIconItemModel.IconResourceName):
                        Utils.Functions.AddSvgImage(Image, _model.IconResourceName, _colorService.GetColorString(Resource.Attribute.AppAccentColor), 50);
                        break;
                    default:
                        break;
                }
            };

            ItemView.Click += (events, args) =>
            {
                // Clicks are skipped while FastClickLock.CanClick() returns false.
                if(!FastClickLock.CanClick())
                    return;

                var items = new List<string>();

                // Dialog labels are the enum descriptions of ComboBoxItems in list order, so a
                // tapped position is also the item's index.
                foreach (var comboBoxItem in _model.ComboBoxItems)
                {
                    var strItem = comboBoxItem.EnumDescriptionToString();
                    items.Add(strItem);
                }

                AlertDialog alertDialog = null;
                var builder = new AlertDialog.Builder(_activity);
                // IndexOf gives -1 when SelectedItem is not in the list, and Android then shows no
                // entry checked. Example: with four items and the second selected, index 1 is
                // pre-checked.
                var selectedIndex = _model.ComboBoxItems.IndexOf(_model.SelectedItem);
                builder.SetTitle(Text.Text)
                    .SetSingleChoiceItems(items.ToArray(), selectedIndex, (sender, eventArgs) =>
                    {
                        // Which is the tapped position, and ElementAt maps it back to the item.
                        // The SelectedItem change returns through PropertyChanged to refresh
                        // Value.
                        _model.SelectedItem = _model.ComboBoxItems.ElementAt(eventArgs.Which);
                        // Create assigns alertDialog before Show, so it holds the dialog by the
                        // time a choice is tapped.
                        alertDialog.Dismiss();
                    })
                    .SetNegativeButton(Application.Core.Resources.Resource.Cancel1, (sender, eventArgs) => {});
                alertDialog = builder.Create();
                var colorService = MvvmCross.Mvx.IoCProvider.Resolve<IColorService>();
                alertDialog.Window.SetBackgroundDrawableResource(colorService.GetColorId(Resource.Attribute.popup_background));

                // Only Java.Lang.Exception is caught, through the alias in the usings. A failure
                // to show is logged and the click has no further effect.
                try
                {
                    alertDialog.Show();
                }
                catch (Exception e)
                {
                    LogManager.GetCurrentClassLogger().Error($"Cannot show Alert Dialog - {e}");
                }
            };

            // Runs last so the row starts from the model's current values, because PropertyChanged
            // only reports later changes.
            InitValues();
        }

        /// <summary>
        /// Sets every bound view from the model with the same conversions as the property handler,
        /// including drawing the icon for the current IconResourceName.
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
            Value.Text = (string)_enumDescriptionConverter.Convert(_model.SelectedItem,null,null,System.Globalization.CultureInfo.CurrentCulture);
            Utils.Functions.AddSvgImage(Image, _model.IconResourceName, _colorService.GetColorString(Resource.Attribute.AppAccentColor), 50);
        }
    }
}
