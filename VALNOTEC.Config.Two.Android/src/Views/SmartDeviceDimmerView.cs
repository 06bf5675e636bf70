/*
 * Shows a dimmer's detail screen as a portrait-only activity. OnCreate sets the theme, inflates
 * the dimmer layout and hands its content frame to a SmartDeviceBaseView, which fills labels and
 * option groups from the dimmer view model. In landscape the activity closes its own view model
 * and stops. The toolbar gets the view model's title and an up button. The options menu adds a
 * localized remove entry whose selection, like the up button, goes to the view model.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Converters;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "SmartDeviceDimmerView", Theme = "@style/Theme")]
    public class SmartDeviceDimmerView : MvxAppCompatActivity<SmartDeviceDimmerViewModel>
    {
        private SmartDeviceBaseView _smartDeviceBase;

        protected override void OnCreate(Bundle bundle)
        {
            // The theme is applied before base.OnCreate so the activity's views are created with
            // it.
            Functions.SetTheme(this);

            try
            {
                base.OnCreate(bundle);
            }
            catch { }

            SetContentView(Resource.Layout.smart_device_dimmer_view);

            // In landscape nothing below runs: the view model is closed through the navigation
            // service, and no groups or toolbar are set up.
            if (!Functions.IsPortrait(Resources))
            {
                var navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
                navigationService.Close(base.ViewModel);
                return;
            }

            var smartDeviceView = FindViewById<RelativeLayout>(Resource.Id.content_frame);

            _smartDeviceBase = new SmartDeviceBaseView(base.ViewModel);
            _smartDeviceBase.InitLocale(smartDeviceView);
            _smartDeviceBase.InitGroups(this, smartDeviceView);

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.Title = base.ViewModel.Title;

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Registered on every resume, so the application context holds this activity whenever
            // it returns to the foreground.
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                // Wait blocks the UI thread until the close command's task finishes. The item then
                // still reaches base.OnOptionsItemSelected.
                base.ViewModel.CloseCommand().Wait();
            }

            if (item.ItemId == Resource.Id.action_remove)
            {
                ViewModel.Remove();
            }

            return base.OnOptionsItemSelected(item);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.smart_device_menu, menu);

            Functions.InitMenu(Resources, Theme, menu, PackageName);
            menu.FindItem(Resource.Id.action_remove).SetTitle(global::Application.Core.Resources.Resource.Remove);

            return base.OnCreateOptionsMenu(menu);
        }
    }
}
