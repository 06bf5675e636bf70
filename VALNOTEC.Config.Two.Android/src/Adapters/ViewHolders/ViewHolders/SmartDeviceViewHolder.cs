/*
 * Binds a SmartDeviceObservable to a list row: its icon, display name, class text, a label colour
 * and a group of trigger views. OnBindListItem stores the observable, subscribes
 * ProprtyChangedAction to its PropertyChanged and calls InitValues for the full draw. The full
 * draw includes building the trigger group from each trigger's ListItemModel through
 * Functions.InitGroup, using the activity passed to the constructor. After that, only
 * DisplayNameFull, Class and ShowTriggers notifications change the row. The icon, the label and
 * the trigger contents stay as they were drawn at bind.
 */
using System.ComponentModel;
using System.Linq;
using Android.App;
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Android.Utils;
using Application.Core.MvvmApp.Converters;
using Application.Core.MvvmApp.Models.ListModels.Wrappers;
using Application.Core.MvvmApp.Services;
using Application.Core.Utils;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using MvvmCross;
using Color = VALNOTEC.Config.Two.Android.Resource.Color;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.ViewHolders
{
    public class SmartDeviceViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        public ImageView Image { get; }
        public TextView Name { get; }
        public TextView Info { get; }
        public View Label { get; }
        public View Triggers { get; }
        public View MainLayout { get; }

        private readonly BoolToVisibilityConverter _boolToVisibility;
        private readonly Activity _activity;
        private readonly IColorService _colorService;
        private SmartDeviceObservable _smartDevice;

        public SmartDeviceViewHolder(View view, Activity activity) : base(view)
        {
            // A null view makes the constructor return with every field left null.
            if (view == null)
            {
                return;
            }
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
            _activity = activity;
            _boolToVisibility = new BoolToVisibilityConverter();
            Image = view.FindViewById<ImageView>(Resource.Id.icon);
            Name = view.FindViewById<TextView>(Resource.Id.displayName);
            Info = view.FindViewById<TextView>(Resource.Id.additionInfo);
            Label = view.FindViewById(Resource.Id.label);
            Triggers = view.FindViewById(Resource.Id.triggers);
            MainLayout = view.FindViewById(Resource.Id.main_layout);
        }

        public void OnBindListItem(object listItem)
        {
            // The type test uses the base type, so any object assignable to SmartDeviceObservable
            // is accepted.
            if (!(listItem is SmartDeviceObservable observable))
            {
                return;
            }
            _smartDevice = observable;
            // Unsubscribing first means that binding the same device again does not add a second
            // handler.
            _smartDevice.PropertyChanged -= ProprtyChangedAction;
            _smartDevice.PropertyChanged += ProprtyChangedAction;
            InitValues(observable);
        }

        private void ProprtyChangedAction(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                // Literal property names are compared with args.PropertyName; only ShowTriggers
                // uses nameof.
                case "DisplayNameFull":
                    Name.Text = _smartDevice.DisplayNameFull;
                    break;
                case "Class":
                    Info.Text = _smartDevice.Class.EnumDescriptionToString();
                    break;
                case nameof(_smartDevice.ShowTriggers):
                    // Only the trigger group's visibility changes here; its contents are not
                    // rebuilt.
                    Triggers.Visibility = (ViewStates)_boolToVisibility.Convert(_smartDevice.ShowTriggers, null, null, System.Globalization.CultureInfo.CurrentCulture);
                    break;

            }
        }

        private void InitValues(SmartDeviceObservable smartDevice)
        {
            Utils.Functions.AddSvgImage(Image, smartDevice.IconResourceName, _colorService.GetColorString(Color.VerySoftGray), 50);
            Name.Text = smartDevice.DisplayNameFull;
            Info.Text = smartDevice.Class.EnumDescriptionToString();
            // The label colour is taken from Color.Thermostat through IColorService and is not
            // updated after bind.
            Label.SetBackgroundResource(_colorService.GetColorId(Color.Thermostat));
            Triggers.Visibility = (ViewStates)_boolToVisibility.Convert(smartDevice.ShowTriggers, null, null, System.Globalization.CultureInfo.CurrentCulture);
            // Each trigger contributes its ListItemModel; ToList materialises them before
            // InitGroup places them under the triggers container in MainLayout.
            var list = smartDevice.Triggers.Select(t => t.ListItemModel).ToList();
            Utils.Functions.InitGroup(_activity, MainLayout, list, Resource.Id.triggers);
        }
    }
}
