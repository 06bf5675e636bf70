/*
 * Binds a NumericListItemModel to a row with a caption and a numeric value, and lets the user
 * change the value in a dialog. On PropertyChanged, OnBindListItem mirrors ObservableValue
 * (formatted through LongToStringConverter), HintObservable, Text and IsVisible into the views. It
 * then attaches a click handler to the row and calls InitValues. A click opens an AlertDialog
 * whose edit field starts from the text already shown in the row. OK parses that text back to a
 * long through the same converter and assigns it to the model's Value.
 */
using System;
using System.Globalization;
using Android.App;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using Application.Core.MvvmApp.Converters;
using Application.Core.MvvmApp.Models.ListModels;
using VALNOTEC.Config.Two.Android.Utils;
using Application.Core.MvvmApp.Services;
using Application.Core.Resources;
using Google.Android.Material.TextField;
using MvvmCross;
using MvvmCross.Plugin.Visibility;
using NLog;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;

namespace VALNOTEC.Config.Two.Android.Adapters.ListItems.ViewHolders
{
    public class NumericListItemViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private readonly MvxVisibilityValueConverter _visbilityConverter;
        private readonly MvxVisibilityValueConverter _invertedVisibility;
        /// <summary>
        /// Used in both directions: Convert formats ObservableValue for display, and ConvertBack
        /// parses the dialog input for Value, so the shown and the entered formats match.
        /// </summary>
        private readonly LongToStringConverter _longToStringConverter;
        private readonly Activity _activity;

        private NumericListItemModel _model;

        public View MainLayout { get; }

        public TextView Text { get; }

        public TextView Value { get; }

        public NumericListItemViewHolder(View view, Activity activity) : base(view)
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
            Text = view.FindViewById<TextView>(Resource.Id.HeaderTextTextView);
            Value = view.FindViewById<TextView>(Resource.Id.ValueTextView);
        }

        public void OnBindListItem(object listItem)
        {
            _model = listItem as NumericListItemModel;
            if (_model is null)
            {
                return;
            }

            _model.PropertyChanged += (sender, args) =>
            {
                switch (args.PropertyName)
                {
                    case "ObservableValue":
                        Value.Text = (string)_longToStringConverter.Convert(_model.ObservableValue, null, null,
                            CultureInfo.CurrentCulture);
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

            // Reads _model and the row's views when clicked, not when bound.
            base.ItemView.Click += (events, args) =>
            {
                if (!FastClickLock.CanClick())
                {
                    return;
                }

                var builder = new AlertDialog.Builder(_activity);
                // The numeric input layout is inflated on every click, so each dialog gets its own
                // EditText.
                var editTextLayout = _activity.LayoutInflater.Inflate(Resource.Layout.dialog_numeric_input_layout, null);
                var editText = editTextLayout.FindViewById<EditText>(Resource.Id.TextInputFieldEditText);

                // Value here is the row's TextView, not a model property. The edit field is seeded
                // from its displayed text, which the converter has already formatted.
                if (Value is null)
                {
                    return;
                }

                editText.Text = Value.Text;
                // The filter caps the characters typed at MaxLength. No TextChanged check is
                // attached here, so OK stays enabled whatever is typed.
                editText.SetFilters(new IInputFilter[] { new InputFilterLengthFilter(_model.MaxLength) });
                editText.RequestFocus();

                builder.SetTitle(Text.Text).SetView(editTextLayout)
                .SetPositiveButton(global::Application.Core.Resources.Resource.Ok, (sender, eventArgs) =>
                {
                    // The result of ConvertBack is unboxed to long, so the converter must return a
                    // boxed long for the entered text.
                    _model.Value = (long)_longToStringConverter.ConvertBack(editText.Text, null, null, CultureInfo.CurrentCulture);
                })
                .SetNegativeButton(global::Application.Core.Resources.Resource.Cancel1, (sender, eventArgs) => { });
                var alertDialog = builder.Create();
                var colorService = Mvx.IoCProvider.Resolve<IColorService>();
                alertDialog.Window.SetBackgroundDrawableResource(colorService.GetColorId(Resource.Attribute.background_popups));
                // StateAlwaysVisible brings up the keyboard with the dialog. A Java exception from
                // Show is logged, and the click then ends without a dialog.
                alertDialog.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
                try
                {
                    alertDialog.Show();
                }
                catch (Java.Lang.Exception e)
                {
                    LogManager.GetCurrentClassLogger().Error($"Cannot show Alert Dialog - {e}");
                }
            };
            InitValues();
        }

        /// <summary>
        /// Formats ObservableValue the same way the PropertyChanged case does, so a fresh bind and
        /// a later change display alike.
        /// </summary>
        private void InitValues()
        {
            MainLayout.Visibility =
                (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null, CultureInfo.CurrentCulture);
            Value.Text = (string)_longToStringConverter.Convert(_model.ObservableValue, null, null,
                CultureInfo.CurrentCulture);
            Value.Hint = _model.HintObservable;
            Text.Text = _model.Text;
        }
    }
}
