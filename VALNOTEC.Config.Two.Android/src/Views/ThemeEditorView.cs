/*
 * Activity that hosts the theme editor screen. OnCreate applies the current theme before the base
 * setup, inflates the theme editor layout, and turns the toolbar into the action bar with the view
 * model's title and an up button. Each resume records this activity as the current one in the
 * shared application context, and the up button finishes the activity.
 */
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using Application.Core.MvvmApp.ViewModels;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Android.ViewModels;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.App;
using Android.OS;
using Android.Views;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "ThemeEditorView", Theme = "@style/Theme")]
    public class ThemeEditorView : MvxAppCompatActivity<ThemeEditorAndroidViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            // The theme must be set before SetContentView so that the inflated layout uses it.
            Functions.SetTheme(this);

            try
            {
                base.OnCreate(bundle);
            }
            catch { }
            
            SetContentView(Resource.Layout.activity_theme_editor);

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            // SupportActionBar is available only after this call, so the title and up button are
            // configured after it.
            SetSupportActionBar(toolbar);

            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }
        
        protected override void OnResume()
        {
            base.OnResume();
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }
        
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Pressing up finishes the activity, and the item is still passed on to the base
            // handler.
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                Finish();
            }
            
            return base.OnOptionsItemSelected(item);
        }
    }
}
