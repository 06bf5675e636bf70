/*
 * A portrait-only activity for a smart device. It shows technical information labels, read and
 * save labels, and three lists for general options, parameters and status options. When the screen
 * is not in portrait, OnCreate closes the view model through the navigation service and returns
 * before any binding or toolbar setup. Otherwise the labels are filled from the string resources,
 * the three groups are bound, and the toolbar gets the view model's title and an up button. Home
 * waits for the close command, and the Remove item calls Remove.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "SmartDeviceView", Theme = "@style/Theme")]
    public class SmartDeviceView : MvxAppCompatActivity<SmartDeviceViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            // The theme call precedes base.OnCreate and SetContentView so the layout is inflated
            // with it.
            Functions.SetTheme(this);

            try { base.OnCreate(bundle); }
            catch {}

            SetContentView(Resource.Layout.SmartDevice);

            // In landscape the view model is closed right after the layout is set, and the return
            // skips labels, groups and the toolbar.
            if (!Functions.IsPortrait(Resources))
            {
                var navigation = Mvx.IoCProvider.Resolve<MvvmCross.Navigation.IMvxNavigationService>();
                navigation.Close(ViewModel);
                return;
            }

            InitLocale();
            InitGroups();

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);
            SupportActionBar.Title = ViewModel.Title;

            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);
        }

        private void InitLocale()
        {
            // Each label is found by id in the content set above; a missing id yields null, and
            // the Text assignment then throws.
            FindViewById<TextView>(Resource.Id.technicalInformationTextView).Text = Application.Core.Resources.Resource.TechnicalInformation;
            FindViewById<TextView>(Resource.Id.productIDTextView).Text = Application.Core.Resources.Resource.ProductID;
            FindViewById<TextView>(Resource.Id.productTypeIDTextView).Text = Application.Core.Resources.Resource.ProductTypeID;
            FindViewById<TextView>(Resource.Id.manufacturerTextView).Text = Application.Core.Resources.Resource.Manufacturer;
            FindViewById<TextView>(Resource.Id.nodeNumberTextView).Text = Application.Core.Resources.Resource.NodeNumber;
            FindViewById<TextView>(Resource.Id.deviceClassTextView).Text = Application.Core.Resources.Resource.DeviceClass;
            FindViewById<TextView>(Resource.Id.readrx).Text = Application.Core.Resources.Resource.Read;
            FindViewById<TextView>(Resource.Id.saverx).Text = Application.Core.Resources.Resource.Save;
        }

        private void InitGroups()
        {
            // Unlike the add screens, each group's Items collection is passed here rather than the
            // group itself.
            Functions.InitGroup(this, ViewModel.GeneralOptionsGroup.Items, Resource.Id.recyclerView);
            Functions.InitGroup(this, ViewModel.ParametersGroup.Items, Resource.Id.parametersRecyclerView);
            Functions.InitGroup(this, ViewModel.StatusOptionsGroup.Items, Resource.Id.statusOptionsRecyclerView);
        }

        protected override void OnResume()
        {
            base.OnResume();
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // Wait blocks the UI thread until the task from CloseCommand completes; base handling
            // still runs afterwards.
            if (item.ItemId == global::Android.Resource.Id.Home)
                ViewModel.CloseCommand().Wait();
            if (item.ItemId == Resource.Id.menu_remove)
                ViewModel.Remove();

            return base.OnOptionsItemSelected(item);
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The remove menu is inflated, styled and retitled from the string resources; no
            // IsValid tracking is attached, unlike the add screens.
            MenuInflater.Inflate(Resource.Menu.menu_remove, menu);
            Functions.InitMenu(Resources, Theme, menu, PackageName);
            menu.FindItem(Resource.Id.menu_remove).SetTitle(Application.Core.Resources.Resource.Remove);
            return base.OnCreateOptionsMenu(menu);
        }
    }
}
