/*
 * The wallplug smart device screen as a portrait-only activity that hands labels and lists to a
 * SmartDeviceBaseView. When the screen is not in portrait, OnCreate closes the view model through
 * the navigation service and returns early. Otherwise it finds the root layout, lets the base view
 * fill it and sets up the toolbar. Home waits for CloseCommand, and Remove is called through the
 * view model cast to SmartDeviceViewModel.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "SmartDeviceWallplugView", Theme = "@style/Theme")]
    public class SmartDeviceWallplugView : MvxAppCompatActivity<SmartDeviceWallplugViewModel>
    {
        /// <summary>
        /// Stays null when OnCreate returns early outside portrait.
        /// </summary>
        SmartDeviceBaseView _smartDeviceBase;

        protected override void OnCreate(Bundle bundle)
        {
            Functions.SetTheme(this);

            try { base.OnCreate(bundle); }
            catch {}

            SetContentView(Resource.Layout.SmartDeviceWallplug);

            // The check comes after SetContentView, so the layout is inflated even when the screen
            // is closed at once.
            if (!Functions.IsPortrait(Resources))
            {
                var navigation = Mvx.IoCProvider.Resolve<MvvmCross.Navigation.IMvxNavigationService>();
                navigation.Close(ViewModel);
                return;
            }

            // The base view receives the layout root, the same kind of argument the fragment host
            // passes from its inflated view.
            var view = FindViewById<RelativeLayout>(Resource.Id.root);

            _smartDeviceBase = new SmartDeviceBaseView(ViewModel);

            _smartDeviceBase.InitLocale(view);
            _smartDeviceBase.InitGroups(this, view);

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.Title = ViewModel.Title;

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }

        protected override void OnResume()
        {
            base.OnResume();
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Blocks the UI thread on the task from CloseCommand before base handling runs.
            if (item.ItemId == global::Android.Resource.Id.Home)
                ViewModel.CloseCommand().Wait();
            if (item.ItemId == Resource.Id.menu_remove)
                ((SmartDeviceViewModel)ViewModel).Remove();

            return base.OnOptionsItemSelected(item);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_remove, menu);
            Functions.InitMenu(Resources, Theme, menu, PackageName);
            menu.FindItem(Resource.Id.menu_remove).SetTitle(Application.Core.Resources.Resource.Remove);
            return base.OnCreateOptionsMenu(menu);
        }
    }
}
