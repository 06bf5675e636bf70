/*
 * Activity for picking the parameters of a smart-home action. It applies the theme, builds the
 * parameter group from the view model into the layout, and sets up a toolbar titled from the view
 * model. The Add menu item and the Home button call the view model's AddCommand and CloseCommand.
 * CloseCommand is also called every time the activity stops.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using VALNOTEC.Config.Two.Android.ApplicationContext;

namespace VALNOTEC.Config.Two.Android.Views
{
    [Activity(Label = "SmartHomeAddActionSelectPropertiesView", Theme = "@style/Theme")]
    [MvvmCross.Platforms.Android.Presenters.Attributes.MvxActivityPresentation]
    public class SmartHomeAddActionSelectPropertiesView : MvxAppCompatActivity<SmartHomeAddActionSelectPropertiesViewModel>
    {
        

        protected override void OnCreate(Bundle bundle)
        {
            // The theme is applied before base.OnCreate and SetContentView, so views inflated
            // afterwards pick it up.
            Functions.SetTheme(this);
            // Any exception from base.OnCreate is swallowed, and setup carries on with the layout,
            // groups and toolbar.
            try
            {
                base.OnCreate(bundle);
            }
            catch
            {
                // ignored
            }

            SetContentView(Resource.Layout.SmartHomeAddActionSelectPropertiesView);
            InitGroups();
            InitLocal();
            
            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);

            // ViewModel has to be bound by this point, because both the title and InitGroups read
            // from it.
            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }

        private void InitLocal()
        {
            //parameters
            FindViewById<TextView>(Resource.Id.parametersHeaderTextView).Text = Application.Core.Resources.Resource.Parameters;
        }


        private void InitGroups()
        {
            // Fills parametersLinearLayout with the views for the view model's ParametersGroup.
            Functions.InitGroup(this, ViewModel.ParametersGroup, Resource.Id.parametersLinearLayout);
           
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Records this activity as the current one each time it returns to the foreground, so
            // the shared context points at the visible screen.
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }
        
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.menu_add_cancel, menu);
            Functions.InitMenu(Resources, Theme, menu, PackageName);
            // The Add item's title is replaced with the localised string from the core resources.
            menu.FindItem(Resource.Id.ActionAdd).SetTitle(Application.Core.Resources.Resource.Add);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The two checks are independent ifs. Every item still passes to the base handler, and
            // its result is returned.
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                ViewModel.CloseCommand();
            }

            if (item.ItemId == Resource.Id.ActionAdd)
            {
                ViewModel.AddCommand();
            }

            return base.OnOptionsItemSelected(item);
        }

        protected override void OnStop()
        {
            base.OnStop();
            // Runs whenever the activity stops, including when it moves to the background, so
            // leaving the screen in any way calls CloseCommand.
            ViewModel.CloseCommand();
        }
    }

}
