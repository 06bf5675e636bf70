/*
 * Binds a ComboBoxTimeItemModel to a RecyclerView row and lets the user pick from its
 * ComboBoxItems in a single-choice AlertDialog, with an optional CustomValue that takes precedence
 * over SelectedItem. OnBindListItem detaches the handler from the previously bound model, attaches
 * a new PropertyChanged handler and wires the row click. It then calls InitValues to copy the
 * current state into the views. GetSelectedItem is the one place that decides what the Value label
 * shows, and both the handler and InitValues go through it.
 */
using System;
using Android.App;
using Android.Content;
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
using NLog;
using System.Collections.Generic;
using System.Linq;
using Java.Lang;
using Exception = Java.Lang.Exception;

namespace VALNOTEC.Config.Two.Android.Adapters.ListItems.ViewHolders
{
    public class ComboBoxTimeItemViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        /// <summary>
        /// The model now bound. The handlers read this field, so they see whichever model was bound
        /// last.
        /// </summary>
        private ComboBoxTimeItemModel _model;
        /// <summary>
        /// Stored so the same delegate instance can be unsubscribed from the old model on the next
        /// bind.
        /// </summary>
        private System.ComponentModel.PropertyChangedEventHandler _propertyChangedHandler;

        /// <summary>
        /// Visibility converters driven by IsValid. The inverted one makes InvalidText visible
        /// exactly when Text is hidden.
        /// </summary>
        private readonly MvxVisibilityValueConverter _visbilityConverter;
        private readonly MvxVisibilityValueConverter _invertedVisibilityConverter;
        /// <summary>
        /// Renders SelectedItem or CustomValue as display text inside GetSelectedItem.
        /// </summary>
        private readonly EnumDescriptionToStringConverter _enumDescriptionConverter;
        private readonly Activity _activity;

        public View MainLayout { get; }
        public TextView Text { get; }
        public TextView InvalidText { get; }
        public TextView Value { get; }
        public TextView Info { get; }


        /// <summary>
        /// Finds the row's child views by id once. With a null view the constructor returns at
        /// once, and every field and view property stays unset.
        /// </summary>
        public ComboBoxTimeItemViewHolder(View view, Activity activity) : base(view)
        {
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

            MainLayout = view.FindViewById<View>(Resource.Id.mainLayout);
            Text = view.FindViewById<TextView>(Resource.Id.textTextView);
            InvalidText = view.FindViewById<TextView>(Resource.Id.invalidTextView);
            Value = view.FindViewById<TextView>(Resource.Id.valueTextView);
            Info = view.FindViewById<TextView>(Resource.Id.infoTextView);
        }

        public void OnBindListItem(object listItem)
        {
            if (_model != null && _propertyChangedHandler != null)
                _model.PropertyChanged -= _propertyChangedHandler;

            // An item of another type gives null, so the bind ends here without touching the
            // views.
            _model = listItem as ComboBoxTimeItemModel;

            if (_model == null)
                return;

            // The handler of the previous model is detached before a new one is attached.
            _propertyChangedHandler = (sender, args) =>
            {
                switch (args.PropertyName)
                {
                    case nameof(ComboBoxTimeItemModel.IsVisible):
                        MainLayout.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null,
                            System.Globalization.CultureInfo.CurrentCulture);
                        break;
                    case nameof(ComboBoxTimeItemModel.IsValid):
                        Text.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsValid, null, null,
                            System.Globalization.CultureInfo.CurrentCulture);
                        InvalidText.Visibility = (ViewStates)_invertedVisibilityConverter.Convert(_model.IsValid, null,
                            null, System.Globalization.CultureInfo.CurrentCulture);
                        break;
                    case nameof(ComboBoxTimeItemModel.Text):
                        Text.Text = _model.Text;
                        InvalidText.Text = _model.Text;
                        break;
                    // Both names share one branch because either can change the shown value, and
                    // GetSelectedItem prefers CustomValue whenever it is not null.
                    case nameof(ComboBoxTimeItemModel.CustomValue):
                    case nameof(ComboBoxTimeItemModel.SelectedItem):
                        Value.Text = GetSelectedItem();
                        break;
                    // nameof yields just "Info", so this case matches the time model's Info
                    // property even though it names another type.
                    case nameof(ComboBoxListItemModel.Info):
                        Info.Text = _model.Info;
                        Info.Visibility = (ViewStates)_visbilityConverter.Convert(_model.Info, null,
                            null, System.Globalization.CultureInfo.CurrentCulture);
                        break;
                    default:
                        break;
                }
            };
            _model.PropertyChanged += _propertyChangedHandler;

            ItemView.Click += (events, args) =>
            {
                // Repeated clicks are ignored while FastClickLock.CanClick() returns false.
                if (!FastClickLock.CanClick())
                    return;

                var items = new List<string>();

                // Labels are built in ComboBoxItems order, so a dialog position equals the list
                // index.
                foreach (var comboBoxItem in _model.ComboBoxItems)
                {
                    var strItem = comboBoxItem.EnumDescriptionToString();
                    items.Add(strItem);
                }

                AlertDialog alertDialog = null;
                var builder = new AlertDialog.Builder(_activity);
                // When CustomValue is set, the pre-checked entry is CustomListItem instead of
                // SelectedItem. If that item is not in ComboBoxItems, IndexOf gives -1 and Android
                // opens the dialog with nothing checked. Example: with CustomValue null and
                // SelectedItem at position 2, the third row is pre-checked.
                var selectedIndex = _model.ComboBoxItems.IndexOf(_model.CustomValue == null ? _model.SelectedItem : _model.CustomListItem);
                builder.SetTitle(Text.Text)
                    .SetSingleChoiceItems(items.ToArray(), selectedIndex, (sender, eventArgs) =>
                    {
                        // Only SelectedItem is written here. The change reaches Value through
                        // PropertyChanged, and Value shows it only while CustomValue is null.
                        _model.SelectedItem = _model.ComboBoxItems.ElementAt(eventArgs.Which);
                        // Create assigns alertDialog before Show, so it is set whenever a row in
                        // the shown dialog is tapped.
                        alertDialog.Dismiss();
                    })
                    .SetNegativeButton(Application.Core.Resources.Resource.Cancel1, (sender, eventArgs) => {});
                alertDialog = builder.Create();

                var colorService = MvvmCross.Mvx.IoCProvider.Resolve<IColorService>();
                // The popup background is a theme attribute looked up through IColorService from
                // the MvvmCross container.
                alertDialog.Window.SetBackgroundDrawableResource(colorService.GetColorId(Resource.Attribute.popup_background));

                // Only Java.Lang.Exception is caught, per the alias in the usings. A failure is
                // logged and the click does nothing else.
                try
                {
                    alertDialog.Show();
                }
                catch (Exception e)
                {
                    LogManager.GetCurrentClassLogger().Error($"Cannot show Alert Dialog - {e}");
                }
            };

            // Called last so the row reflects the model's present values, because the handler only
            // reacts to later changes.
            InitValues();
        }

        /// <summary>
        /// Pushes the whole model into the views with the same conversions the property handler
        /// uses, so the first display and later updates agree.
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
            Value.Text = GetSelectedItem();
            Info.Text = _model.Info;
            Info.Visibility = (ViewStates)_visbilityConverter.Convert(_model.Info, null,
                null, System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Returns the display text for Value: CustomValue when it is not null, otherwise
        /// SelectedItem, each passed through the enum description converter. Example: with
        /// CustomValue null, SelectedItem's text is shown; once CustomValue is assigned, its text
        /// is shown whatever SelectedItem holds.
        /// </summary>
        private string GetSelectedItem()
        {
            return (string)_enumDescriptionConverter.Convert(_model.CustomValue == null
                    ? _model.SelectedItem
                    : _model.CustomValue, null, null,
                System.Globalization.CultureInfo.CurrentCulture);
        }
    }
}
