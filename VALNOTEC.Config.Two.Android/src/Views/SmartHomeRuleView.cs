/*
 * Activity for editing one smart home rule when the device is in portrait. OnCreate sets the theme
 * and layout and then checks the orientation: in any other orientation it closes its own view
 * model through the navigation service and stops. Otherwise it builds the rule UI through
 * SmartHomeRuleBaseView on the content layout and sets up the toolbar. The menu sends Home to
 * CloseCommand and the remove item to ViewModel.Remove.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Application.Core.MvvmApp.Services;
using Application.Core.MvvmApp.ViewModels;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using VALNOTEC.Config.Two.Android.Adapters.SmartHome.Action;
using VALNOTEC.Config.Two.Android.Adapters.SmartHome.Trigger;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.ViewModels;
using Activity = Android.App.Activity;
using Environment = System.Environment;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "SmartHomeRuleView", Theme = "@style/Theme")]
    public class SmartHomeRuleView : BaseActivity<SmartHomeRuleViewModel>
    {
        private SmartHomeRuleBaseView _smartHomeRuleBaseView;

        protected override void OnCreate(Bundle bundle)
        {
            Functions.SetTheme(this);
            try
            {
                // Any exception from the base setup is swallowed, and the steps below still run.
                base.OnCreate(bundle);
            }
            catch
            {
                // ignore
            }
            
            SetContentView(Resource.Layout.smarthome_rule_view);

            // Outside portrait the method returns early, so the helper and the toolbar are never
            // set up.
            if (!Functions.IsPortrait(Resources))
            {
                MvvmCross.Mvx.IoCProvider.Resolve<MvvmCross.Navigation.IMvxNavigationService>().Close((IMvxViewModel) ViewModel);
                return;
            }

            // The content layout serves as the root for every view lookup the helper makes.
            var ruleGroup = FindViewById<RelativeLayout>(Resource.Id.content);
            
            _smartHomeRuleBaseView = new SmartHomeRuleBaseView(ViewModel);
            _smartHomeRuleBaseView.InitLocale(ruleGroup);
            _smartHomeRuleBaseView.InitGroups(this, ruleGroup);
            
            Toolbar toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }

        protected override void OnResume()
        {
            base.OnResume();
            
            // Registers this activity as the current one in the shared application context each
            // time it resumes.
            MvvmCross.Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }

        public override bool OnOptionsItemSelected(global::Android.Views.IMenuItem item)
        {
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                // CloseCommand is started before the base handler runs.
                _ = ViewModel.CloseCommand();
            }
            // Checked independently of Home, and the base handler runs for every item afterward.
            if (item.ItemId == Resource.Id.remove)
            {
                ViewModel.Remove();
            }

            return base.OnOptionsItemSelected(item);
        }

        public override bool OnCreateOptionsMenu(global::Android.Views.IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.smarthomerule_menu, menu);
            Functions.InitMenu(Resources, Theme, menu, PackageName);
            menu
                .FindItem(Resource.Id.remove)
                .SetTitle(global::Application.Core.Resources.Resource.Remove);
            return base.OnCreateOptionsMenu(menu);
        }
        
        protected override void OnDestroy()
        {
            base.OnDestroy();
            // The null-conditional call covers the non-portrait path, where OnCreate returned
            // before the helper was created.
            _smartHomeRuleBaseView?.OnDestroy();
        }
    }
}
