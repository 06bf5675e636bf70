/*
 * Full-screen activity for editing a wireless output, built on MvxAppCompatActivity and used only
 * in portrait. OnCreate sets the theme and layout, and in landscape closes its view model through
 * the navigation service and returns. In portrait a WirelessOutputBaseView first localises the
 * layout and then fills its groups, after which the toolbar becomes the action bar with the view
 * model's title and an up arrow. Menu taps on up or remove go to the view model.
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
    [Activity(Label = "WirelessOutputView", Theme = "@style/Theme")]
    public class WirelessOutputView : MvxAppCompatActivity<WirelessOutputViewModel>
    {
        private WirelessOutputBaseView _wirelessOutputBaseView;

        protected override void OnCreate(Bundle bundle)
        {
            // The theme is set before base.OnCreate and SetContentView so the layout is inflated
            // with it.
            this.SetTheme();

            try
            {
                base.OnCreate(bundle);
            }
            catch
            {
                
            }

            this.SetContentView(Resource.Layout.WirelessOutputView);

            if (!Functions.IsPortrait(this.Resources))
            {
                Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close((ViewModel), default(CancellationToken));
                return;
            }

            var mainView = this.FindViewById<RelativeLayout>(Resource.Id.mainViewLayout);
            
            _wirelessOutputBaseView = new WirelessOutputBaseView(ViewModel);
            _wirelessOutputBaseView.InitLocale(mainView);
            _wirelessOutputBaseView.InitGroups(this, mainView);

            // Toolbar
            var toolbar = this.FindViewById<Toolbar>(Resource.Id.mytoolbar);
            // SupportActionBar exists only once the toolbar is set as the action bar, so the lines
            // after it depend on this call.
            base.SetSupportActionBar(toolbar);
            base.SupportActionBar.Title = ViewModel.Title;
            base.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            base.SupportActionBar.SetHomeButtonEnabled(true);
        }

        protected override void OnResume()
        {
            base.OnResume();
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }
        
        public override bool OnOptionsItemSelected(global::Android.Views.IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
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
            // After the remove menu is inflated, Functions.InitMenu gets the resources, theme and
            // package name, and the remove item is then retitled with localised text.
            Functions.InitMenu(Resources, Theme, menu, PackageName);
            menu.FindItem(Resource.Id.remove).SetTitle(Application.Core.Resources.Resource.Remove);

            return base.OnCreateOptionsMenu(menu);
        }
    }
}
