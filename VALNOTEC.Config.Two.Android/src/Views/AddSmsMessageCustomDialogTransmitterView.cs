/*
 * Shows an activity screen for adding a custom SMS message. OnCreate applies the theme, inflates
 * the layout, sets up the toolbar with the view model's title and an up button, and then hands the
 * SMS message group to the shared group helper. The options menu has a save item titled with the
 * localized Add string. That item's check state follows the view model's IsValid value, and
 * pressing it calls the view model's AddCommand. Each time the activity resumes, it records itself
 * as the current activity in the application context taken from the IoC container.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;
using System;
using System.ComponentModel;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvvmCross.Platforms.Android.Presenters.Attributes.MvxActivityPresentationAttribute]
    [Activity(Label = "AddSmsMessageCustomDialogTransmitterView", Theme = "@style/Theme")]
    public class AddSmsMessageCustomDialogTransmitterView : MvxAppCompatActivity<AddSmsMessageCustomDialogTransmitterViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            // The theme is applied before base.OnCreate and SetContentView so it is already in
            // place when the layout is inflated.
            Utils.Functions.SetTheme(this);
            try { base.OnCreate(bundle); } catch (Exception) { }

            SetContentView(Resource.Layout.AddSmsMessageCustomDialogTransmitterView);
            Toolbar toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            // SupportActionBar only exists after SetSupportActionBar installs the toolbar, so the
            // title and up-button calls below must come after this line.
            SetSupportActionBar(toolbar);
            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);

            InitLocale();
            InitGroups();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // This runs on every resume, not only the first, so the shared context always points
            // at the activity that most recently returned to the foreground.
            VALNOTEC.Config.Two.Android.ApplicationContext.IAndroidApplicationContext progress = MvvmCross.Mvx.IoCProvider.Resolve<VALNOTEC.Config.Two.Android.ApplicationContext.IAndroidApplicationContext>();
            progress.CurrentActivity = this;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int itemId = item.ItemId;
            // Home is the toolbar up button enabled in OnCreate. Both id checks run on their own
            // and the base handler is called in every case, so the returned value always comes
            // from the base class.
            if (itemId == global::Android.Resource.Id.Home) Finish();

            if (itemId == Resource.Id.save) ViewModel.AddCommand();

            return base.OnOptionsItemSelected(item);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_common_fixed, menu);
            Utils.Functions.InitMenu(Resources, Theme, menu, PackageName);

            IMenuItem item = menu.FindItem(Resource.Id.save);

            item.SetTitle(Application.Core.Resources.Resource.Add);
            Utils.Functions.SetDialogCheckState(Resources, Theme, ViewModel.IsValid, item, PackageName, "check");

            // The save item captured above is restyled each time the view model reports a change
            // to IsValid, so the check state follows validation without rebuilding the menu.
            ViewModel.PropertyChanged += (object sender, PropertyChangedEventArgs args) =>
            {
                if (args.PropertyName == nameof(ViewModel.IsValid))
                {
                    Utils.Functions.SetDialogCheckState(Resources, Theme, ViewModel.IsValid, item, PackageName, "check");
                }
            };

            return base.OnCreateOptionsMenu(menu);
        }

        private void InitGroups()
        {
            Utils.Functions.InitGroup(this, ViewModel.SmsMessageGroup, Resource.Id.smsMessageGroup);
        }

        private void InitLocale()
        {
        }
    }
}
