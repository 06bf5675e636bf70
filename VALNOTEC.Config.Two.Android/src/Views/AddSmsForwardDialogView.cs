/*
 * Runs a full-screen activity for adding an SMS forwarding entry, bound to its view model through
 * MvvmCross. OnCreate applies the theme, builds the toolbar with an up button, and has a shared
 * helper build the edit controls from the view model's SmsForwardGroup. The toolbar's accept item
 * is styled from the view model's IsValid flag and updated through PropertyChanged. Selecting it
 * calls AddCommand, while the up button closes the activity.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [ActivityAttribute(Label= "AddSmsForwardDialogView", Theme = "@style/Theme")]
    public class AddSmsForwardDialogView : MvxAppCompatActivity<AddSmsForwardDialogViewModel>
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

            SetContentView(Resource.Layout.dialog_add_sms_forward);

            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);

            SetSupportActionBar(toolbar);
            // ViewModel is read here, so this line must come after base.OnCreate, which is where
            // MvvmCross attaches the view model to the activity.
            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);

            InitLocale();
            InitGroups();
        }

        protected override void OnResume()
        {
            base.OnResume();
            var applicationContext = Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();
            // On every resume this activity is recorded as the current one in the shared
            // application context, so code that asks for the current activity gets this one after
            // the user comes back to it.
            applicationContext.CurrentActivity = this;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.accept_menu, menu);

            Functions.InitMenu(Resources, Theme, menu, PackageName);
            var item = menu.FindItem(Resource.Id.accept);
            item.SetTitle(Application.Core.Resources.Resource.Add);
            // The accept item is styled once from the current IsValid value. The handler below
            // repeats this on each IsValid change, so the item's check state follows whether the
            // entry can be added.
            Functions.SetDialogCheckState(Resources, Theme, ViewModel.IsValid, item, PackageName, "check");

            ViewModel.PropertyChanged += (sender, args) =>
            {
                if (args.PropertyName == "IsValid")
                {
                    Functions.SetDialogCheckState(Resources, Theme, ViewModel.IsValid, item, PackageName, "check");
                }
            };

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                Finish();
            }

            // The two ids differ, so at most one of these blocks runs. In every case the item is
            // still passed on to the base implementation.
            if (item.ItemId == Resource.Id.accept)
            {
                ViewModel.AddCommand();
            }

            return base.OnOptionsItemSelected(item);
        }

        private void InitGroups()
        {
            Functions.InitGroup(this, ViewModel.SmsForwardGroup, Resource.Id.editGroup);
        }

        private void InitLocale()
        {
        }
    }
}
