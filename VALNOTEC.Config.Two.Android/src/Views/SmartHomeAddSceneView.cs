/*
 * Hosts the add-scene screen as a full activity. It applies the theme, inflates the layout, fills
 * the empty-list text and sets up a toolbar with an up button titled from the view model. The view
 * model's SaveCommand runs both when the up button is pressed and whenever the activity stops.
 * Each resume records this activity as the current one in the shared application context.
 */
using Android.App;
using Android.OS;
using Application.Core.MvvmApp.Services;
using AndroidX.AppCompat.App;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using AndroidX.AppCompat.Widget;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.Views;
using Android.Widget;
using Application.Core.Resources;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = nameof(SmartHomeAddSceneView), Theme = "@style/Theme")]
    public class SmartHomeAddSceneView : MvxAppCompatActivity<SmartHomeAddSceneViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            // Applied before base.OnCreate and SetContentView so the views inflated below pick up
            // the theme.
            this.SetTheme();

            try
            {
                // Any exception thrown here is caught and dropped, so the layout setup below still
                // runs.
                base.OnCreate(bundle);
            }
            catch
            {
                // ignored
            }

            // Must come before InitLocal and the toolbar lookup, which both search this layout by
            // id.
            SetContentView(Resource.Layout.activity_smart_home_add_scene);
            InitGroups();
            InitLocal();

            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }

        private void InitLocal()
        {
            FindViewById<TextView>(Resource.Id.empty_list).Text = Application.Core.Resources.Resource.EmptyList;
        }

        private void InitGroups()
        {
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Repeated on every resume so the context points back here after another activity has
            // been in front.
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                ViewModel.SaveCommand();
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnStop()
        {
            base.OnStop();
            // Runs on every stop, including when the app goes to the background, not only on
            // explicit navigation.
            ViewModel.SaveCommand();
        }
    }
}
