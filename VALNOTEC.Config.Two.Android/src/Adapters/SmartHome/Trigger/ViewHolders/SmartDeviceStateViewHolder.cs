/*
 * Shows a smart device trigger row with a fixed "HomeAutomation" icon, the trigger's Text as the
 * name and its DetailText as the info. OnBindListItem stores the trigger, subscribes to
 * PropertyChanged and fills the views with InitValues. Later Text and DetailText notifications
 * each update only their own view. The icon and the label color are set once per bind and do not
 * follow the trigger's changes.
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

namespace VALNOTEC.Config.Two.Android.Adapters.SmartHome.Trigger.ViewHolders
{
    public class SmartDeviceStateViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        readonly BoolToVisibilityConverter _boolToVisibility;
        readonly IColorService _colorService;
        SmartDeviceTriggerObservable _smartDeviceTrigger;


        public ImageView Image { get; }
        public TextView Name { get; }
        public TextView Info { get; }
        public View Label { get; }

        public SmartDeviceStateViewHolder(View view) : base(view)
        {
            // With a null view nothing is looked up and every view stays null.
            if (view == null)
            {
                return;
            }

            _boolToVisibility = new BoolToVisibilityConverter();
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
            Image = view.FindViewById<ImageView>(Resource.Id.ListItemIconButton);
            Name = view.FindViewById<TextView>(Resource.Id.NameTextView);
            Info = view.FindViewById<TextView>(Resource.Id.InfoTextView);
            Label = view.FindViewById<View>(Resource.Id.ListItemLabel);
        }

        public void OnBindListItem(object listItem)
        {
            // Other item types, and null, are ignored.
            if (!(listItem is SmartDeviceTriggerObservable smartDeviceTrigger))
            {
                return;
            }

            _smartDeviceTrigger = smartDeviceTrigger;

            // Removing then adding leaves one handler when the same trigger is bound twice.
            _smartDeviceTrigger.PropertyChanged -= ProprtyChangedAction;
            _smartDeviceTrigger.PropertyChanged += ProprtyChangedAction;
            // The field must be set before this call, because InitValues reads _smartDeviceTrigger
            // and not its parameter.
            InitValues(smartDeviceTrigger);
        }

        private void ProprtyChangedAction(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                // Only Text and DetailText are handled; any other property change leaves the row
                // as it is.
                case nameof(_smartDeviceTrigger.Text):
                    Name.Text = _smartDeviceTrigger.Text;
                    break;
                case nameof(_smartDeviceTrigger.DetailText):
                    Info.Text = _smartDeviceTrigger.DetailText;
                    break;
            }
        }

        private void InitValues(SmartDeviceTriggerObservable smartDeviceTrigger)
        {
            Functions.AddSvgImage(Image, "HomeAutomation", _colorService.GetColorString(2130772588), 50);
            Info.Text = _smartDeviceTrigger.DetailText;
            Name.Text = _smartDeviceTrigger.Text;
            // The action row label uses the same color id.
            Label.SetBackgroundResource(_colorService.GetColorId(2130772697));
        }
    }
}
