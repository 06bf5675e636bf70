/*
 * An activity for composing a custom SMS message, with an Add toolbar action that follows the view
 * model's IsValid. OnCreate sets the theme, layout and toolbar, then binds the SMS message group
 * to its recycler view. OnResume registers the activity as current in the shared application
 * context. Home finishes the screen and the Add item runs AddCommand, and both then reach the base
 * menu handling.
 */
using Android.App;
using Android.OS;
using Android.Views;
using AndroidX.AppCompat.Widget;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Presenters.Attributes;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "AddSmsMessageCustomDialogView", Theme = "@style/Theme")]
    public class AddSmsMessageCustomDialogView : MvxAppCompatActivity<AddSmsMessageCustomDialogViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            // The theme call comes before base.OnCreate and SetContentView so the layout is
            // inflated with it.
            Functions.SetTheme(this);

            try { base.OnCreate(bundle); }
            catch {}

            SetContentView(Resource.Layout.AddSmsMessageCustomDialog);

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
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
            // Each return to the front records this activity as current for code that resolves
            // IAndroidApplicationContext.
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Separate ifs, not else-if; an id matches at most one, and base.OnOptionsItemSelected
            // runs whatever matched.
            if (item.ItemId == global::Android.Resource.Id.Home)
                this.Finish();
            if (item.ItemId == Resource.Id.menu_add)
                ViewModel.AddCommand();

            return base.OnOptionsItemSelected(item);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The Add item is titled from the string resources, and its state is set once from the
            // current IsValid before any change event arrives.
            MenuInflater.Inflate(Resource.Menu.menu_add, menu);
            Functions.InitMenu(Resources, Theme, menu, PackageName);
            var add = menu.FindItem(Resource.Id.menu_add);
            add.SetTitle(Application.Core.Resources.Resource.Add);
            Functions.SetDialogCheckState(Resources, Theme, ViewModel.IsValid, add, PackageName);
            
            // Later IsValid changes restyle the same captured Add item through
            // Functions.SetDialogCheckState; other property names are ignored.
            ViewModel.PropertyChanged += (sender, args) =>
            {
                if(args.PropertyName == nameof(ViewModel.IsValid))
                    Functions.SetDialogCheckState(Resources, Theme, ViewModel.IsValid, add, PackageName);
            };
            
            // The base result decides whether the menu is shown.
            return base.OnCreateOptionsMenu(menu);
        }

        private void InitGroups()
        {
            Functions.InitGroup(this, ViewModel.SmsMessageGroup, Resource.Id.smsMessageRecyclerView);
        }

        private void InitLocale()
        {
        }
    }
}
