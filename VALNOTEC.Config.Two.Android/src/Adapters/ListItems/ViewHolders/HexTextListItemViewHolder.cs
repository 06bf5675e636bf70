/*
 * Shows a HexTextListItemModel as a row with a caption and a value text, and lets the user edit
 * the value in a dialog. OnBindListItem stores the model and mirrors ObservableValue,
 * HintObservable, Text and IsVisible into the views on PropertyChanged. It then replaces the row's
 * click handler and calls InitValues to copy the current state. A click opens an AlertDialog whose
 * edit field starts with the model's Value, and OK writes the edited text back to Value. While the
 * user types, OK is enabled either by a UTF-8 byte-length rule or by the model's validation
 * delegate.
 */
using System;
using System.Globalization;
using System.Text;
using Android.App;
using Android.Content;
using Android.Text;
using Android.Text.Method;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using Google.Android.Material.TextField;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Services;
using Application.Core.Resources;
using MvvmCross;
using MvvmCross.Plugin.Visibility;
using NLog;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace VALNOTEC.Config.Two.Android.Adapters.ListItems.ViewHolders
{
    public class HexTextListItemViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private readonly MvxVisibilityValueConverter _visbilityConverter;
        private readonly MvxVisibilityValueConverter _invertedVisibility;
        private readonly Activity _activity;

        private HexTextListItemModel _model;

        /// <summary>
        /// Keeps the delegate attached to ItemView so the next bind of this holder can detach it.
        /// The lambda reads _model when clicked, so it always acts on the model bound last.
        /// </summary>
        private EventHandler _itemClickHandler;

        public View MainLayout { get; }

        public TextView Text { get; }

        public TextView Value { get; }

        public HexTextListItemViewHolder(View view, Activity activity) : base(view)
        {
            if (view is null)
            {
                return;
            }

            _visbilityConverter = new MvxVisibilityValueConverter();
            _invertedVisibility = new MvxInvertedVisibilityValueConverter();
            _activity = activity;

            MainLayout = view.FindViewById<View>(Resource.Id.MainLayout);
            Text = view.FindViewById<TextView>(Resource.Id.HeaderTextTextView);
            Value = view.FindViewById<TextView>(Resource.Id.ValueTextView);
        }

        public void OnBindListItem(object listItem)
        {
            _model = listItem as HexTextListItemModel;
            if (_model is null)
            {
                return;
            }

            _model.PropertyChanged += (sender, args) =>
            {
                switch (args.PropertyName)
                {
                    case "ObservableValue":
                        Value.Text = _model.ObservableValue;
                        break;

                    case "HintObservable":
                        Value.Hint = _model.HintObservable;
                        break;

                    case "Text":
                        Text.Text = _model.Text;
                        break;

                    case "IsVisible":
                        MainLayout.Visibility =
                            (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null,
                                CultureInfo.CurrentCulture);
                        break;
                }
            };

            // The click handler from a previous bind is removed before the new one is added.
            if (_itemClickHandler != null)
            {
                base.ItemView.Click -= _itemClickHandler;
            }

            _itemClickHandler = (events, args) =>
            {
                // FastClickLock gates repeated taps, and a refused click opens no dialog.
                if (!FastClickLock.CanClick())
                {
                    return;
                }

                var builder = new AlertDialog.Builder(_activity);
                var editTextLayout = _activity.LayoutInflater.Inflate(Resource.Layout.dialog_text_input_layout, null);
                var editText = editTextLayout.FindViewById<EditText>(Resource.Id.TextInputFieldEditText);

                // With a null Value the click ends here: the layout has been inflated but nothing
                // is shown.
                if (_model.Value is null)
                {
                    return;
                }

                editText.Text = _model.Value;
                // The length filter caps the number of characters typed at MaxLength, while the
                // TextChanged check below counts UTF-8 bytes instead.
                editText.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(_model.MaxLength) });
                editText.RequestFocus();

                // The title reuses the caption currently shown in the row. Cancel's empty handler
                // closes the dialog without touching the model.
                builder.SetTitle(Text.Text).SetView(editTextLayout)
                    .SetPositiveButton(global::Application.Core.Resources.Resource.Ok, (sender, eventArgs) => { _model.Value = editText.Text; })
                    .SetNegativeButton(global::Application.Core.Resources.Resource.Cancel1, (sender, eventArgs) => { });
                var alertDialog = builder.Create();
                var colorService = Mvx.IoCProvider.Resolve<IColorService>();
                // The popup background uses the resource id that IColorService returns for
                // background_popups. SoftInput.StateAlwaysVisible opens the keyboard together with
                // the dialog.
                alertDialog.Window.SetBackgroundDrawableResource(colorService.GetColorId(Resource.Attribute.background_popups));
                alertDialog.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
                try
                {
                    alertDialog.Show();
                }
                catch (Java.Lang.Exception e)
                {
                    // A Java exception from Show is logged and swallowed, so a failed display ends
                    // the click without crashing it.
                    LogManager.GetCurrentClassLogger().Error($"Cannot show Alert Dialog - {e}");
                }

                // The handler is attached after the text is seeded and the dialog is shown, so OK
                // starts enabled and is rechecked only when the user edits. The positive button is
                // fetched again on every change.
                editText.TextChanged += (sender, eventArgs) =>
                {
                    var button = alertDialog.GetButton((int)DialogButtonType.Positive);
                    // Without a NullableValueRegexAction the limit is counted in UTF-8 bytes. With
                    // MaxLength 8, "ääää" is 4 characters and 8 bytes, so OK stays enabled;
                    // "äääää" is 10 bytes and disables OK even though the filter allowed 5
                    // characters. Otherwise ValueRegexAction alone decides.
                    if (_model.NullableValueRegexAction is null)
                    {
                        button.Enabled = Encoding.UTF8.GetBytes(editText.Text).Length <= _model.MaxLength;
                    }
                    else
                    {
                        button.Enabled = _model.ValueRegexAction(editText.Text);
                    }

                    // The button's colour follows its enabled state, using the font_ok or font_nok
                    // colour id from IColorService.
                    if (button.Enabled)
                    {
                        button.SetTextColor(_activity.Resources.GetColor(colorService.GetColorId(Resource.Attribute.font_ok)));
                    }
                    else
                    {
                        button.SetTextColor(_activity.Resources.GetColor(colorService.GetColorId(Resource.Attribute.font_nok)));
                    }
                };
            };
            base.ItemView.Click += _itemClickHandler;

            InitValues();
        }

        /// <summary>
        /// Copies the current visibility, value, hint and caption into the views. The row displays
        /// ObservableValue, not Value.
        /// </summary>
        private void InitValues()
        {
            MainLayout.Visibility =
                (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null, CultureInfo.CurrentCulture);
            Value.Text = _model.ObservableValue;
            Value.Hint = _model.HintObservable;
            Text.Text = _model.Text;
        }
    }
}
