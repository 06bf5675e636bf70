/*
 * Binds a PhoneNumberListItemModel to a RecyclerView row that shows a label and a value, and lets
 * the user edit the value in a dialog. The constructor looks up the row's views once.
 * OnBindListItem stores the model, subscribes to its PropertyChanged so later model changes reach
 * the views, wires the row click, and then calls InitValues to copy the model's current state. A
 * click opens an AlertDialog whose EditText starts with the displayed value. OK writes the text to
 * the model's Value, and a TextChanged check enables or disables OK while the user types.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Text;
using AndroidX.AppCompat.App;
using Android.Views;
using Android.Widget;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Services;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using MvvmCross;
using MvvmCross.Converters;
using AndroidX.RecyclerView.Widget;
using Java.Lang;
using MvvmCross.Plugin.Visibility;
using NLog;
using VALNOTEC.Config.Two.Core;

namespace VALNOTEC.Config.Two.Android.Adapters.ListItems.ViewHolders
{
    public class PhoneNumberListItemViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private readonly MvxVisibilityValueConverter _visbilityConverter;
        private readonly MvxVisibilityValueConverter _invertedVisibility;
        private readonly global::Android.App.Activity _activity;
        private PhoneNumberListItemModel _model;

        public View MainLayout { get; }

        public TextView Text { get; }

        public TextView Value { get; }

        /// <summary>
        /// When view is null the constructor returns with every converter, view property and the
        /// activity left unset, so such a holder cannot be bound.
        /// </summary>
        public PhoneNumberListItemViewHolder(View view, global::Android.App.Activity activity) : base(view)
        {
            if (view == null)
            {
                return;
            }

            _visbilityConverter = new MvxVisibilityValueConverter();
            _invertedVisibility = new MvxInvertedVisibilityValueConverter();
            _activity = activity;

            MainLayout = view.FindViewById<View>(Resource.Id.root_layout);
            Text = view.FindViewById<TextView>(Resource.Id.text);
            Value = view.FindViewById<TextView>(Resource.Id.text_2);
        }

        /// <summary>
        /// Accepts any object. Anything that is not a PhoneNumberListItemModel sets _model to null
        /// and returns, so the views keep whatever the previous bind showed.
        /// </summary>
        public void OnBindListItem(object listItem)
        {
            _model = listItem as PhoneNumberListItemModel;

            if (_model == null)
            {
                return;
            }

            // Copies one model property into its view, chosen by the raised property name.
            // Property names not listed here are ignored.
            _model.PropertyChanged += (sender, args) =>
            {
                switch (args.PropertyName)
                {
                    case nameof(_model.IsVisible):
                        var viewState = (ViewStates) _visbilityConverter.Convert(_model.IsVisible, null, null, System.Globalization.CultureInfo.CurrentCulture);
                        MainLayout.Visibility = viewState;
                        break;
                    case nameof(_model.ObservableValue):
                        Value.Text = _model.ObservableValue;
                        break;
                    case nameof(_model.HintObservable):
                        Value.Hint = _model.HintObservable;
                        break;
                    case nameof(_model.Text):
                        Text.Text = _model.Text;
                        break;
                }
            };

            // Removing the handler before adding it leaves exactly one OnItemClick subscription
            // when a recycled holder is bound again.
            ItemView.Click -= OnItemClick;
            ItemView.Click += OnItemClick;

            // Runs after the subscriptions so the row shows the model's current state even if the
            // model raises no further change.
            InitValues();
        }

        void InitValues()
        {
            var viewState = (ViewStates) _visbilityConverter.Convert(_model.IsVisible, null, null, System.Globalization.CultureInfo.CurrentCulture);
            MainLayout.Visibility = viewState;
            Value.Text = _model.ObservableValue;
            Value.Hint = _model.HintObservable;
            Text.Text = _model.Text;
        }

        /// <summary>
        /// Opens the edit dialog. The model is written only when OK is pressed, and the row text
        /// changes only when the model then raises ObservableValue.
        /// </summary>
        void OnItemClick(object events, EventArgs args)
        {
            // Returns without building a dialog when FastClickLock.CanClick returns false.
            if (!FastClickLock.CanClick())
            {
                return;
            }

            var builder = new AlertDialog.Builder(_activity);
            var customView = _activity.LayoutInflater.Inflate(Resource.Layout.alert_dialog_notes_textfield, null);
            var editText = customView.FindViewById<EditText>(Resource.Id.textfield_note);
            if (Value == null)
            {
                return;
            }

            editText.Text = Value.Text;
            // Android's length filter caps typing at MaxLength characters. The UTF-8 byte check
            // further down is stricter for non-ASCII text.
            editText.SetFilters(new global::Android.Text.IInputFilter[] { new InputFilterLengthFilter(_model.MaxLength) });
            editText.RequestFocus();

            builder.SetTitle(Text.Text).SetView(customView).SetPositiveButton(Application.Core.Resources.Resource.Ok, (sender, eventArgs) =>
            {
                _model.Value = editText.Text;
            }
            )
            .SetNegativeButton(Application.Core.Resources.Resource.Cancel1, (sender, eventArgs) => {});

            var alertDialog = builder.Create();
            var colorService = Mvx.IoCProvider.Resolve<IColorService>();
            alertDialog.Window.SetBackgroundDrawableResource(colorService.GetColorId(Resource.Attribute.bgAlertDialogStyle));
            // StateAlwaysVisible requests the soft keyboard whenever the dialog window gets focus.
            alertDialog.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
            // A failed Show is logged instead of thrown, and the method still goes on to attach
            // the text check.
            try
            {
                alertDialog.Show();
            }
            catch (Java.Lang.Exception e)
            {
                LogManager.GetCurrentClassLogger().Error($"Cannot show Alert Dialog - {e}");
            }


            // Runs on every edit, after the dialog exists so that its positive button can be
            // fetched. The prefilled text was set before this handler was attached, so OK keeps
            // its default state until the first change. Without a regex action, OK is enabled only
            // when the UTF-8 byte count fits MaxLength. For example, with MaxLength 5, "äöü" is 3
            // characters but 6 bytes, so OK is disabled.
            editText.TextChanged += delegate
            {
                var positiveButton = alertDialog.GetButton((int) DialogButtonType.Positive);
                if (_model.NullableValueRegexAction == null)
                {
                    positiveButton.Enabled = System.Text.Encoding.UTF8.GetBytes(editText.Text).Length <=
                                             _model.MaxLength;
                }
                else
                {
                    positiveButton.Enabled = _model.ValueRegexAction.Invoke(editText.Text);
                }

                // The button's text colour follows its enabled state, using theme attributes
                // resolved through IColorService.
                if (positiveButton.Enabled)
                {
                    positiveButton.SetTextColor(_activity.Resources.GetColor(colorService.GetColorId(Resource.Attribute.colorPrimary)));
                } 
                else
                {
                    positiveButton.SetTextColor(_activity.Resources.GetColor(colorService.GetColorId(Resource.Attribute.colorTextDisabled)));
                }
            };
        }
    }
}
