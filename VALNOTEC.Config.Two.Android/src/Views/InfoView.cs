/*
 * Builds the about screen once in OnCreate. It resolves the color service, tints the horizontal
 * logo, sets up the toolbar and wires the support number to the phone dialer. It then fills the
 * texts and finally turns web addresses in the version text into links. The order matters because
 * the logo needs the color service and the links can only be added once the version text is in
 * place.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Android.Utils;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using static Android.Widget.RelativeLayout;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using Uri = Android.Net.Uri;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using Application.Core.MvvmApp.Services;
using Application.Core.Utils;
using Functions = VALNOTEC.Config.Two.Android.Utils.Functions;

namespace VALNOTEC.Config.Two.Android.Views
{
    /// <summary>
    /// About page showing the logo, version text, a technical support number that opens the dialer,
    /// and the VALNOTEC page.
    /// </summary>
    [MvxActivityPresentation]
    [Activity(Label = "InfoView", Theme = "@style/Theme")]
    public class InfoView : MvxAppCompatActivity<InfoViewModel>
    {
        /// <summary>
        /// Resolved in OnCreate; InitImage needs it set before it runs.
        /// </summary>
        private IColorService _colorService;
        protected override void OnCreate(Bundle bundle)
        {
            Functions.SetTheme(this);
            try
            {
                // The theme is set first so the inflated layout is styled. Exceptions from
                // base.OnCreate are swallowed and setup goes on.
                base.OnCreate(bundle);
            }
            catch { }
            this.SetContentView(Resource.Layout.InfoView);
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();

            InitImage();
            InitToolbar();
            InitSupportPhoneNumber();
            InitLocale();
            AddUrlLink();
        }

        protected override void OnResume()
        {
            base.OnResume();
            var androidApplicationContext = Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();
            androidApplicationContext.CurrentActivity = this;
        }
        private void InitImage()
        {
            // The tint is looked up by a theme attribute id rather than a named brush, and the
            // logo is drawn at size 350.
            var color = _colorService.GetColorString(Resource.Attribute.AboutImageIconForeground);
            Functions.AddSvgImage(FindViewById<ImageView>(Resource.Id.infoViewImage), "VALNOTECConfig2_Horizontal", color, 350);
        }

        private void InitToolbar()
        {
            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);

            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }

        private void InitSupportPhoneNumber()
        {
            FindViewById<View>(Resource.Id.supportPhoneNumber).Click += (events, args) =>
            {
                // Taps for which FastClickLock.CanClick returns false are ignored, so the dialer
                // is started only when the lock allows it.
                if (!FastClickLock.CanClick())
                {
                    return;
                }
                var uri = Uri.Parse($"tel:{Constants.TechnicalSupportNumber}");
                // ActionDial opens the dialer with the tel: number filled in but doesn't place the
                // call, so no call permission is needed.
                var intent = new Intent(Intent.ActionDial, uri);
                StartActivity(intent);
            };
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                Finish();
            }
            return base.OnOptionsItemSelected(item);
        }

        private void AddUrlLink()
        {
            // Linkify scans the text currently in AppVersion and adds spans for web URLs.
            // Assigning Text afterwards would replace them, which is why this runs after
            // InitLocale.
            global::Android.Text.Util.Linkify.AddLinks(FindViewById<TextView>(Resource.Id.AppVersion), global::Android.Text.Util.MatchOptions.WebUrls);
        }
        private void InitLocale()
        {
            ((TextView)this.FindViewById(Resource.Id.AppVersion)).Text = Application.Core.Resources.Resource.Version;
            ((TextView)this.FindViewById(Resource.Id.reportIssue)).Text = Application.Core.Resources.Resource.ReportAnIssue;
            ((TextView)this.FindViewById(Resource.Id.supportPhoneLabel)).Text = Application.Core.Resources.Resource.TechnicalSupportVALNOTEC;
            ((TextView)this.FindViewById(Resource.Id.supportPhoneNumber)).Text = Constants.TechnicalSupportNumber;
            ((TextView)this.FindViewById(Resource.Id.valnotecPage)).Text = Constants.ValnotecPage;
        }
    }
}
