/*
 * Binds a TextListItemModel to a label/value row and lets the user edit the value in a dialog.
 * OnBindListItem detaches the handler of the previous model and subscribes a new one that pushes
 * visibility, value, hint and label changes into the views. A tap on the row builds an alert
 * dialog with a numeric EditText prefilled from Value. Editing the text re-validates it, enables
 * or disables the OK button and colours that button blue or red. OK writes the text back to the
 * model's Value, while the row itself displays ObservableValue.
 */
namespace VALNOTEC.Config.Two.Android.Adapters.ListItems.ViewHolders
{
    #region Usings

    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Text;
    using global::Android.App;
    using global::Android.Content;
    using global::Android.Text;
    using global::Android.Views;
    using global::Android.Widget;
    using AndroidX.RecyclerView.Widget;
    using Application.Core.MvvmApp.Models.ListModels;
    using Application.Core.MvvmApp.Services;
    using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
    using VALNOTEC.Config.Two.Android.Utils;
    using MvvmCross;
    using MvvmCross.Plugin.Visibility;
    using NLog;

    #endregion

    public class TextNumericListItemViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        #region Fields

        private readonly MvxVisibilityValueConverter _visbilityConverter;
        private readonly MvxVisibilityValueConverter _invertedVisibility;
        /// <summary>
        /// Resolved from the MvvmCross IoC container in the constructor and used to map colour
        /// resources for the dialog background and the OK button.
        /// </summary>
        private readonly IColorService _colorService;
        /// <summary>
        /// Used to build the dialog, inflate its layout and read colour resources.
        /// </summary>
        private readonly Activity _activity;

        private TextListItemModel _model;

        /// <summary>
        /// Held so that the next bind can remove exactly this delegate from the old model.
        /// </summary>
        private PropertyChangedEventHandler _modelHandler;

        #endregion

        public View MainLayout { get; }

        public TextView Text { get; }

        public TextView Value { get; }

        #region Constructors and Destructors

        /// <summary>
        /// A null view returns early, leaving the converters, the colour service, the activity and
        /// the views unset; OnBindListItem relies on them.
        /// </summary>
        public TextNumericListItemViewHolder(View view, Activity activity) : base(view)
        {
            if (view == null)
            {
                return;
            }

            _visbilityConverter = new MvxVisibilityValueConverter();
            _invertedVisibility = new MvxInvertedVisibilityValueConverter();
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
            _activity = activity;

            MainLayout = view.FindViewById<View>(Resource.Id.mainLayout);
            Text = view.FindViewById<TextView>(Resource.Id.text);
            Value = view.FindViewById<TextView>(Resource.Id.value);
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// On bind list item.
        /// </summary>
        /// <param name="listItem">
        /// List item.
        /// </param>
        public void OnBindListItem(object listItem)
        {
            if (_model != null && _modelHandler != null)
            {
                _model.PropertyChanged -= _modelHandler;
            }

            // A list item of any other type leaves _model null after the old handler was removed,
            // so the holder then listens to no model.
            _model = listItem as TextListItemModel;

            if (_model == null)
            {
                return;
            }

            // The handler is detached from the previous model on each bind, so a recycled holder
            // listens only to its current model.
            _modelHandler = (sender, args) =>
                {
                    switch (args.PropertyName)
                    {
                        case nameof(_model.IsVisible):
                            var visibility =
                                (ViewStates)_visbilityConverter.Convert(
                                    _model.IsVisible,
                                    null,
                                    null,
                                    CultureInfo.CurrentCulture);

                            MainLayout.Visibility = visibility;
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
            _model.PropertyChanged += _modelHandler;

            // Builds a new dialog on every tap that gets past the click lock.
            ItemView.Click += (events, args) =>
                {
                    // When FastClickLock.CanClick reports false, the tap opens no dialog.
                    if (!FastClickLock.CanClick())
                    {
                        return;
                    }
                    var dialogBuilder = new AndroidX.AppCompat.App.AlertDialog.Builder(_activity);
                    var inflater = _activity.LayoutInflater;
                    var dialogView = inflater.Inflate(Resource.Layout.alert_dialog_edittext_view, null);
                    var editText = dialogView.FindViewById<EditText>(Resource.Id.editTextView);
                    // With a null Value, the tap ends here before anything is shown, and the
                    // builder and inflated view are simply discarded.
                    if (_model.Value == null)
                    {
                        return;
                    }

                    // Prefills the editor, requests numeric input and limits typing through
                    // InputFilterByteLengthFilter with the model's MaxLength.
                    editText.Text = _model.Value;
                    editText.InputType = InputTypes.ClassNumber;
                    editText.SetFilters(new IInputFilter[] {new InputFilterByteLengthFilter(_model.MaxLength)});

                    // The dialog title is the row's current label. OK copies the edited text into
                    // _model.Value; Cancel has an empty handler, so it only closes the dialog.
                    dialogBuilder.SetTitle(Text.Text).SetView(dialogView).SetPositiveButton(global::Application.Core.Resources.Resource.Ok,
                        (sender, eventArgs) =>
                            {
                                _model.Value = editText.Text;
                            }).SetNegativeButton(global::Application.Core.Resources.Resource.Cancel1, (sender, eventArgs) =>
                        {
                        });
                    var alertDialog = dialogBuilder.Create();
                    // Sets the grey background and keeps the soft keyboard visible while the
                    // dialog is open.
                    alertDialog.Window.SetBackgroundDrawableResource(_colorService.GetColorId(Resource.Color.ve_grey));
                    alertDialog.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);

                    // A Java exception from Show or RequestFocus is logged and swallowed; the
                    // TextChanged handler below is still attached.
                    try
                    {
                        alertDialog.Show();
                        editText.RequestFocus();
                    }
                    catch (Java.Lang.Exception e)
                    {
                        LogManager.GetCurrentClassLogger().Error($"Cannot show Alert Dialog - {e}");
                    }

                    // This handler is attached after the text was prefilled, so the prefill does
                    // not trigger it. The OK button keeps its default state and colour until the
                    // first edit.
                    editText.TextChanged += (sender, eventArgs) =>
                        {
                            var positiveButton = alertDialog.GetButton((int)DialogButtonType.Positive);
                            // Without NullableValueRegexAction, OK is enabled only while the UTF-8
                            // byte count fits MaxLength; for example, "123" is 3 bytes, so a
                            // MaxLength of 2 disables OK. Otherwise, ValueRegexAction decides.
                            if (_model.NullableValueRegexAction == null)
                            {
                                positiveButton.Enabled =
                                    Encoding.UTF8.GetBytes(editText.Text).Length <= _model.MaxLength;
                            }
                            else
                            {
                                positiveButton.Enabled = _model.ValueRegexAction(editText.Text);
                            }

                            // Blue marks an enabled OK button and red a disabled one, so the state
                            // is visible without pressing it.
                            if (positiveButton.Enabled)
                            {
                                positiveButton.SetTextColor(
                                    _activity.Resources.GetColor(_colorService.GetColorId(Resource.Color.ve_blue)));
                            }
                            else
                            {
                                positiveButton.SetTextColor(
                                    _activity.Resources.GetColor(_colorService.GetColorId(Resource.Color.ve_red)));
                            }
                        };
                };

            // Copies the current model state into the views once the handlers are set up.
            InitValues();
        }

        /// <summary>
        /// The row shows ObservableValue and HintObservable, while the dialog reads and writes
        /// Value.
        /// </summary>
        private void InitValues()
        {
            MainLayout.Visibility =
                (ViewStates)_visbilityConverter.Convert(
                    _model.IsVisible,
                    null,
                    null,
                    CultureInfo.CurrentCulture);

            Value.Text = _model.ObservableValue;

            Value.Hint = _model.HintObservable;

            Text.Text = _model.Text;
        }

        #endregion
    }
}
