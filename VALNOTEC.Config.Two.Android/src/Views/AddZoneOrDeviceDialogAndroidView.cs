/*
 * Runs the screen for adding a zone or device. It applies the theme, inflates the layout, draws
 * the type images as tinted SVGs, binds the view-model groups and sets localized labels, then sets
 * up the toolbar. The options menu holds a QR scan item and an add item, and a PropertyChanged
 * handler keeps both in step with the view model. A menu tap finishes the activity, runs the view
 * model's add command, or starts a QR scan whose text is handed back to the view model.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.ViewModels;
using VALNOTEC.Config.Two.Core;
using Application.Core.MvvmApp.Services;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System.Collections.Generic;
using Application.Core.Resources;
using Android.Graphics;
using VALNOTEC.Config.Two.Android.Utils;
using AndroidX.AppCompat.Content.Res;
using ZXing.Net.Mobile.Android;
using ZXing.Mobile;
using Android.Provider;
using Android.Content;
using Android;
using Android.Views;
using Android.Runtime;

namespace VALNOTEC.Config.Two.Android.Views
{
    /// <summary>
    /// MvvmCross presents this view as a separate activity, and the generic base ties ViewModel to
    /// AddZoneOrDeviceDialogAndroidViewModel.
    /// </summary>
    [MvxActivityPresentation]
    [Activity(Label = "AddZoneOrDeviceDialogAndroidView", Theme = "@style/Theme")]
    public class AddZoneOrDeviceDialogAndroidView : MvxAppCompatActivity<AddZoneOrDeviceDialogAndroidViewModel>
    {
        private readonly IColorService _colorService;

        public AddZoneOrDeviceDialogAndroidView()
        {
            // Resolved from the MvvmCross container when the activity is constructed, so an
            // IColorService must already be registered; InitButtons reads both tint colours from
            // it.
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
        }

        protected override void OnCreate(Bundle bundle)
        {
            // The theme is applied before base.OnCreate and SetContentView so that the layout is
            // inflated with it.
            Functions.SetTheme(this);

            try
            {
                base.OnCreate(bundle);
            }
            catch
            {

            }

            SetContentView(Resource.Layout.AddZoneOrDeviceDialogAndroidView);

            // These steps look views up by id and read ViewModel, so they must come after
            // SetContentView and base.OnCreate.
            InitButtons();
            InitGroups();
            InitLocale();

            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);

            SetSupportActionBar(toolbar);

            SupportActionBar.Title = ViewModel.Title;
            // A tap on the up arrow reaches OnOptionsItemSelected as the platform home id, which
            // finishes the activity.
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);    
        }

        private void InitButtons()
        {
            // Each type gets two views drawn from the same SVG name: one tinted with the primary
            // colour and one with the list icon colour.
            var mainButtonColor = _colorService.GetColorString("PrimaryHueMidBrush");
            var itemButtonColor = _colorService.GetColorString("ListItemIconForeground");

            Functions.AddSvgImage(FindViewById<ImageView>(Resource.Id.zwaveImage), "AccessPoint", mainButtonColor, 50);
            Functions.AddSvgImage(FindViewById<ImageView>(Resource.Id.zwaveButton), "AccessPoint", itemButtonColor, 50);
            Functions.AddSvgImage(FindViewById<ImageView>(Resource.Id.cablingImage), "In", mainButtonColor, 50);
            Functions.AddSvgImage(FindViewById<ImageView>(Resource.Id.cablingButton), "In", itemButtonColor, 50);
            Functions.AddSvgImage(FindViewById<ImageView>(Resource.Id.outputImage), "Out", mainButtonColor, 50);
            Functions.AddSvgImage(FindViewById<ImageView>(Resource.Id.outputButton), "Out", itemButtonColor, 50);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Records this activity as the shared context's current activity each time it returns
            // to the foreground.
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;

        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.AddZoneOrDeviceDialogMenu, menu);
            Functions.InitMenu(Resources, Theme, menu, PackageName);

            var qrItem = menu.FindItem(Resource.Id.scanQrAddZoneOrDeviceDialogMenuItem);
            qrItem.SetTitle(Application.Core.Resources.Resource.Scan);
            // The scan item is shown only when the view model supports wireless devices, and its
            // state is set from IsCanScanQrWirelessDevice with the qrcodescan icon.
            qrItem.SetVisible(ViewModel.Support.WirelessDevice);
            Functions.SetDialogCheckState(Resources, Theme, ViewModel.IsCanScanQrWirelessDevice, qrItem, PackageName, "qrcodescan");


            var addItem = menu.FindItem(Resource.Id.addingmenuItem);
            addItem.SetTitle(Application.Core.Resources.Resource.Add);
            Functions.SetDialogCheckState(Resources, Theme, ViewModel.IsCorrectDevice, addItem, PackageName, "check");

            // Keeps both items current: an IsCorrectDevice change refreshes the add item, and an
            // IsCorrectWirelessDeviceType change refreshes the scan item from
            // IsCanScanQrWirelessDevice. The lambda captures addItem and qrItem from this menu.
            ViewModel.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == nameof(AddZoneOrDeviceDialogAndroidViewModel.IsCorrectDevice))
                    Functions.SetDialogCheckState(Resources, Theme, ViewModel.IsCorrectDevice, addItem, PackageName, "check");

                if (args.PropertyName == nameof(AddZoneOrDeviceDialogAndroidViewModel.IsCorrectWirelessDeviceType))
                    Functions.SetDialogCheckState(Resources, Theme, ViewModel.IsCanScanQrWirelessDevice, qrItem, PackageName, "qrcodescan");          
            };

            return base.OnCreateOptionsMenu(menu);
        }

        private void InitGroups()
        {
            Functions.InitInlineGroup(this, ViewModel.SerialNumberGroup.Items, Resource.Id.serialNumberInlineGroup);
            
            Functions.InitGroup(this, ViewModel.DeviceLineGroup.Items, Resource.Id.deviceLineGroup); 
        }

        private void InitLocale()
        {
            FindViewById<TextView>(Resource.Id.zwaveText).Text = Application.Core.Resources.Resource.WirelessDevice;
            FindViewById<TextView>(Resource.Id.zwaveBtnText).Text = Application.Core.Resources.Resource.WirelessDevice;
            FindViewById<TextView>(Resource.Id.cablingText).Text = Application.Core.Resources.Resource.WiredInput;
            FindViewById<TextView>(Resource.Id.cablingBtnText).Text = Application.Core.Resources.Resource.WiredInput;
            FindViewById<TextView>(Resource.Id.outputText).Text = Application.Core.Resources.Resource.WiredOutput;
            FindViewById<TextView>(Resource.Id.outputBtnText).Text = Application.Core.Resources.Resource.WiredOutput;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
                Finish();

            if (item.ItemId == Resource.Id.addingmenuItem)
                ViewModel.AddCommand();


            if (item.ItemId == Resource.Id.scanQrAddZoneOrDeviceDialogMenuItem)
                ScanQrCode();

            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// Because it is async void, it returns to OnOptionsItemSelected at the first await, and
        /// the rest runs when the scan completes.
        /// </summary>
        private async void ScanQrCode()
        {
            var applicationContext = Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();
            MobileBarcodeScanner.Initialize((global::Android.App.Application)global::Android.App.Application.Context);

            var scanner = new MobileBarcodeScanner();
            // Only QR codes are decoded, and the barcode_scanner_overlay layout is shown over the
            // camera in place of the library's own overlay.
            var options = new MobileBarcodeScanningOptions() { PossibleFormats = new List<ZXing.BarcodeFormat>() { ZXing.BarcodeFormat.QR_CODE } };
            scanner.UseCustomOverlay = true;
            scanner.CustomOverlay = LayoutInflater.FromContext(this).Inflate(Resource.Layout.barcode_scanner_overlay, null);
            var result = await scanner.Scan(options);

            // A null result means no code was read, so nothing vibrates and the view model is not
            // called.
            if (result == null) return;

            // VibrationEffect is available from API level 26, and older versions use the pattern
            // overload. In both, -1 as the repeat index plays the pattern once.
            if ((int)global::Android.OS.Build.VERSION.SdkInt >= 26)
                applicationContext.Vibrator.Vibrate(VibrationEffect.CreateWaveform(new[] { 200L, 200L }, -1));
            else applicationContext.Vibrator.Vibrate(new[] { 200L }, -1);

            ViewModel.ScannedSerialNumber(result.Text);
        }
    }
}
