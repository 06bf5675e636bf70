/*
 * Shows one wireless-input row: name, response text, type and serial number, an icon, a colored
 * label and a nested partition-info list. Binding a WirelessInputViewModel attaches a
 * PropertyChanged handler to its Input, so name, response and partition changes update the row in
 * place. A bare WirelessInputObservable is drawn once through InitValues. InitValues and the
 * handler both apply the same rule: the response text is the Locked resource string whenever the
 * input is permanently interlocked, and its ResponseTypeInfo otherwise.
 */
using System.ComponentModel;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Services;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.PartitionInfo;
using VALNOTEC.Config.Two.Android.Decorators;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels.Devices;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.ZonesAndDevices.ViewHolders
{
    public class WirelessInputViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private readonly IColorService _colorService;
        private readonly PartitionInfoAdapter _adapter;

        public ImageView Image { get; }
        
        public TextView DisplaName { get; }
        
        public TextView ResponseTypeInfo { get; }
        
        public TextView TypeAndSerialNumber { get; }
        
        public RecyclerView PartitionInfo { get; }
        
        public View Label { get; }
        
        /// <summary>
        /// The input whose PropertyChanged this holder listens to, set only when a
        /// WirelessInputViewModel is bound.
        /// </summary>
        private WirelessInputObservable _input;
        
        public WirelessInputViewHolder(View view) : base(view)
        {
            // A null view stops construction, leaving the color service, adapter and view
            // properties null.
            if (view == null)
                return;
            
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
            Image = view.FindViewById<ImageView>(Resource.Id.itemImage);
            DisplaName = view.FindViewById<TextView>(Resource.Id.textTitle);
            ResponseTypeInfo = view.FindViewById<TextView>(Resource.Id.responseTypeInfo);
            TypeAndSerialNumber = view.FindViewById<TextView>(Resource.Id.typeAndSerialNumber);
            ResponseTypeInfo = view.FindViewById<TextView>(Resource.Id.responseTypeInfo);
            PartitionInfo = view.FindViewById<RecyclerView>(Resource.Id.list);
            Label = view.FindViewById(Resource.Id.id_label);
            
            // The inner list gets its decoration and adapter once per holder, because a
            // RecyclerView keeps every decoration added to it and per-bind calls would stack them.
            var itemDecoration = new MarginItemDecoration();
            _adapter = new PartitionInfoAdapter();
            PartitionInfo.AddItemDecoration(itemDecoration);
            PartitionInfo.SetAdapter(_adapter);
        }
        
        public void OnBindListItem(object listItem)
        {
            if (listItem == null)
                return;
            
            if(!(listItem is WirelessInputViewModel wirelessInputViewModel))
            {
                if (!(listItem is WirelessInputObservable wirelessInputObservable))
                    return;
                else
                    InitValues(wirelessInputObservable);
            }
            else
            {
                // Unhooks the input shown before this holder was recycled, so its changes no
                // longer reach this row.
                if (_input != null)
                    _input.PropertyChanged -= ProprtyChangedAction;
                _input = wirelessInputViewModel.Input;

                // Removing first keeps a rebind to the same input from leaving two attachments.
                _input.PropertyChanged -= ProprtyChangedAction;
                _input.PropertyChanged += ProprtyChangedAction;

                InitValues(wirelessInputViewModel.Input);
            }
        }

        private void ProprtyChangedAction(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case nameof(_input.DisplayName):
                    DisplaName.Text = _input.DisplayName;
                    break;
                // Both names fall through to one assignment because the displayed text depends on
                // both values. For example, a ResponseTypeInfo change while
                // IsInterlockingPermanent is true still shows Locked.
                case nameof(_input.IsInterlockingPermanent):
                case nameof(_input.ResponseTypeInfo):
                    ResponseTypeInfo.Text = _input.IsInterlockingPermanent ? Application.Core.Resources.Resource.Locked : _input.ResponseTypeInfo;
                    break;
                case nameof(_input.PartitionInfo):
                    // Only the nested adapter's collection is replaced; its decoration and adapter
                    // instance stay as built in the constructor.
                    _adapter.ChangeCollection(_input.PartitionInfo);
                    break;
            }
        }

        private void InitValues(WirelessInputObservable inputObservable)
        {
            Functions.AddSvgImage(Image, inputObservable.IconResourceName,
                _colorService.GetColorString(Resource.Color.colorImageWhite), 50);
            DisplaName.Text = inputObservable.DisplayName;
            ResponseTypeInfo.Text =  inputObservable.IsInterlockingPermanent? Application.Core.Resources.Resource.Locked: inputObservable.ResponseTypeInfo;
            // Type and serial number are set only here, since the handler has no case for them;
            // they refresh on the next bind.
            TypeAndSerialNumber.Text = inputObservable.WirelessDevice.TypeAndSerialNumber;
            _adapter.ChangeCollection(inputObservable.PartitionInfo);
            // A Pircam30Observable gets its own label color id, and any other wireless input uses
            // the wirelessInputPendant color.
            Label.SetBackgroundResource(_colorService.GetColorId(inputObservable is Pircam30Observable ? 2130772646 : Resource.Color.wirelessInputPendant));
        }
    }
}
