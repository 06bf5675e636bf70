/*
 * Shows one remote-controller row of the zones-and-devices list. The constructor finds the row's
 * views and resolves its services once per holder. OnBindListItem accepts either a
 * RemoteControllerViewModel or a bare RemoteControllerObservable, fills the views through
 * InitValues, and ignores any other item. Only a bound view model makes the holder subscribe to
 * its device's PropertyChanged, so a later User change rewrites the title without a rebind.
 * _remoteController keeps the subscribed device so the next bind can unhook it before the recycled
 * holder shows another one.
 */
using System;
using System.ComponentModel;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Converters;
using Application.Core.MvvmApp.Services;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using MvvmCross;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.ZonesAndDevices.ViewHolders
{
    public class RemoteControllerViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private readonly EnumDescriptionToStringConverter _enumDescriptionToStringConverter;
        private readonly IColorService _colorService;
        
        public ImageView Image { get; }
        public TextView DisplaName { get; }
        public TextView WirelessDeviceType { get; }
        public TextView WirelessDeviceTypeAndSerialNumber { get; }
        public View Label { get; }
        
        /// <summary>
        /// The device this holder's handler is attached to. It is null when nothing is attached,
        /// which includes after a bare observable was bound.
        /// </summary>
        private RemoteControllerObservable _remoteController;
        
        public RemoteControllerViewHolder(View view) : base(view)
        {
            // With a null view the constructor stops here, leaving the converter, the color
            // service and every view property null.
            if (view == null)
                return;

            _enumDescriptionToStringConverter = new EnumDescriptionToStringConverter();
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
            
            Label = view.FindViewById(Resource.Id.id_label);
            Image = view.FindViewById<ImageView>(Resource.Id.itemImage);
            DisplaName = view.FindViewById<TextView>(Resource.Id.textTitle);
            WirelessDeviceType = view.FindViewById<TextView>(Resource.Id.text_wireless_device_type);
            WirelessDeviceTypeAndSerialNumber = view.FindViewById<TextView>(Resource.Id.type_and_number);
        }

        public void OnBindListItem(object listItem)
        {
            if (listItem == null)
                return;
            
            // This runs on every non-null bind, before the item type is checked. A recycled holder
            // therefore stops following its earlier device even when the new item is a bare
            // observable or of another type.
            if (_remoteController != null)
            {
                _remoteController.PropertyChanged -= ProprtyChangedAction;
                _remoteController = null;
            }

            if(!(listItem is Core.ViewModels.RemoteControllerViewModel remoteControllerViewModel))
            {
                if (!(listItem is RemoteControllerObservable remoteControllerObservable))
                    return;
                else
                    InitValues(remoteControllerObservable);
            }
            else
            {
                _remoteController = remoteControllerViewModel.RemoteController;

                // Removing before adding keeps this holder from attaching the same handler twice
                // to one device.
                _remoteController.PropertyChanged -= ProprtyChangedAction;
                _remoteController.PropertyChanged += ProprtyChangedAction;

                InitValues(remoteControllerViewModel.RemoteController);
            }
        }

        private void ProprtyChangedAction(object sender, PropertyChangedEventArgs args)
        {
            // nameof yields the bare member name "User", so only that change refreshes the title
            // and every other property name is ignored.
            switch (args.PropertyName)
            {
                case nameof(_remoteController.User):
                    DisplaName.Text = _remoteController.User.DisplayName;
                    break;
            }
        }

        private void InitValues(RemoteControllerObservable remoteControllerObservable)
        {
            Functions.AddSvgImage(Image, remoteControllerObservable.IconResourceName,
                _colorService.GetColorString(Resource.Color.colorImageWhite), 50);
            DisplaName.Text = remoteControllerObservable.User.DisplayName;
            // The converter gets no target type or parameter, only the current culture, and its
            // object result is cast to string for the view.
            WirelessDeviceType.Text =
                (string) _enumDescriptionToStringConverter.Convert(remoteControllerObservable.WirelessDevice.Type, null, null, System.Globalization.CultureInfo.CurrentCulture);
            WirelessDeviceTypeAndSerialNumber.Text = remoteControllerObservable.WirelessDevice.TypeAndSerialNumber;
            Label.SetBackgroundResource(_colorService.GetColorId(Resource.Color.wirelessPendantButtons));
        }
    }
}
