/*
 * Binds a PasswordTextListItemModel to a row with a caption and a value, and edits the value in a
 * masked input dialog. OnBindListItem mirrors Value, HintObservable, Text and IsVisible into the
 * views on PropertyChanged. It then swaps the click handler on ClickableLayout and calls
 * InitValues. A click opens an AlertDialog whose field is seeded with Value, masked, limited to
 * MaxLength characters and set to numeric or text password input, with a peek toggle that follows
 * CanPeek. OK stores the text in Value, and the PropertyChanged case shows it in the row once the
 * model raises "Value".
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
using Application.Core.MvvmApp.Converters;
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
    public class PasswordTextListItemViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private readonly MvxVisibilityValueConverter _visbilityConverter;
        private readonly MvxVisibilityValueConverter _invertedVisibility;
        private readonly LongToStringConverter _longToStringConverter;
        private readonly Activity _activity;

        private PasswordTextListItemModel _model;

        /// <summary>
        /// Holds the delegate attached to ClickableLayout so the next bind can remove it before
        /// adding a new one, leaving one click handler per holder.
        /// </summary>
        private EventHandler _clickHandler;

        public View MainLayout { get; }

        /// <summary>
        /// Clicks are taken on this inner layout rather than on the whole item view.
        /// </summary>
        public View ClickableLayout { get; }

        public TextView Text { get; }

        public TextView Value { get; }

        public PasswordTextListItemViewHolder(View view, Activity activity) : base(view)
        {
            if (view is null)
            {
                return;
            }

            _visbilityConverter = new MvxVisibilityValueConverter();
            _invertedVisibility = new MvxInvertedVisibilityValueConverter();
            _longToStringConverter = new LongToStringConverter();
            _activity = activity;

        MainLayout = view.FindViewById<View>(Resource.Id.MainLayout);
        ClickableLayout = view.FindViewById<View>(Resource.Id.ClickableLayout);
        Text = view.FindViewById<TextView>(Resource.Id.HeaderTextTextView);
        Value = view.FindViewById<TextView>(Resource.Id.ValueTextView);
    }

    public void OnBindListItem(object listItem)
    {
        _model = listItem as PasswordTextListItemModel;
        if (_model is null)
        {
            return;
        }

        _model.PropertyChanged += (sender, args) =>
        {
            switch (args.PropertyName)
            {
                case "Value":
                    Value.Text = _model.Value;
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

        // Detaching the previous handler first keeps a recycled holder from opening one dialog for
        // every past bind.
        if (_clickHandler != null)
        {
            ClickableLayout.Click -= _clickHandler;
        }

        _clickHandler = (events, args) =>
        {
            // FastClickLock gates repeated taps, and a refused click opens nothing.
            if (!FastClickLock.CanClick())
            {
                return;
            }

            var builder = new AlertDialog.Builder(_activity);
            var editTextLayout =
                _activity.LayoutInflater.Inflate(Resource.Layout.dialog_password_input_layout, null);

            var passwordTextInputLayout =
                editTextLayout.FindViewById<TextInputLayout>(Resource.Id.TextInputLayout);
            // CanPeek decides whether the TextInputLayout offers the toggle that reveals the typed
            // password.
            passwordTextInputLayout.PasswordVisibilityToggleEnabled = _model.CanPeek;

            var editText = editTextLayout.FindViewById<TextInputEditText>(Resource.Id.PasswordInputFieldEditText);

            // A null Value ends the click after inflation but before the dialog is built, so no
            // dialog opens.
            if (_model.Value is null)
            {
                return;
            }

            editText.Text = _model.Value;
            editText.Hint = _model.HintObservable;
            editText.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(_model.MaxLength) });
            // IsNumericOnly chooses the keyboard: a numeric password field when true and a text
            // password field otherwise. The transformation method below masks the characters in
            // both cases.
            editText.InputType =
                _model.IsNumericOnly
                    ? InputTypes.ClassNumber | InputTypes.NumberVariationPassword
                    : InputTypes.ClassText | InputTypes.TextVariationPassword;
            editText.TransformationMethod = PasswordTransformationMethod.Instance;
            editText.RequestFocus();

            // The title comes from the model's Text. OK copies the field into Value, and Cancel
            // closes without changing the model.
            builder.SetTitle(_model.Text).SetView(editTextLayout)
                .SetPositiveButton(global::Application.Core.Resources.Resource.Ok, (sender, eventArgs) => { _model.Value = editText.Text; })
                .SetNegativeButton(global::Application.Core.Resources.Resource.Cancel1, (sender, eventArgs) => { });
            var alertDialog = builder.Create();
            var colorService = Mvx.IoCProvider.Resolve<IColorService>();
            alertDialog.Window.SetBackgroundDrawableResource(colorService.GetColorId(Resource.Attribute.background_popups));
            alertDialog.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
            try
            {
                // StateAlwaysVisible opens the keyboard with the dialog. A Java exception from
                // Show is logged and swallowed.
                alertDialog.Show();
            }
            catch (Java.Lang.Exception e)
            {
                LogManager.GetCurrentClassLogger().Error($"Cannot show Alert Dialog - {e}");
            }

            // The check runs only on edits made after Show, so OK starts enabled with the seeded
            // value.
            editText.TextChanged += (sender, eventArgs) =>
            {
                var button = alertDialog.GetButton((int)DialogButtonType.Positive);
                // Without a ValueRegexAction the limit counts UTF-8 bytes, which can be stricter
                // than the character filter. With MaxLength 6, "ééé" is 3 characters and 6 bytes
                // and keeps OK enabled, while "éééé" is 8 bytes and disables it. When a delegate
                // is set, its result alone decides.
                if (_model.ValueRegexAction is null)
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
        ClickableLayout.Click += _clickHandler;

        InitValues();
    }

    /// <summary>
    /// Sets visibility, value, hint and caption from the current model. The row shows the model's
    /// Value text directly, unlike the hex row, which shows ObservableValue.
    /// </summary>
    private void InitValues()
    {
        MainLayout.Visibility =
            (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null, CultureInfo.CurrentCulture);
        Value.Text = _model.Value;
        Value.Hint = _model.HintObservable;
        Text.Text = _model.Text;
    }
}
}
