/*
 * Binds a SliderListItemModel to a row with a label, a value text and a SeekBar, and keeps all
 * three in step with the model. The SeekBar range starts at zero, so the model's Min is subtracted
 * when setting Progress and Max, and added back when reading Progress. OnBindListItem stores the
 * model, subscribes to its PropertyChanged, hooks the slider's ProgressChanged to write Value,
 * wires the row click and then calls InitValues. A click opens a dialog where the number can be
 * typed, and OK converts that text back to a long and stores it in Value.
 */
using System;
using Android.Content;
using Android.Text;
using Android.Views;
using AndroidX.AppCompat.App;
using Android.Widget;
using Application.Core.MvvmApp.Converters;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Services;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using MvvmCross;
using MvvmCross.Converters;
using AndroidX.RecyclerView.Widget;
using MvvmCross.Plugin.Visibility;
using NLog;


namespace VALNOTEC.Config.Two.Android.Adapters.ListItems.ViewHolders
{
    public class SliderListItemViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
	    private readonly MvxVisibilityValueConverter _visbilityConverter;
	    private readonly LongToStringConverter _longToStringConverter;
        private readonly global::Android.App.Activity _activity;
        private SliderListItemModel _model;

        public View MainLayout { get; }

        public TextView Text { get; }

        public TextView Value { get; }

        public SeekBar Slider { get; }

        /// <summary>
        /// With a null view the constructor returns early and leaves every view and converter null.
        /// </summary>
        public SliderListItemViewHolder(View view, global::Android.App.Activity activity) : base(view)
        {
            if (view == null)
            {
                return;
            }

            _visbilityConverter = new MvxVisibilityValueConverter();
            _longToStringConverter = new LongToStringConverter();
            _activity = activity;

            MainLayout = view.FindViewById<View>(Resource.Id.root_layout);
            Text = view.FindViewById<TextView>(Resource.Id.text);
            Value = view.FindViewById<TextView>(Resource.Id.text_2);
            Slider = view.FindViewById<SeekBar>(Resource.Id.slider);
        }

        /// <summary>
        /// A non-SliderListItemModel item sets _model to null and returns, leaving the views as
        /// they were.
        /// </summary>
        public void OnBindListItem(object listItem)
        {
            _model = listItem as SliderListItemModel;

            if (_model == null)
            {
                return;
            }

            // Maps raised property names to views. ObservableValue updates both the label text and
            // the slider position; for example, Min 10 and ObservableValue 25 give Progress 15.
            _model.PropertyChanged += (sender, args) =>
            {
                switch (args.PropertyName)
                {
                    case nameof(_model.IsVisible):
                        var viewState = (ViewStates) _visbilityConverter.Convert(_model.IsVisible, null, null, System.Globalization.CultureInfo.CurrentCulture);
                        MainLayout.Visibility = viewState;
                        break;
                    case nameof(_model.ObservableValue):
                        Value.Text = (string) _longToStringConverter.Convert(_model.ObservableValue, null,
                            null, System.Globalization.CultureInfo.CurrentCulture);
                        Slider.Progress = (int)(_model.ObservableValue - _model.Min);
                        break;
                    case nameof(_model.Max):
                        // The SeekBar range is Max minus Min, so Min 10 and Max 50 give a slider
                        // Max of 40.
                        Slider.Max = (int)(_model.Max - _model.Min);
                        break;
                    case nameof(_model.TextAndSufix):
                        Text.Text = _model.TextAndSufix;
                        break;
                    case(nameof(_model.IsEnabled)):
                        Slider.Enabled = _model.IsEnabled;
                        break;
                }
            };

            // Converts the zero-based Progress back into a model value, so Progress 15 with Min 10
            // writes 25. Android also raises ProgressChanged when code sets Progress to a
            // different value, so InitValues and the ObservableValue case can write Value through
            // this handler too.
            Slider.ProgressChanged += delegate (object sender, SeekBar.ProgressChangedEventArgs args)
            {
                _model.Value = Slider.Progress + _model.Min;
            };

            // Removing before adding keeps one click subscription across rebinds of a recycled
            // holder.
            ItemView.Click -= OnItemClick;
            ItemView.Click += OnItemClick;

            // Runs last, after ProgressChanged is attached, so setting Progress here can already
            // write back into the model.
            InitValues();
        }

        /// <summary>
        /// Copies the full model state into the views. For example, Min 10, Max 50 and
        /// ObservableValue 25 give the SeekBar Max 40 and Progress 15.
        /// </summary>
        void InitValues()
        {
			var viewState = (ViewStates) _visbilityConverter.Convert(_model.IsVisible, null, null, System.Globalization.CultureInfo.CurrentCulture);
			MainLayout.Visibility = viewState;
	        // The value text is formatted by LongToStringConverter from ObservableValue, not taken
	        // from the raw Progress.
	        Value.Text = (string) _longToStringConverter.Convert(_model.ObservableValue, null, null, System.Globalization.CultureInfo.CurrentCulture);
            // Max is set before Progress, so the progress is not clamped to the slider's previous Max.
            Slider.Max = (int)(_model.Max - _model.Min);
            Slider.Progress = (int)(_model.ObservableValue - _model.Min);
            Slider.Enabled = _model.IsEnabled;
            Text.Text = _model.TextAndSufix;
        }

        /// <summary>
        /// Lets the value be typed as text. The slider moves only when the model later raises
        /// ObservableValue.
        /// </summary>
        void OnItemClick(object events, EventArgs args)
        {
            // Returns without a dialog when FastClickLock.CanClick returns false.
            if (!FastClickLock.CanClick())
            {
                return;
            }

            var builder = new AlertDialog.Builder(_activity);
            var customView = _activity.LayoutInflater.Inflate(Resource.Layout.alert_dialog_number_textfield, null);
            var editText = customView.FindViewById<EditText>(Resource.Id.textfield_note);
            if (Value == null)
            {
                return;
            }

            editText.Text = Value.Text;
            // MaxLength is cast to int for Android's character-count filter.
            editText.SetFilters(new global::Android.Text.IInputFilter[] { new InputFilterLengthFilter((int)_model.MaxLength) });
            editText.RequestFocus();

            builder.SetTitle(Text.Text).SetView(customView).SetPositiveButton(Application.Core.Resources.Resource.Ok, (sender, eventArgs) =>
                {
                    // The typed text passes through LongToStringConverter.ConvertBack and is cast
                    // to long before being stored in Value.
                    _model.Value = (long)_longToStringConverter.ConvertBack(editText.Text, null, null, System.Globalization.CultureInfo.CurrentCulture);
                })
                .SetNegativeButton(Application.Core.Resources.Resource.Cancel1, (sender, eventArgs) => {});

            var alertDialog = builder.Create();
            var colorService = Mvx.IoCProvider.Resolve<IColorService>();
            alertDialog.Window.SetBackgroundDrawableResource(colorService.GetColorId(Resource.Attribute.bgAlertDialogStyle));
            // Requests the soft keyboard whenever the dialog window is focused.
            alertDialog.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);

            // This catch takes any exception from Show, logs it and returns normally.
            try
            {
                alertDialog.Show();
            }
            catch (System.Exception e)
            {
                LogManager.GetCurrentClassLogger().Error($"Cannot show Alert Dialog - {e}");
            }
        }
    }
}
