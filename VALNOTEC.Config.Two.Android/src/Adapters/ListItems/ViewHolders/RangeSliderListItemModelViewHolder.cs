/*
 * Binds a RangeSliderListItemModel to a row with a label, a text showing the lower and upper
 * values separated by a tab, and an OwnRangeSliderControl. The slider works in offsets from the
 * model's Min: its absolute maximum is Max - Min and its thumbs sit at value - Min, and slider
 * events add Min back before they write LowerValue or Value to the model. OnBindListItem stores
 * the model, subscribes to its property changes, attaches the slider and click handlers once per
 * holder, and then InitValues copies the full state into the views. Tapping the row opens a dialog
 * for typing the upper value directly.
 */
using System;
using System.Globalization;
using System.Linq;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Converters;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Services;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using MvvmCross;
using MvvmCross.Converters;
using MvvmCross.Plugin.Visibility;
using MvvmCross.ViewModels;
using NLog;
using NLog.Targets;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using View = Android.Views.View;

namespace VALNOTEC.Config.Two.Android.Adapters.ListItems.ViewHolders
{
    public class RangeSliderListItemModelViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        #region Fields 

        private readonly MvxVisibilityValueConverter _visbilityConverter;
        private readonly LongToStringConverter _longToStringConverter;
        private readonly Activity _activity;
        private RangeSliderListItemModel _model;
        /// <summary>
        /// Set on the first bind so the slider and row click handlers are attached only once per
        /// holder; they read _model when they fire, so they act on whichever model is bound at that
        /// moment.
        /// </summary>
        private bool _handlersAttached;

        #endregion

        #region Constructors
        
        /// <summary>
        /// With a null view the constructor returns early and leaves all views null, so such a
        /// holder must not be bound.
        /// </summary>
        public RangeSliderListItemModelViewHolder(View view, Activity activity) : base(view)
        {
            if (view == null)
            {
                return;
            }

            _visbilityConverter = new MvxVisibilityValueConverter();
            _longToStringConverter = new LongToStringConverter();
            _activity = activity;
            MainLayout = view.FindViewById(Resource.Id.model_list_parent);
            Text = view.FindViewById<TextView>(Resource.Id.text_view);
            Value = view.FindViewById<TextView>(Resource.Id.value_label);
            Slider = view.FindViewById<OwnRangeSliderControl>(Resource.Id.slider);
        }
        #endregion

        #region Public methods

        public void OnBindListItem(object listItem)
        {
            _model = listItem as RangeSliderListItemModel;
            if (_model == null) return;
            // The model subscription here is added on every bind and never removed, so after
            // recycling it fires again for earlier models too.
            _model.PropertyChanged += (sender, args) =>
            {
                switch (args.PropertyName)
                {
                    case nameof(_model.IsVisible):
                        var mainLayoutVisibility = (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null, CultureInfo.CurrentCulture);
                        MainLayout.Visibility = mainLayoutVisibility;
                        break;
                    // Example: with Min 10 and ObservableValue 35, the upper thumb goes to offset
                    // 25.
                    case nameof(_model.ObservableValue):
                        Value.Text = $"{_longToStringConverter.Convert(_model.ObservableLowerValue, null, null, CultureInfo.CurrentCulture)}\t" +
                            $"{_longToStringConverter.Convert(_model.ObservableValue, null, null, CultureInfo.CurrentCulture)}";
                        Slider.SetSelectedMaxValue(_model.ObservableValue - _model.Min, false);
                        break;
                    case nameof(_model.ObservableLowerValue):
                        Value.Text = $"{_longToStringConverter.Convert(_model.ObservableLowerValue, null, null, CultureInfo.CurrentCulture)}\t" +
                            $"{_longToStringConverter.Convert(_model.ObservableValue, null, null, CultureInfo.CurrentCulture)}";
                        Slider.SetSelectedMinValue(_model.ObservableLowerValue - _model.Min, false);
                        break;
                    // A change to either bound recomputes the slider span: with Min 10 and Max 50,
                    // the absolute maximum becomes 40. The difference is cast to int.
                    case nameof(_model.Max):
                    case nameof(_model.Min):
                        Slider.SetAbsoluteMaxValue((int)(_model.Max - _model.Min));
                        break;
                    case nameof(_model.TextAndSufix):
                        Text.Text = _model.TextAndSufix;
                        break;
                    case nameof(_model.IsEnabled):
                        Slider.Enabled = _model.IsEnabled;
                        break;
                }
            };
            if (!_handlersAttached)
            {
                _handlersAttached = true;
                Slider.LowerValueChanged += (sender, args) =>
                {
                    // Converts the thumb offset back to a model value: with Min 10, an offset of 5
                    // stores 15.
                    _model.LowerValue = (long)(Slider.GetSelectedMinValue() + _model.Min);
                };
                Slider.UpperValueChanged += (sender, args) =>
                {
                    _model.Value = (long)(Slider.GetSelectedMaxValue() + _model.Min);
                };
                ItemView.Click += (events, args) =>
                {
                    // Returns at once when FastClickLock.CanClick reports false, so no dialog
                    // opens.
                    if(!FastClickLock.CanClick())
                    {
                        return;
                    }
                    var builder = new AlertDialog.Builder(_activity);
                    var promptsView = _activity.LayoutInflater.Inflate(Resource.Layout.prompt, null);
                    var promtInput = promptsView.FindViewById<EditText>(Resource.Id.variable_value);
                    if (Value == null)
                    {
                        return;
                    }
                    // The field starts with the current upper value, and its length is capped at
                    // the model's MaxLength characters.
                    promtInput.Text = (string)_longToStringConverter.Convert(_model.ObservableValue, null, null, CultureInfo.CurrentCulture);
                    promtInput.SetFilters(new IInputFilter[] { new InputFilterLengthFilter((int)_model.MaxLength) });
                    promtInput.RequestFocus();
                    builder.SetTitle(Text.Text)
                    .SetView(promptsView)
                    .SetPositiveButton(Application.Core.Resources.Resource.Ok, (sender, eventArgs) =>
                    {
                        // The typed text goes through the converter's ConvertBack, and the result
                        // is unboxed to long before it is assigned to Value; the cancel button
                        // leaves the model unchanged.
                        _model.Value = (long)_longToStringConverter.ConvertBack(promtInput.Text, null, null, CultureInfo.CurrentCulture);
                        return;
                    })
                    .SetNegativeButton(Application.Core.Resources.Resource.Cancel1, (sender, eventArgs) =>
                    {
                        return;
                    });
                    var dialog = builder.Create();
                    // The dialog background is a resource id looked up through the color service,
                    // which is resolved from the MvvmCross IoC container on each tap.
                    var colorService = Mvx.IoCProvider.Resolve<IColorService>();
                    dialog.Window.SetBackgroundDrawableResource(colorService.GetColorId(Resource.Attribute.item_answer_border));
                    // Keeps the soft keyboard shown while the dialog has focus, so the user can
                    // type straight away.
                    dialog.Window.SetSoftInputMode(SoftInput.StateAlwaysVisible);
                    // A failure to show the dialog is logged rather than thrown out of the click
                    // handler.
                    try
                    {
                        dialog.Show();
                    }
                    catch (Exception exc)
                    {
                        LogManager.GetCurrentClassLogger().Error($"Cannot show Alert Dialog - {exc}");
                    }
                };
            }
            InitValues();
        }
        #endregion

        #region Private methods

        private void InitValues()
        {
            MainLayout.Visibility = (ViewStates)_visbilityConverter.Convert(_model.IsVisible, null, null, CultureInfo.CurrentCulture);
            Value.Text = (string)_longToStringConverter.Convert(_model.ObservableValue, null, null, CultureInfo.CurrentCulture);
            Slider.Enabled = _model.IsEnabled;

            Slider.SetAbsoluteMaxValue((int)(_model.Max - _model.Min));

            // The label shows the lower and upper values as converted text joined by a tab, the
            // same format the change handler uses.
            Value.Text = $"{_longToStringConverter.Convert(_model.ObservableLowerValue, null, null, CultureInfo.CurrentCulture)}\t" +
                $"{_longToStringConverter.Convert(_model.ObservableValue, null, null, CultureInfo.CurrentCulture)}";
            // Thumbs are placed as offsets from Min, matching the mapping that the slider events
            // reverse.
            Slider.SetSelectedMinValue(_model.ObservableLowerValue - _model.Min, false);
            Slider.SetSelectedMaxValue(_model.ObservableValue - _model.Min, false);

            Text.Text = _model.TextAndSufix;
        }

        #endregion

        #region Properties

        public View MainLayout { get; }

        public TextView Text { get; }

        public TextView Value { get; }

        public OwnRangeSliderControl Slider { get; }

        #endregion

    }
}
