/*
 * Binds one MonitorDeviceItem to a control panel cell: an SVG icon, a coloured background, a
 * number, a signal strength label and a badge. OnBindListItem first detaches the handler of the
 * previously bound item, then subscribes to the new item's PropertyChanged, then writes every
 * current value through InitValues. After that, the handler updates only the view that matches the
 * changed property. The holder keeps the bound item and its handler so that the next bind can
 * detach them.
 */
using MvvmCross;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.Models;
using System.ComponentModel;
using MvvmCross.Plugin.Visibility;
using MvvmCross.Plugin.Color;
using System.Globalization;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using Application.Core.MvvmApp.Services;

namespace VALNOTEC.Config.Two.Android.ViewHolders.ControlPanelViewHolders
{
    public class ControlPanelDeviceViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        #region Properties

        public ImageView Image { get; }
        public Button FullStateBackground { get; }
        public Button Badge { get; }
        public TextView DisplayedNumber { get; }
        public TextView SignalStrengthText { get; }

        private readonly MvxVisibilityValueConverter _visbilityConverter;
        private readonly MvxNativeColorValueConverter _nativeColorValueConverter;
        private readonly IColorService _colorService;
        /// <summary>
        /// The item whose PropertyChanged currently carries _propertyChangedHandler. Both fields
        /// are null when nothing is bound.
        /// </summary>
        private MonitorDeviceItem _boundItem;
        private PropertyChangedEventHandler _propertyChangedHandler;

        #endregion

        #region Constructors

        public ControlPanelDeviceViewHolder(View view) : base(view)
        {
            // With a null view the holder keeps no widgets or converters, and a later bind would
            // fail on them.
            if (view == null)
            {
                return;
            }

            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
            _visbilityConverter = new MvxVisibilityValueConverter();
            _nativeColorValueConverter = new MvxNativeColorValueConverter();
            Image = view.FindViewById<ImageView>(Resource.Id.MonitorItemImage);
            FullStateBackground = view.FindViewById<Button>(Resource.Id.MonitorItemBackground);
            Badge = view.FindViewById<Button>(Resource.Id.MonitorItemPercentage);
            DisplayedNumber = view.FindViewById<TextView>(Resource.Id.MonitorItemId);
            SignalStrengthText = view.FindViewById<TextView>(Resource.Id.MonitorItemSignalStrength);
        }

        #endregion

        #region Methods

        public void OnBindListItem(object listItem)
        {
            // Recycled holders are rebound to other items. Without this detach, changes on the old
            // item would keep writing into views that now show a different item.
            if (_boundItem != null)
            {
                _boundItem.PropertyChanged -= _propertyChangedHandler;
                _boundItem = null;
                _propertyChangedHandler = null;
            }

            // Any other type leaves the holder unbound, and the views keep whatever they showed
            // before.
            if (listItem is not MonitorDeviceItem monitorDeviceItem)
            {
                return;
            }

            _boundItem = monitorDeviceItem;
            // The lambda captures monitorDeviceItem, so each handler only ever reads the item it
            // was created for.
            _propertyChangedHandler = (object sender, PropertyChangedEventArgs args) =>
            {
                switch (args.PropertyName)
                {
                    case nameof(MonitorDeviceItem.SignalStrengthText):
                        SignalStrengthText.Text = monitorDeviceItem.SignalStrengthText;
                        // The visibility converter turns the text itself into a ViewStates value,
                        // so the label's visibility follows the content of SignalStrengthText.
                        SignalStrengthText.Visibility = (ViewStates)_visbilityConverter.Convert(monitorDeviceItem.SignalStrengthText, null, null, CultureInfo.CurrentCulture);
                        break;
                    case nameof(MonitorDeviceItem.FullStateBackground):
                        ((GradientDrawable)FullStateBackground.Background).SetColor((Color)_nativeColorValueConverter.Convert(monitorDeviceItem.FullStateBackground, null, null, CultureInfo.CurrentCulture));
                        break;
                    case nameof(MonitorDeviceItem.DisplayedNumber):
                        DisplayedNumber.Text = monitorDeviceItem.DisplayedNumber;
                        break;
                    case nameof(MonitorDeviceItem.ExtraStateText):
                        Badge.Text = monitorDeviceItem.ExtraStateText;
                        Badge.Visibility = (ViewStates)_visbilityConverter.Convert(monitorDeviceItem.ExtraStateText, null, null, CultureInfo.CurrentCulture);
                        break;
                    default:
                        break;
                }
            };
            monitorDeviceItem.PropertyChanged += _propertyChangedHandler;

            // The handler only reacts to later changes, so the current values are written once
            // here.
            InitValues(monitorDeviceItem);
        }

        private void InitValues(MonitorDeviceItem monitorDeviceItem)
        {
            // The icon is drawn from the item's resource name, tinted with the textLight colour
            // string and passed the value 50.
            Functions.AddSvgImage(Image, monitorDeviceItem.IconResourceName, _colorService.GetColorString(Resource.Color.textLight), 50);
            ((GradientDrawable)FullStateBackground.Background).SetColor((Color)_nativeColorValueConverter.Convert(monitorDeviceItem.FullStateBackground, null, null, CultureInfo.CurrentCulture));
            DisplayedNumber.Text = monitorDeviceItem.DisplayedNumber;
            SignalStrengthText.Text = monitorDeviceItem.SignalStrengthText;
            SignalStrengthText.Visibility = (ViewStates)_visbilityConverter.Convert(monitorDeviceItem.SignalStrengthText, null, null, CultureInfo.CurrentCulture);
            Badge.Text = monitorDeviceItem.ExtraStateText;
            Badge.Visibility = (ViewStates)_visbilityConverter.Convert(monitorDeviceItem.ExtraStateText, null, null, CultureInfo.CurrentCulture);
        }

        #endregion
    }
}
