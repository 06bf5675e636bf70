/*
 * Shows one wired-output row: display name with number, converted type text, an icon, a colored
 * label and a nested list of partition info. The constructor builds one PartitionInfoAdapter and
 * one margin decoration per holder and attaches them to the inner RecyclerView, so each bind only
 * swaps the adapter's collection. Binding a WiredOutputViewModel hooks PropertyChanged on its
 * Output, and name, type and partition changes then update the row in place. A bare
 * TalrolorWiredOutputObservable is drawn once without a subscription.
 */
using System;
using System.ComponentModel;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Converters;
using Application.Core.MvvmApp.Services;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.PartitionInfo;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.ZonesAndDevices.ViewHolders
{
    public class WiredOutputViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private readonly EnumDescriptionToStringConverter _enumDescriptionToStringConverter;
        private readonly IColorService _colorService;
        /// <summary>
        /// Created once in the constructor and reused across binds; ChangeCollection swaps its data
        /// instead of building a new adapter for each device.
        /// </summary>
        private readonly PartitionInfoAdapter _adapter;

        public ImageView Image { get; }
        
        public TextView DisplaName { get; }
        
        public TextView Type { get; }
        
        public RecyclerView PartitionInfo { get; }
        
        public View Label { get; }
        
        private TalrolorWiredOutputObservable _output;
        
        public WiredOutputViewHolder(View view) : base(view)
        {
            // With a null view nothing below runs, so the adapter, services and view properties
            // all stay null.
            if (view == null)
                return;
            
            _enumDescriptionToStringConverter = new EnumDescriptionToStringConverter();
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
            
            Label = view.FindViewById(Resource.Id.id_label);
            Image = view.FindViewById<ImageView>(Resource.Id.itemImage);
            DisplaName = view.FindViewById<TextView>(Resource.Id.DisplayNameWithNumberTextView);
            Type = view.FindViewById<TextView>(Resource.Id.type);
            PartitionInfo = view.FindViewById<RecyclerView>(Resource.Id.list);
            
            // Decoration and adapter are attached here, once per holder. Each AddItemDecoration
            // call on a RecyclerView adds another decoration, so doing this per bind would stack
            // margins.
            var itemDecoration = new MarginItemDecoration();
            _adapter = new PartitionInfoAdapter();
            PartitionInfo.AddItemDecoration(itemDecoration);
            PartitionInfo.SetAdapter(_adapter);
        }
        
        public void OnBindListItem(object listItem)
        {
            if (listItem == null)
                return;

            if(!(listItem is WiredOutputViewModel wiredOutputViewModel))
            {
                if (!(listItem is TalrolorWiredOutputObservable wiredOutputObservable))
                    return;
                else
                    InitValues(wiredOutputObservable);
            }
            else
            {
                // Detaches the handler from the output this recycled holder showed before, so that
                // output's changes no longer rewrite this row.
                if (_output != null)
                    _output.PropertyChanged -= ProprtyChangedAction;
                _output = wiredOutputViewModel.Output;

                // Removing first keeps a rebind to the same output from attaching the handler a
                // second time.
                _output.PropertyChanged -= ProprtyChangedAction;
                _output.PropertyChanged += ProprtyChangedAction;

                InitValues(wiredOutputViewModel.Output);
            }
        }

        private void ProprtyChangedAction(object sender, PropertyChangedEventArgs args)
        {
            // Each case maps one property name of the output to the view it feeds, repeating the
            // matching step of InitValues; names not listed are ignored.
            switch (args.PropertyName)
            {
                case nameof(_output.DisplayNameWithNumber):
                    DisplaName.Text = _output.DisplayNameWithNumber;
                    break;
                case nameof(_output.Type):
                    Type.Text =
                        (string) _enumDescriptionToStringConverter.Convert(_output.Type, null, null, System.Globalization.CultureInfo.CurrentCulture);
                    break;
                case nameof(_output.PartitionInfo):
                    // A new partition collection replaces the nested list's data, and the existing
                    // adapter and decoration are kept.
                    _adapter.ChangeCollection(_output.PartitionInfo);
                    break;
            }
        }

        private void InitValues(TalrolorWiredOutputObservable outputObservable)
        {
            Functions.AddSvgImage(Image, outputObservable.IconResourceName,
                _colorService.GetColorString(Resource.Color.colorImageWhite), 50);
            DisplaName.Text = outputObservable.DisplayNameWithNumber;
            // Same conversion as the Type case of the handler: current culture, null target type
            // and parameter, result cast to string.
            Type.Text = (string)_enumDescriptionToStringConverter.Convert(outputObservable.Type, null, null, System.Globalization.CultureInfo.CurrentCulture);
            _adapter.ChangeCollection(outputObservable.PartitionInfo);
            Label.SetBackgroundResource(_colorService.GetColorId(2130772697));
        }
    }
}
