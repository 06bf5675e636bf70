/*
 * Renders one wired transmitter output row with an icon, a name and a colored indicator, from
 * either a WiredOutputTransmitterViewModel or a bare WiredOutputTransmitterObservable. Both paths
 * fill the views through InitValues. Only the view model path keeps listening to PropertyChanged,
 * and then only a DisplayName change updates the row.
 */
using System.ComponentModel;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Services;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;

namespace VALNOTEC.Config.Two.Android.Adapters
{
    public class WiredOutputTransmitterViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private readonly IColorService _colorService;

        /// <summary>
        /// Holds the output last bound through a view model. ProprtyChangedAction reads the new
        /// name from it.
        /// </summary>
        private WiredOutputTransmitterObservable _output;
        public ImageView Image { get; }
        public TextView DisplaName { get; }
        public TextView Type { get; }
        public View Label { get; }

        public WiredOutputTransmitterViewHolder(View view) : base(view)
        {
            // With a null view nothing is resolved or looked up, so all properties stay null.
            if (view == null)
                return;
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
            Label = view.FindViewById(Resource.Id.input_indicator);
            Image = view.FindViewById<ImageView>(Resource.Id.image_input);
            DisplaName = view.FindViewById<TextView>(Resource.Id.text_input_name);
            Type = view.FindViewById<TextView>(Resource.Id.text_type);
        }

        public void OnBindListItem(object listItem)
        {
            if (listItem == null)
                return;
            switch (listItem)
            {
                case WiredOutputTransmitterViewModel input:
                {
                    _output = input.Output;
                    // Removing the handler before adding it keeps one subscription when the same
                    // output is bound again.
                    _output.PropertyChanged -= ProprtyChangedAction;
                    _output.PropertyChanged += ProprtyChangedAction;
                    InitValues(input.Output);
                    break;
                }
                case WiredOutputTransmitterObservable inputObservable:
                    InitValues(inputObservable);
                    break;
            }
        }

        private void ProprtyChangedAction(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                // Icon and indicator color are set only by InitValues, so changes to them show up
                // only on the next bind.
                case nameof(WiredOutputTransmitterObservable.DisplayName):
                    DisplaName.Text = _output.DisplayName;
                    break;
            }
        }

        private void InitValues(WiredOutputTransmitterObservable outputObservable)
        {
            Functions.AddSvgImage(Image, outputObservable.IconResourceName, _colorService.GetColorString(Resource.Attribute.bg_secondary_button), 50);
            DisplaName.Text = outputObservable.DisplayName;
            Label.SetBackgroundResource(_colorService.GetColorId(Resource.Attribute.bg_output_indicator));
        }
    }
}
