/*
 * Runs an activity for writing a configuration, with a toolbar that has an up button and a Send
 * menu item. OnCreate applies the theme and sets the layout. It then has a shared helper build the
 * option controls from the view model's GeneralOptionsGroup and sets up the toolbar. Selecting
 * Send starts the view model's write command, the up button finishes the activity, and each resume
 * records this activity as the current one in the application context.
 */
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.App;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [ActivityAttribute(Label= "WriteConfigurationDialogView", Theme = "@style/Theme")]
    public class WriteConfigurationDialogView : MvxAppCompatActivity<WriteConfigurationDialogViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            Functions.SetTheme(this);

            try
            {
                base.OnCreate(bundle);
            }
            catch
            {
                // ignored - workaround for 'The specified child already has a parent. You must call removeView() on the child's parent first.'
                // https://stackoverflow.com/questions/6895029/the-specified-child-already-has-a-parent-you-must-call
            }

            SetContentView(Resource.Layout.dialog_write_configuration);

            // Both calls come after SetContentView because the group's container is looked up by
            // id in the layout set just above.
            InitLocale();
            InitGroups();

            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);

            SetSupportActionBar(toolbar);
            // ViewModel.Title can be read here because MvvmCross attaches the view model during
            // base.OnCreate.
            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }

        protected override void OnResume()
        {
            base.OnResume();
            var applicationContext = Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();
            applicationContext.CurrentActivity = this;
        }

        private void InitGroups()
        {
            Functions.InitGroup(this, ViewModel.GeneralOptionsGroup, Resource.Id.editGroup);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.send_menu, menu);

            Functions.InitMenu(Resources, Theme, menu, PackageName);

            var item = menu.FindItem(Resource.Id.send);
            item.SetTitle(Application.Core.Resources.Resource.Send);

            return base.OnCreateOptionsMenu(menu);
        }

        private void InitLocale()
        {
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Both checks run for every item, and the item is still passed to the base
            // implementation, whose return value becomes the result.
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                Finish();
            }

            if (item.ItemId == Resource.Id.send)
            {
                // The write command runs directly from the menu callback.
                ViewModel.StartWriteConfigurationCommand();
            }

            return base.OnOptionsItemSelected(item);
        }
    }
}
