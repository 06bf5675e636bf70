/*
 * Shows an activity screen for adding an SMS notification. It binds two view model groups, events
 * and phone number, to their layout containers and sets the events heading from localized
 * resources. The toolbar shows the view model's title and an up button that finishes the activity.
 * A save menu item titled with the localized Add string calls AddCommand, and its check state is
 * refreshed from the view model's IsValid. OnResume records this activity as the current one in
 * the application context resolved from the IoC container.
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
    [Activity(Label = "AddTransmitterSmsNotificationDialogView", Theme = "@style/Theme")]
    public class AddTransmitterSmsNotificationDialogView : MvxAppCompatActivity<AddTransmitterSmsNotificationDialogViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            // The theme must be set before the base activity and the layout are created, so this
            // call comes first.
            Utils.Functions.SetTheme(this);
            try { base.OnCreate(bundle); } catch (Exception) { }

            SetContentView(Resource.Layout.AddTransmitterSmsNotificationDialogView);
            Toolbar toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            // The support action bar is only available after this call, which is why the title and
            // home settings follow it.
            SetSupportActionBar(toolbar);
            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);

            InitLocale();
            // The heading text is set first, and then each group is attached to its container in
            // the inflated layout.
            InitGroups();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // This is reassigned on every resume, so the context keeps pointing at whichever
            // activity was shown last.
            VALNOTEC.Config.Two.Android.ApplicationContext.IAndroidApplicationContext progress = MvvmCross.Mvx.IoCProvider.Resolve<VALNOTEC.Config.Two.Android.ApplicationContext.IAndroidApplicationContext>();
            progress.CurrentActivity = this;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            int itemId = item.ItemId;
            // Finish and AddCommand depend on separate id checks, and the base handler runs
            // afterwards for every item.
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
            // The initial state comes from IsValid at the moment the menu is created, and the
            // handler below keeps it in step afterwards.
            Utils.Functions.SetDialogCheckState(Resources, Theme, ViewModel.IsValid, item, PackageName, "check");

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
            // Each group is paired with the id of its container view, with the events group set up
            // before the phone number group.
            Utils.Functions.InitGroup(this, ViewModel.EventsGroup, Resource.Id.eventsGroup);
            Utils.Functions.InitGroup(this, ViewModel.PhoneNumberGroup, Resource.Id.phoneNumberGroup);
        }

        private void InitLocale()
        {
            // The heading label gets its text from the localized Events resource at runtime.
            FindViewById<TextView>(Resource.Id.textEvents).Text = Application.Core.Resources.Resource.Events;
        }
    }
}
