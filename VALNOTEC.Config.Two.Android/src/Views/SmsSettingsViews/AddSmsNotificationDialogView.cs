/*
 * Activity that hosts the form for adding an SMS notification. It lays out an events list and a
 * phone-number list from the view model, shows a toolbar with the view model's title and an up
 * button, and adds a check menu item. The check item's appearance follows the view model's IsValid
 * property: it is set once when the menu is built and again on each later IsValid change. Tapping
 * the check item runs the view model's add command, and home closes the activity. On resume the
 * activity registers itself as the current activity in the application context resolved from the
 * IoC container.
 */
using Android.App;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using CoreResource = Application.Core.Resources.Resource;
using VALNOTEC.Config.Two.Android.Utils;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;
using Exception = System.Exception;

namespace VALNOTEC.Config.Two.Android.Views.SmsSettingsViews
{
    [MvxActivityPresentation]
    [Activity(Label = "AddSmsNotificationDialogView", Theme = "@style/Theme")]
    public class AddSmsNotificationDialogView : MvxAppCompatActivity<Core.ViewModels.AddSmsNotificationDialogViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            // The theme is applied before the content view is set, because Android reads the theme
            // when the layout's views are inflated.
            Functions.SetTheme(this);
            try
            {
                base.OnCreate(bundle);
            }
            catch (Exception e)
            {
            }

            SetContentView(Resource.Layout.add_sms_notification_dialog_view);
           

            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.action_bar);
            SetSupportActionBar(toolbar);
            // The title is read from the view model, so the view model must already be available
            // at this point.
            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);

            InitLocale();
            InitGroups();
        }

        protected override void OnResume()
        {
            base.OnResume();
            
            // Registering in OnResume rather than OnCreate makes the shared context point back to
            // this activity each time it returns to the foreground after another activity.
            Mvx.IoCProvider.Resolve<ApplicationContext.IAndroidApplicationContext>().CurrentActivity = this;
        }

        /// <summary>
        /// The two item checks are independent, and the base handler runs afterwards in both cases.
        /// Home finishes the activity, and the check item calls AddCommand.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                Finish();
            }

            if (item.ItemId == Resource.Id.item_check)
            {
                ViewModel.AddCommand();
            }

            return base.OnOptionsItemSelected(item);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_check, menu);
            
            Functions.InitMenu(Resources, Theme, menu, PackageName);

            var checkItem = menu.FindItem(Resource.Id.item_check);
            checkItem.SetTitle(CoreResource.Add);

            // Sets the initial check state from the current IsValid value, before any change
            // notification arrives.
            Functions.SetDialogCheckState(Resources, Theme,ViewModel.IsValid,checkItem, PackageName,
                "check"); 
            
            ViewModel.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == "IsValid")
                {
                    Functions.SetDialogCheckState(Resources, Theme,ViewModel.IsValid, checkItem, PackageName,
                        "check"); 
                }
            };
            
            return base.OnCreateOptionsMenu(menu);
        }
        private void InitGroups()
        {
            Functions.InitGroup(this, ViewModel.EventsGroup, Resource.Id.events_rv);
            Functions.InitGroup(this, ViewModel.PhoneNumberGroup, Resource.Id.phoneNumber_rv);
        }

        private void InitLocale()
        {
            FindViewById<TextView>(Resource.Id.event_title_tv).Text = CoreResource.Events;
        }

    }
}
