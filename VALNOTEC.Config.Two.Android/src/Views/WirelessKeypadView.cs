/*
 * Full-screen activity for editing a wireless keypad, built directly on MvxAppCompatActivity and
 * used only in portrait. OnCreate sets the theme and layout; in landscape it asks the navigation
 * service to close the view model and returns at once. Otherwise a WirelessKeypadBaseView fills
 * the layout's groups, and the toolbar becomes the action bar showing the view model's title with
 * an up arrow. The menu offers a remove item, and menu taps are forwarded to the view model.
 */
using Android.App;
using Android.OS;
using AndroidX.AppCompat.Widget;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using Android.Widget;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System.Threading;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "PartitionView", Theme = "@style/Theme")]
    public class WirelessKeypadView : MvxAppCompatActivity<WirelessKeypadViewModel>
    {
        private WirelessKeypadBaseView _wirelessKeypadBaseView;

        protected override void OnCreate(Bundle bundle)
        {
            this.SetTheme();

            try
            {
                base.OnCreate(bundle);
            }
            catch
            {
                
            }

            this.SetContentView(Resource.Layout.WirelessKeypadView);

            // Returning here skips the helper view and toolbar setup, so _wirelessKeypadBaseView
            // stays null for this instance.
            if (!Functions.IsPortrait(this.Resources))
            {
                Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close((ViewModel), default(CancellationToken));
                return;
            }

            var mainView = this.FindViewById<RelativeLayout>(Resource.Id.mainViewLayout);
            
            _wirelessKeypadBaseView = new WirelessKeypadBaseView(ViewModel);
            _wirelessKeypadBaseView.InitGroups(this, mainView);

            // Toolbar
            var toolbar = this.FindViewById<Toolbar>(Resource.Id.mytoolbar);
            base.SetSupportActionBar(toolbar);
            base.SupportActionBar.Title = ViewModel.Title;
            base.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            base.SupportActionBar.SetHomeButtonEnabled(true);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Registers this activity as the current one in the shared application context each
            // time it resumes.
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }
        
        public override bool OnOptionsItemSelected(global::Android.Views.IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                // The up arrow enabled in OnCreate arrives as the platform Home id; the close
                // command's task is waited for before the base handler runs.
                ViewModel.CloseCommand().Wait();
            }
            
            if (item.ItemId == Resource.Id.remove)
            {
                ViewModel.Remove();
            }

            return base.OnOptionsItemSelected(item);
        }
        
        public override bool OnCreateOptionsMenu(global::Android.Views.IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.remove, menu);
            Functions.InitMenu(Resources, Theme, menu, PackageName);
            menu.FindItem(Resource.Id.remove).SetTitle(Application.Core.Resources.Resource.Remove);

            return base.OnCreateOptionsMenu(menu);
        }
    }
}
