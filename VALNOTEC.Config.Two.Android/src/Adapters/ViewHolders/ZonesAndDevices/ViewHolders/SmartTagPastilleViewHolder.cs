/*
 * Shows one smart-tag row in the zones-and-devices list. OnBindListItem accepts a
 * SmartTagPastilleViewModel, whose SmartTag it follows through PropertyChanged so that a later
 * User change rewrites the title. It also accepts a bare SmartTagObservable, which is drawn once
 * through InitValues with no subscription, and leaves the views untouched for any other item. The
 * constructor resolves the converter and color service and finds the child views once per holder.
 * _smartTag records the device the handler is attached to.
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
using VALNOTEC.Config.Two.Core.ViewModels;
using FFImageLoading.Svg.Platform;
using MvvmCross;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.ZonesAndDevices.ViewHolders
{
    public class SmartTagPastilleViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private readonly EnumDescriptionToStringConverter _enumDescriptionToStringConverter;
        private readonly IColorService _colorService;
        
        public ImageView Image { get; }
        
        public TextView DisplaName { get; }
        
        public TextView WirelessDeviceType { get; }
        
        public TextView WirelessDeviceTypeAndSerialNumber { get; }
        
        public View Label { get; }
        
        /// <summary>
        /// Set only by the view-model branch of OnBindListItem; it keeps its value until the next
        /// view-model bind replaces it.
        /// </summary>
        private SmartTagObservable _smartTag;
        
        public SmartTagPastilleViewHolder(View view) : base(view)
        {
            // A null view ends construction early, so the converter, color service and all view
            // properties remain null.
            if (view == null)
                return;
            
            _enumDescriptionToStringConverter = new EnumDescriptionToStringConverter();
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
            
            Image = view.FindViewById<ImageView>(Resource.Id.itemImage);
            DisplaName = view.FindViewById<TextView>(Resource.Id.textTitle);
            WirelessDeviceType = view.FindViewById<TextView>(Resource.Id.text_wireless_device_type);
            WirelessDeviceTypeAndSerialNumber = view.FindViewById<TextView>(Resource.Id.type_and_number);
            Label = view.FindViewById(Resource.Id.id_label);
        }
        
        public void OnBindListItem(object listItem)
        {
            if (listItem == null)
                return;
            
            if(!(listItem is SmartTagPastilleViewModel smartTagViewModel))
            {
                if (!(listItem is SmartTagObservable smartTagObservable))
                    return;
                else
                    InitValues(smartTagObservable);
            }
            else
            {
                // Detaches the handler from the device this recycled holder followed before, so
                // that device's User changes stop reaching this row's title.
                if (_smartTag != null)
                    _smartTag.PropertyChanged -= ProprtyChangedAction;
                _smartTag = smartTagViewModel.SmartTag;

                // The removal right before the addition means a rebind to the same device still
                // leaves a single attachment from this holder.
                _smartTag.PropertyChanged -= ProprtyChangedAction;
                _smartTag.PropertyChanged += ProprtyChangedAction;

                InitValues(smartTagViewModel.SmartTag);
            }
        }

        private void ProprtyChangedAction(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                // nameof gives the plain string "User", which is the only property name that
                // updates the view.
                case nameof(_smartTag.User):
                    DisplaName.Text = _smartTag.User.DisplayName;
                    break;
            }
        }

        private void InitValues(SmartTagObservable smartTagObservable)
        {
            Functions.AddSvgImage(Image, smartTagObservable.IconResourceName,
                _colorService.GetColorString(Resource.Color.colorImageWhite), 50);
            DisplaName.Text = smartTagObservable.User.DisplayName;
            // The converter is called with the current culture and null type and parameter, and
            // its result is cast to string.
            WirelessDeviceType.Text =
                (string) _enumDescriptionToStringConverter.Convert(smartTagObservable.WirelessDevice.Type, null, null, System.Globalization.CultureInfo.CurrentCulture);
            WirelessDeviceTypeAndSerialNumber.Text = smartTagObservable.WirelessDevice.TypeAndSerialNumber;
            // The label background uses the wirelessPendantSmartTag color, turned into a resource
            // id by the color service.
            Label.SetBackgroundResource(_colorService.GetColorId(Resource.Color.wirelessPendantSmartTag));
        }
    }
}
