/*
 * Renders one wired transmitter input row: icon, name, response type, mode, an arming text and a
 * nested list of partition info. OnBindListItem accepts either a WiredInputTransmitterViewModel or
 * a bare WiredInputTransmitterObservable, and fills every view through InitValues. Only the view
 * model case subscribes to the observable's PropertyChanged. After that, ProprtyChangedAction
 * updates the single view matching the changed property, so the row stays current while it shows
 * that input. The arming text and the partition list are mutually exclusive, chosen by
 * IsArmingInput.
 */
using System.ComponentModel;
using System.Globalization;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Converters;
using Application.Core.MvvmApp.Services;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.PartitionInfo;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;

namespace VALNOTEC.Config.Two.Android.Adapters
{
    public class WiredInputTransmitterViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private readonly EnumDescriptionToStringConverter _enumDescriptionToStringConverter;
        private readonly IColorService _colorService;
        /// <summary>
        /// Adapter of the nested partition RecyclerView. It is created once per holder and given a
        /// new collection on every bind and on every PartitionInfo change.
        /// </summary>
        private readonly PartitionInfoAdapter _adapter;

        /// <summary>
        /// Set only when binding from a view model. ProprtyChangedAction reads from it, so it must
        /// point at the observable whose events are being handled.
        /// </summary>
        private WiredInputTransmitterObservable _input;
        public ImageView Image { get; }
        public TextView DisplayName { get; }
        public TextView ResponseType { get; }
        public TextView ArmingParititon { get; }
        public TextView Mode { get; }
        public RecyclerView PartitionInfo { get; }
        public View Label { get; }

        public WiredInputTransmitterViewHolder(View view) : base(view)
        {
            // A null view skips all setup, leaving the services, the adapter and the view
            // properties null.
            if (view == null)
                return;
            _enumDescriptionToStringConverter = new EnumDescriptionToStringConverter();
            // The color service comes from the MvvmCross IoC container, so it has to be registered
            // before any holder is created.
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
            Image = view.FindViewById<ImageView>(Resource.Id.image_input);
            DisplayName = view.FindViewById<TextView>(Resource.Id.text_input_name);
            ResponseType = view.FindViewById<TextView>(Resource.Id.text_response_type);
            ArmingParititon = view.FindViewById<TextView>(Resource.Id.text_arming_parition);
            Mode = view.FindViewById<TextView>(Resource.Id.text_mode);
            PartitionInfo = view.FindViewById<RecyclerView>(Resource.Id.recycler_partitions);
            Label = view.FindViewById(Resource.Id.input_indicator);
            var marginItemDecoration = new MarginItemDecoration();
            _adapter = new PartitionInfoAdapter();
            PartitionInfo.AddItemDecoration(marginItemDecoration);
            PartitionInfo.SetAdapter(_adapter);
        }

        public void OnBindListItem(object listItem)
        {
            if (listItem == null)
                return;
            switch (listItem)
            {
                case WiredInputTransmitterViewModel input:
                    {
                        _input = input.Input;
                        // Removing first means that binding the same input again does not add a
                        // second handler.
                        _input.PropertyChanged -= ProprtyChangedAction;
                        _input.PropertyChanged += ProprtyChangedAction;
                        InitValues(_input);
                        break;
                    }
                // A bare observable is drawn once with no PropertyChanged subscription. Later
                // changes show up only when the row is bound again.
                case WiredInputTransmitterObservable inputObservable:
                    InitValues(inputObservable);
                    break;
            }
        }

        private void ProprtyChangedAction(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case nameof(WiredInputTransmitterObservable.DisplayName):
                    DisplayName.Text = _input.DisplayName;
                    break;
                case nameof(WiredInputTransmitterObservable.ResponseType):
                    // The enum value is passed with a null target type and a null parameter, and
                    // the converter's result is cast to string.
                    ResponseType.Text = (string)_enumDescriptionToStringConverter.Convert(_input.ResponseType, null, null, CultureInfo.CurrentCulture);
                    break;
                case nameof(WiredInputTransmitterObservable.DisplayMode):
                    Mode.Text = _input.DisplayMode;
                    break;
                case nameof(WiredInputTransmitterObservable.PartitionInfo):
                    _adapter.ChangeCollection(_input.PartitionInfo);
                    break;
                case nameof(WiredInputTransmitterObservable.ArmingInputText):
                    ArmingParititon.Text = _input.ArmingInputText;
                    break;
                // Same visibility rule as InitValues: exactly one of the arming text and the
                // partition list is visible. Both places must change together.
                case nameof(WiredInputTransmitterObservable.IsArmingInput):
                    if (_input.IsArmingInput)
                    {
                        ArmingParititon.Visibility = ViewStates.Visible;
                        PartitionInfo.Visibility = ViewStates.Gone;
                    }
                    else
                    {
                        ArmingParititon.Visibility = ViewStates.Gone;
                        PartitionInfo.Visibility = ViewStates.Visible;
                    }
                    break;
            }
        }

        private void InitValues(WiredInputTransmitterObservable inputObservable)
        {
            // The icon named by IconResourceName is drawn with the color string of the
            // bg_secondary_button theme attribute.
            Functions.AddSvgImage(Image, inputObservable.IconResourceName, _colorService.GetColorString(Resource.Attribute.bg_secondary_button), 50);
            DisplayName.Text = inputObservable.DisplayName;
            ResponseType.Text = (string)_enumDescriptionToStringConverter.Convert(inputObservable.ResponseType, null, null, CultureInfo.CurrentCulture);
            Mode.Text = inputObservable.DisplayMode;
            ArmingParititon.Text = inputObservable.ArmingInputText;
            _adapter.ChangeCollection(inputObservable.PartitionInfo);
            // The indicator strip gets the bg_input_indicator theme color as its background. The
            // output holder uses bg_output_indicator on the same view id.
            Label.SetBackgroundResource(_colorService.GetColorId(Resource.Attribute.bg_input_indicator));
            if (inputObservable.IsArmingInput)
            {
                ArmingParititon.Visibility = ViewStates.Visible;
                PartitionInfo.Visibility = ViewStates.Gone;
            }
            else
            {
                ArmingParititon.Visibility = ViewStates.Gone;
                PartitionInfo.Visibility = ViewStates.Visible;
            }
        }
    }
}
