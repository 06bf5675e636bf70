/*
 * Full-screen activity for editing one partition, used only in portrait. OnCreate applies the
 * theme and layout, and in landscape closes its view model through the navigation service and
 * stops; otherwise a PartitionBaseView localises and fills the layout, and the toolbar becomes the
 * action bar. Menu taps on the up arrow or the remove item go to the view model, and the helper
 * view is released in OnDestroy.
 */
using Android.App;
using Android.OS;
using AndroidX.AppCompat.Widget;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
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
    public class PartitionView : BaseActivity<PartitionViewModel>
    {
        private PartitionBaseView _partitionBaseView;

        protected override void OnCreate(Bundle bundle)
        {
            // The theme is applied before base.OnCreate and SetContentView so the inflated layout
            // picks it up.
            this.SetTheme();

            try
            {
                base.OnCreate(bundle);
            }
            catch
            {
                
            }

            this.SetContentView(Resource.Layout.PartitionView);

            // Returning early leaves _partitionBaseView null, which is why OnDestroy uses a
            // null-conditional call.
            if (!Functions.IsPortrait(this.Resources))
            {
                Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close((ViewModel), default(CancellationToken));
                return;
            }

            var mainView = this.FindViewById<RelativeLayout>(Resource.Id.mainViewLayout);
            
            _partitionBaseView = new PartitionBaseView(ViewModel);
            _partitionBaseView.InitLocale(mainView);
            _partitionBaseView.InitGroups(this, mainView);

            // Toolbar
            var toolbar = this.FindViewById<Toolbar>(Resource.Id.mytoolbar);
            // SupportActionBar is only available once the toolbar is installed here, so the title
            // and up-button setup must follow.
            base.SetSupportActionBar(toolbar);
            base.SupportActionBar.Title = ViewModel.Title;
            base.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            base.SupportActionBar.SetHomeButtonEnabled(true);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Registers this activity as the current one in the shared application context each
            // time it comes to the front.
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }
        
        public override bool OnOptionsItemSelected(global::Android.Views.IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                // Both checks are independent and the base handler runs in every case; the close
                // command's task is waited for first.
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

        protected override void OnDestroy()
        {
            base.OnDestroy();
            _partitionBaseView?.OnDestroy();
        }
    }
}
