/*
 * Binds a TextListItemModel to a row that shows a label and a value, and edits the value through a
 * dialog. The constructor finds the row's views and resolves IColorService once for later dialogs.
 * OnBindListItem stores the model, subscribes to PropertyChanged, wires the click and calls
 * InitValues. On click, the dialog is prefilled from the model's Value rather than from the
 * visible text, and input goes through a byte-length filter. OK writes the edited text back to
 * Value, while a TextChanged check keeps OK enabled only for acceptable text.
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


namespace VALNOTEC.Config.Two.Android.Adapters.ListItems.ViewHolders
{
    public class TextListItemViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private readonly MvxVisibilityValueConverter _visbilityConverter;
        private readonly MvxVisibilityValueConverter _invertedVisibility;
        private readonly IColorService _colorService;
        private readonly global::Android.App.Activity _activity;
        private TextListItemModel _model;

        public View MainLayout { get; }

        public TextView Text { get; }

        public TextView Value { get; }

        /// <summary>
        /// If view is null, the constructor returns before creating converters or resolving the
        /// colour service, so such a holder cannot be bound or clicked.
        /// </summary>
        public TextListItemViewHolder(View view, global::Android.App.Activity activity) : base(view)
        {
            if (view == null)
            {
                return;
            }

            _visbilityConverter = new MvxVisibilityValueConverter();
            _invertedVisibility = new MvxInvertedVisibilityValueConverter();
            // Resolved once here and reused by every dialog this holder opens.
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
            _activity = activity;

            MainLayout = view.FindViewById<View>(Resource.Id.root_layout);
            Text = view.FindViewById<TextView>(Resource.Id.text);
            Value = view.FindViewById<TextView>(Resource.Id.text_2);
        }

        /// <summary>
        /// Items of another type set _model to null and return, so the views keep the previous
        /// item's content.
        /// </summary>
        public void OnBindListItem(object listItem)
        {
            _model = listItem as TextListItemModel;

            if (_model == null)
            {
                return;
            }

            // Updates only the view that matches the raised property name and ignores any other
            // names.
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

            // The unsubscribe-then-subscribe pair keeps a single OnItemClick handler however often
            // the holder is rebound.
            ItemView.Click -= OnItemClick;
            ItemView.Click += OnItemClick;

            // Copies the model's current state at once, because the handler above only reacts to
            // later changes.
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
        /// Edits the model's Value in a dialog. The row text updates only when the model then
        /// raises ObservableValue.
        /// </summary>
        void OnItemClick(object events, EventArgs args)
        {
            // Skips the click when FastClickLock.CanClick returns false.
            if (!FastClickLock.CanClick())
            {
                return;
            }

            var builder = new AlertDialog.Builder(_activity);
            var customView = _activity.LayoutInflater.Inflate(Resource.Layout.alert_dialog_text_textfield, null);
            var editText = customView.FindViewById<EditText>(Resource.Id.textfield_note);

            // A null Value means no dialog is shown; an empty string still opens one.
            if (_model.Value == null)
            {
                return;
            }

            editText.Text = _model.Value;
            // InputFilterByteLengthFilter receives the same MaxLength that the UTF-8 byte check
            // below uses.
            editText.SetFilters(new global::Android.Text.IInputFilter[] { new InputFilterByteLengthFilter(_model.MaxLength) });

            builder.SetTitle(Text.Text).SetView(customView).SetPositiveButton(Application.Core.Resources.Resource.Ok, (sender, eventArgs) =>
            {
                _model.Value = editText.Text;
            }
            )
            .SetNegativeButton(Application.Core.Resources.Resource.Cancel1, (sender, eventArgs) => {});

            var alertDialog = builder.Create();
            alertDialog.Window.SetBackgroundDrawableResource(_colorService.GetColorId(Resource.Attribute.bgAlertDialogStyle));
            // StateAlwaysVisible asks for the soft keyboard each time the dialog window gains
            // focus.
            alertDialog.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);

            // Focus is requested only after Show returns. A Java exception from Show is logged,
            // and the focus call is then skipped.
            try
            {
                alertDialog.Show();
                editText.RequestFocus();
            }
            catch (Java.Lang.Exception e)
            {
                LogManager.GetCurrentClassLogger().Error($"Cannot show Alert Dialog - {e}");
            }


            // Runs on each edit and fetches the positive button from the dialog created above. The
            // prefilled text is not checked until the user first changes it. Without a regex
            // action, OK is enabled when the UTF-8 byte count is at most MaxLength. For example,
            // with MaxLength 4, "abcd" passes, while "abcé" counts 5 bytes and disables OK.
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

                // Chooses the OK text colour from the primary or disabled-text theme attribute,
                // resolved through the stored colour service.
                if (positiveButton.Enabled)
                {
                    positiveButton.SetTextColor(_activity.Resources.GetColor(_colorService.GetColorId(Resource.Attribute.colorPrimary)));
                } 
                else
                {
                    positiveButton.SetTextColor(_activity.Resources.GetColor(_colorService.GetColorId(Resource.Attribute.colorTextDisabled)));
                }
            };
        }
    }
}
