/*
 * Shows the general application settings as a list bound to the view model's GeneralOptionsGroup
 * items, under a localised heading and a toolbar titled from the view model. Settings are
 * persisted through SaveConfigurationCommand each time the activity stops, and Home simply
 * finishes the activity.
 */
using Android.App;
using AndroidX.AppCompat.App;
using VALNOTEC.Config.Two.Android.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using VALNOTEC.Config.Two.Android.Utils;
using Android.OS;
using Android.Views;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using Android.Widget;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "ApplicationSettingsView", Theme = "@style/Theme")]
    public class ApplicationSettingsView : MvxAppCompatActivity<ApplicationSettingsAndroidViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            // The theme is set before base.OnCreate and the layout so inflated views take its
            // styles. Exceptions from base.OnCreate are swallowed.
            Functions.SetTheme(this);
            try
            {
                base.OnCreate(bundle);
            }
            catch { }
            this.SetContentView(Resource.Layout.ApplicationSettingsMobileView);
            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            this.SetSupportActionBar(toolbar);

            this.SupportActionBar.Title = ViewModel.Title;
            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            this.SupportActionBar.SetHomeButtonEnabled(true);

            InitLocale();
            InitGroups();
        }

        protected override void OnResume()
        {
            base.OnResume();
            var androidApplicationContext = Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();
            // Marks this activity as the current one in the shared context on every resume.
            androidApplicationContext.CurrentActivity = this;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                Finish();
            }
            return base.OnOptionsItemSelected(item);
        }

        private void InitGroups()
        {
            Functions.InitGroup(this, ViewModel.GeneralOptionsGroup.Items, Resource.Id.basicSettingsItemsList);
        }

        private void InitLocale()
        {
            ((TextView)this.FindViewById(Resource.Id.basicSettingsLabel)).Text = Application.Core.Resources.Resource.RegionalSettings;
        }

        protected override void OnStop()
        {
            // Saving in OnStop, before base.OnStop, covers both leaving via Home (Finish) and the
            // app going to the background. Edits made in the list are therefore written whenever
            // the screen stops being visible.
            ViewModel.SaveConfigurationCommand();
            base.OnStop();
        }
    }
}
