/*
 * Activity that shows a single SmartTagPastille item in portrait and lets the user remove it. When
 * the device is not in portrait, OnCreate closes the view model through the navigation service and
 * stops before building anything. Otherwise a SmartTagPastilleBaseView built on the view model
 * fills the layout's container, and then the toolbar is set up. The up button closes the screen
 * through CloseCommand rather than Finish, and the remove menu item calls Remove on the view
 * model.
 */
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using CoreResource = Application.Core.Resources.Resource;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "PartitionView", Theme = "@style/Theme")]
    public class SmartTagPastilleView : MvxAppCompatActivity<SmartTagPastilleViewModel>
    {
        private SmartTagPastilleBaseView _smartTagPastilleBaseView;

        protected override void OnCreate(Bundle bundle)
        {
            Functions.SetTheme(this);

            try
            {
                base.OnCreate(bundle);
            }
            catch { }
            
            SetContentView(Resource.Layout.activity_smart_tag_pastille);

            // The orientation check comes after SetContentView, so in landscape the layout is
            // inflated but no groups, toolbar or title are set.
            if (!Functions.IsPortrait(Resources))
            {
                Mvx.IoCProvider.Resolve<MvvmCross.Navigation.IMvxNavigationService>().Close(ViewModel);
                return;
            }

            var template = FindViewById<RelativeLayout>(Resource.Id.container);
            // The group building is handed to SmartTagPastilleBaseView, which is kept in a field
            // for as long as the activity exists.
            _smartTagPastilleBaseView = new SmartTagPastilleBaseView(ViewModel);
            _smartTagPastilleBaseView.InitGroups(this, template);

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);

            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }
        
        protected override void OnResume()
        {
            base.OnResume();
            // Each resume records this activity as the current one in the shared application
            // context.
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }
        
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                // Waits until CloseCommand completes before the item goes on to the base handler.
                ViewModel.CloseCommand().Wait();
            }
            
            if (item.ItemId == Resource.Id.item_remove)
            {
                ViewModel.Remove();
            }

            return base.OnOptionsItemSelected(item);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // This uses the shared device_options menu, and only its remove item is retitled here.
            MenuInflater.Inflate(Resource.Menu.device_options, menu);
            Functions.InitMenu(Resources, Theme, menu, PackageName);
            menu.FindItem(Resource.Id.item_remove).SetTitle(CoreResource.Remove);
            return base.OnCreateOptionsMenu(menu);
        }
    }
}
