/*
 * Presents the scene editor as a full activity in portrait orientation. In any other orientation
 * it closes its view model straight away and builds nothing. Setup and teardown of the scene
 * content go through SmartHomeSceneBaseView. The toolbar, the menu and up navigation are handled
 * here: up waits on CloseCommand and the remove item calls Remove.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Application.Core.MvvmApp.Services;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using System.Threading;
using Application.Core.Resources;
using Android.Widget;
using Android.Content.Res;
using Android.Util;
using Android.Runtime;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = nameof(SmartHomeSceneView), Theme = "@style/Theme")]
    public class SmartHomeSceneView : BaseActivity<SmartHomeSceneViewModel>
    {
        private SmartHomeSceneBaseView _smartHomeSceneBaseView;

        protected override void OnCreate(Bundle bundle)
        {
            this.SetTheme();

            try
            {
                base.OnCreate(bundle);
            }
            catch
            {
                // ignored
            }

            SetContentView(Resource.Layout.activity_smart_home_scene);

            // Checked after SetContentView. When not in portrait, the method returns early, so the
            // helper and the toolbar are never set up.
            if (!Functions.IsPortrait(Resources))
            {
                // A newly constructed CancellationToken cannot be cancelled, so the close runs to
                // completion.
                Mvx.IoCProvider.Resolve<IMvxNavigationService>().Close(ViewModel, new CancellationToken());
                return;
            }

            // The helper searches for its views inside this layout rather than the whole activity.
            var groupsView = FindViewById<RelativeLayout>(Resource.Id.smart_home_scene_view);

            _smartHomeSceneBaseView = new SmartHomeSceneBaseView(ViewModel);
            _smartHomeSceneBaseView.InitLocale(groupsView);
            _smartHomeSceneBaseView.InitGroups(this, groupsView);

            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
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
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                // Waits for CloseCommand to finish before the base handler runs.
                ViewModel.CloseCommand().Wait();
            }

            if (item.ItemId == Resource.Id.action_remove)
            {
                ViewModel.Remove();
            }

            return base.OnOptionsItemSelected(item);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.smart_home_scene, menu);

            Functions.InitMenu(Resources, Theme, menu, PackageName);

            // The title is filled from the shared resource strings at runtime.
            menu.FindItem(Resource.Id.action_remove).SetTitle(Application.Core.Resources.Resource.Remove);

            return base.OnCreateOptionsMenu(menu);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();

            // Null-conditional because the early return in landscape leaves the helper unset.
            _smartHomeSceneBaseView?.OnDestroy();
        }
    }
}
