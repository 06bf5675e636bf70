/*
 * Binds a TextListItemModel to a row with a label and a value text view, updating the views from
 * model property changes and writing the value view's text back into the model. OnBindListItem
 * moves the property-change subscription to the new model, then InitValues copies the model's
 * visibility, value, hint and label into the views. Unlike the serial entry holder, no length
 * limit is applied.
 */
using System.ComponentModel;
using System.Globalization;
using Android.App;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using Application.Core.MvvmApp.Models.ListModels;

using Application.Core.MvvmApp.ViewModels;
using MvvmCross.Converters;
using MvvmCross.Plugin.Visibility;
using MvvmCross.ViewModels;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders
{
    [Preserve(AllMembers = true)]
    public class TextListItemInlineViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private readonly MvxVisibilityValueConverter _visbilityConverter;
        private readonly Activity _activity;
        public View MainLayout { get; }
        public TextView Text { get; }
        public TextView Value { get; }
        public RecyclerView SubRecyclerView { get; }
        
        public TextListItemInlineViewHolder(View view, Activity activity) 
            : base(view)
        {
            // A null view stops the constructor with every field unset.
            if (view == null) return;

            _visbilityConverter = new MvxVisibilityValueConverter();
            _activity = activity;
            MainLayout = view.FindViewById<View>(Resource.Id.MainLayout);
            Text = view.FindViewById<TextView>(Resource.Id.Text);
            // The value view is looked up as a plain TextView under the InlineEntry id.
            Value = view.FindViewById<TextView>(Resource.Id.InlineEntry);
            SubRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.subRecyclerView);
        }

        private TextListItemModel _model;
        private PropertyChangedEventHandler _modelPropertyChangedHandler;

        public void OnBindListItem(object listItem)
        {
            if (_model != null && _modelPropertyChangedHandler != null)
                _model.PropertyChanged -= _modelPropertyChangedHandler;
            _model = listItem as TextListItemModel;
            // An item that is not a TextListItemModel leaves _model null and the views as they
            // were.
            if (_model == null) return;
            // The handler is detached from the previous model before a new one is bound.
            _modelPropertyChangedHandler = delegate(object sender, PropertyChangedEventArgs args)
            {
                switch (args.PropertyName)
                {
                    // Visibility applies to both the main layout and the nested list.
                    case nameof(_model.IsVisible):
                        var visibility = (ViewStates) _visbilityConverter.Convert(_model.IsVisible, null, null,
                            CultureInfo.CurrentCulture);
                        MainLayout.Visibility = visibility;
                        SubRecyclerView.Visibility = visibility;
                        break;

                    case nameof(_model.ObservableValue):

                        // Equal text is not written again, since setting it raises TextChanged,
                        // which would copy the same text back into the model's Value.
                        if (Value.Text != _model.ObservableValue)
                            Value.Text = _model.ObservableValue;

                        break;

                    case nameof(_model.HintObservable):
                        Value.Hint = _model.HintObservable;
                        break;

                    case nameof(_model.Text):
                        // Label updates are skipped when the text is already shown.
                        if (Text.Text != _model.Text)
                            Text.Text = _model.Text;
                        break;
                }
            };
            _model.PropertyChanged += _modelPropertyChangedHandler;
            // Any text change in the value view, including the one InitValues causes, is copied
            // into the model's Value.
            Value.TextChanged += delegate(object o, TextChangedEventArgs args)
            {
                _model.Value = Value.Text;
            };

            InitValues();
        }

        private void InitValues()
        {
            MainLayout.Visibility = (ViewStates) _visbilityConverter.Convert(_model.IsVisible, null, null,
                CultureInfo.CurrentCulture);
            Value.Text = _model.ObservableValue;
            Value.Hint = _model.HintObservable;
            Text.Text = _model.Text;
            // The value view takes focus on every bind.
            Value.RequestFocus();
        }
    }
}
