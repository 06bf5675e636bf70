/*
 * Fills one action row with the device icon, the action's name and the device's full display name,
 * and keeps them current by listening to PropertyChanged on the bound action. OnBindListItem
 * stores the action, subscribes, then calls InitValues for the first paint. After that, each
 * notification updates only the view tied to the changed property. The constructor looks up the
 * views and the color service once.
 */
using System.ComponentModel;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using MvvmCross;
using Application.Core.MvvmApp.Converters;
using Application.Core.MvvmApp.Services;

namespace VALNOTEC.Config.Two.Android.Adapters.SmartHome.Action.ViewHolders
{
    public class SmartHomeActionViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        readonly BoolToVisibilityHiddenConverter _boolToVisibilityHidden;
        readonly IColorService _colorService;
        SmartHomeActionObservable _smartHomeAction;


        public ImageView Image { get; }
        public TextView Details { get; }
        public TextView DeviceName { get; }
        public View Label { get; }

        public SmartHomeActionViewHolder(View view) : base(view)
        {
            // With a null view nothing is looked up, so every view property and the color service
            // stay null.
            if (view == null)
            {
                return;
            }

            _boolToVisibilityHidden = new BoolToVisibilityHiddenConverter();
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
            Image = view.FindViewById<ImageView>(Resource.Id.ListItemIconButton);
            Details = view.FindViewById<TextView>(Resource.Id.DetailsTextView);
            DeviceName = view.FindViewById<TextView>(Resource.Id.DeviceNameTextView);
            Label = view.FindViewById<View>(Resource.Id.ListItemLabel);
        }

        public void OnBindListItem(object listItem)
        {
            // Any other item type, including null, leaves the holder unchanged.
            if (!(listItem is SmartHomeActionObservable smartHomeAction))
            {
                return;
            }

            _smartHomeAction = smartHomeAction;

            // Unsubscribing first means that binding the same action again still leaves one
            // handler, so each change runs ProprtyChangedAction once.
            _smartHomeAction.PropertyChanged -= ProprtyChangedAction;
            _smartHomeAction.PropertyChanged += ProprtyChangedAction;
            // Must follow the assignment above, because InitValues reads SmartDevice from the
            // field and not from its parameter.
            InitValues(_smartHomeAction);
        }

        private void ProprtyChangedAction(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case nameof(_smartHomeAction.SmartDevice):
                    // Every icon draw in these holders passes the same fixed color id and the size
                    // 50 to Functions.AddSvgImage.
                    Functions.AddSvgImage(Image, _smartHomeAction.SmartDevice.IconResourceName, _colorService.GetColorString(2130772588), 50);
                    break;
                case nameof(_smartHomeAction.Name):
                    Details.Text = _smartHomeAction.Name;
                    break;
                // The text comes from SmartDevice.DisplayNameFull and not from DisplayName; the
                // notification only triggers the refresh.
                case nameof(_smartHomeAction.DisplayName):
                    DeviceName.Text = _smartHomeAction.SmartDevice.DisplayNameFull;
                    break;
            }
        }

        private void InitValues(SmartHomeActionObservable action)
        {
            Functions.AddSvgImage(Image, _smartHomeAction.SmartDevice.IconResourceName, _colorService.GetColorString(2130772588), 50);
            Details.Text = action.Name;
            DeviceName.Text = _smartHomeAction.SmartDevice.DisplayNameFull;
            // SmartDeviceStateViewHolder uses the same fixed color id for its label.
            Label.SetBackgroundResource(_colorService.GetColorId(2130772697));
        }
    }
}
