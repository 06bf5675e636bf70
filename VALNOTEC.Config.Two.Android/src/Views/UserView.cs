/*
 * Shows a single user's screen as a portrait-only activity bound to UserViewModel. OnCreate themes
 * and inflates the layout and closes the view model when the device is not in portrait. Otherwise
 * a UserBaseView fills the container with localized text and groups before the toolbar is
 * configured. OnResume registers the activity as current, and the menu sends Home to the close
 * command and the remove item to the view model's Remove.
 */
using System.Threading;
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using AppResource = Application.Core.Resources.Resource;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "UserView", Theme = "@style/Theme")]
    public class UserView : BaseActivity<UserViewModel>
    {
        private UserBaseView _userBaseView;

        protected override void OnCreate(Bundle bundle)
        {
            // Applied before base.OnCreate so the theme is in place before any view is inflated.
            Functions.SetTheme(this);
            try
            {
                base.OnCreate(bundle);
            }
            catch (System.Exception)
            {
            }

            SetContentView(Resource.Layout.user_view);
            if (!Functions.IsPortrait(Resources))
            {
                // When not in portrait, navigation is asked to close the view model and nothing
                // below, including the toolbar, is set up.
                Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(ViewModel, CancellationToken.None);
                return;
            }

            var container = FindViewById<global::Android.Widget.RelativeLayout>(Resource.Id.partition_container);
            
            _userBaseView = new UserBaseView(ViewModel);
            // Localized text is placed into the container before the groups are built into it.
            _userBaseView.InitLocale(container);
            _userBaseView.InitGroups(this, container);
            
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Stores this activity in the IoC-resolved application context on every resume, so it
            // tracks the last resumed activity.
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                // Waits synchronously for the close task, then falls through to the remaining
                // check and the base handler.
                ViewModel.CloseCommand().Wait();
            }
            if (item.ItemId == Resource.Id.remove_partition_menu_item)
            {
                ViewModel.Remove();
            }
            return base.OnOptionsItemSelected(item);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.toolbar_radio_group_menu, menu);
            Functions.InitMenu(Resources, Theme, menu, PackageName);
            menu.FindItem(Resource.Id.remove_partition_menu_item).SetTitle(AppResource.Remove);
            return base.OnCreateOptionsMenu(menu);
        }
    }
}
