/*
 * Shows a form for reporting an issue: a list of optional extra fields bound to the view model's
 * AdditionalOptionsGroup, and a toolbar whose confirm item is labelled Send. Pressing it shows a
 * full-screen loading layout and runs SendEmailsCommand on a worker thread. Once that work ends,
 * the layout is hidden again on the UI thread.
 */
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.Widget;
using Android.App;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "ReportIssueView", Theme = "@style/Theme")]

    public class ReportIssueView : MvxAppCompatActivity<ReportIssueViewModel>
    {
        /// <summary>
        /// Full-screen loading layout, shown while the emails are sent and hidden by the
        /// continuation in OnOptionsItemSelected.
        /// </summary>
        private LinearLayout _loadingLayout;

        protected override void OnCreate(Bundle bundle)
        {
            // The theme is set before the base call and layout inflation. Exceptions from
            // base.OnCreate are swallowed.
            Functions.SetTheme(this);
            try
            {
                base.OnCreate(bundle);
            }
            catch { }
            this.SetContentView(Resource.Layout.ReportIssueMobileView);
            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            this.SetSupportActionBar(toolbar);

            this.SupportActionBar.Title = ViewModel.Title;
            this.SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            this.SupportActionBar.SetHomeButtonEnabled(true);

            _loadingLayout = FindViewById<LinearLayout>(Resource.Id.loadingFull);

            InitLocale();
            InitGroups();
        }

        protected override void OnResume()
        {
            base.OnResume();
            var androidApplicationContext = Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();
            androidApplicationContext.CurrentActivity = this;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The shared save-only menu is reused and its confirm item retitled to Send.
            this.MenuInflater.Inflate(Resource.Menu.OnlySaveMenu, menu);
            Functions.InitMenu(this.Resources, this.Theme, menu, this.PackageName);
            var sendMenu = menu.FindItem(Resource.Id.buttonConfirm);
            sendMenu.SetTitle(Application.Core.Resources.Resource.Send);
            return base.OnCreateOptionsMenu(menu);

        }
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                Finish();
            }
            if (item.ItemId == Resource.Id.buttonConfirm)
            {
                // The continuation runs however the task ends, faulted or not, and off the UI
                // thread, so RunOnUiThread is needed to touch the view. Invisible hides the layout
                // but keeps its space.
                _loadingLayout.Visibility = ViewStates.Visible;
                Task.Run(() => ViewModel.SendEmailsCommand()).
                    ContinueWith((task) => RunOnUiThread(() => { if (_loadingLayout != null) _loadingLayout.Visibility = ViewStates.Invisible; }));
            }
            return base.OnOptionsItemSelected(item);
        }

        private void InitGroups()
        {
            Functions.InitGroup(this, ViewModel.AdditionalOptionsGroup, Resource.Id.additionalOptionsItemsList);
        }
        private void InitLocale()
        {
            ((TextView)this.FindViewById(Resource.Id.additionalInfoLabel)).Text = Application.Core.Resources.Resource.AdditionalInfoOptional;
        }
    }
}
