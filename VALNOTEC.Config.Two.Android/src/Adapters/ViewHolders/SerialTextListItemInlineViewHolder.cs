/*
 * Binds a SerialTextListItemModel to a row with a label and an editable entry field, and keeps the
 * model and the views in step in both directions. OnBindListItem moves the property-change
 * subscription from the previous model to the new one, then InitValues copies the model's current
 * state into the views. After that, model property changes update the views through the handler's
 * switch, and edits in the field are written back to the model's Value.
 */
using System.ComponentModel;
using System.Globalization;
using Android.App;
using Android.Graphics;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Android.Utils;
using Application.Core.MvvmApp.Models.ListModels;
using MvvmCross.Converters;
using MvvmCross.Plugin.Visibility;
using MvvmCross.ViewModels;
using IInputFilter = Android.Text.IInputFilter;
using ListView = Android.Widget.ListView;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders
{
    [Preserve(AllMembers = true)]
    public class SerialTextListItemInlineViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private readonly MvxVisibilityValueConverter _visbilityConverter;
        private readonly MvvmCross.Plugin.Visibility.MvxVisibilityValueConverter _invertedVisibility;
        private readonly Activity _activity;

        public View MainLayout { get; }
        public TextView Text { get; }
        public EditText Value { get; }
        public RecyclerView SubRecyclerView { get; }
        
        public SerialTextListItemInlineViewHolder(View view, Activity activity) 
            : base(view)
        {
            // With a null view the constructor stops here and every field stays unset.
            if (view == null) return;

            _visbilityConverter = new MvxVisibilityValueConverter();
            _invertedVisibility = new MvxInvertedVisibilityValueConverter();
            _activity = activity;
            MainLayout = view.FindViewById<View>(Resource.Id.MainLayout);
            Text = view.FindViewById<TextView>(Resource.Id.Text);
            Value = view.FindViewById<EditText>(Resource.Id.InlineEntry);
            SubRecyclerView = view.FindViewById<RecyclerView>(Resource.Id.subRecyclerView);
        }

        private SerialTextListItemModel _model;
        private PropertyChangedEventHandler _modelChanged;

        public void OnBindListItem(object listItem)
        {
            if (_model != null && _modelChanged != null)
                _model.PropertyChanged -= _modelChanged;
            // Any item that is not a SerialTextListItemModel leaves _model null and the views
            // untouched; the old handler was already detached above.
            _model = listItem as SerialTextListItemModel;
            if (_model == null) return;
            // The handler on the previously bound model is removed before a new one is added, so a
            // recycled holder reacts only to its current model's changes.
            _modelChanged = delegate(object sender, PropertyChangedEventArgs args)
            {
                switch (args.PropertyName)
                {
                    case nameof(_model.IsVisible):
                        // IsVisible drives both the main layout and the nested list, converted
                        // from bool to a ViewStates value.
                        var visibility = (ViewStates) _visbilityConverter.Convert(_model.IsVisible, null, null,
                            CultureInfo.CurrentCulture);
                        MainLayout.Visibility = visibility;
                        SubRecyclerView.Visibility = visibility;
                        break;

                    case nameof(_model.ObservableValue):

                        // Setting an EditText's text raises TextChanged, which writes back to the
                        // model, so an unchanged value is skipped to avoid that round trip and a
                        // reset of the field.
                        if (_model.ObservableValue != Value.Text)
                            Value.Text = _model.ObservableValue;

                        break;

                    case nameof(_model.HintObservable):
                        Value.Hint = _model.HintObservable;
                        break;

                    case nameof(_model.Text):
                        Text.Text = _model.Text;
                        break;
                    
                    case nameof(_model.MaxLength):
                        // SetFilters replaces the whole filter array, so the new length limit
                        // takes the place of the old one rather than adding to it.
                        Value.SetFilters(new IInputFilter[]
                            {new InputFilterLengthFilter(_model.MaxLength)});

                        break;
                }
            };
            _model.PropertyChanged += _modelChanged;
            // Every keystroke copies the field's full text into the model's Value.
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

            // The length filter is installed before the text is set because setText runs through
            // the filters: with MaxLength 4, an ObservableValue of "123456" shows as "1234".
            Value.SetFilters(new IInputFilter[]
                {new InputFilterLengthFilter(_model.MaxLength)});
            
            Value.Text = _model.ObservableValue;
            Value.Hint = _model.HintObservable;

            Text.Text = _model.Text;

            // Focus moves to the entry field each time a row is bound.
            Value.RequestFocus();
        }
    }
}
