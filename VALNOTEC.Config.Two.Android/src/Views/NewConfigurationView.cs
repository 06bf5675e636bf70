/*
 * Activity where the user picks a device to start a new configuration from. OnCreate applies the
 * theme, sets up the toolbar with the view model's title, fills in the localized section titles
 * and then builds two centered lists, one of control panels and one of transmitters. Each list has
 * its own DeviceAdapter that forwards a device to NewConfigurationCommand. Two property-changed
 * handlers kept in fields refill the adapters when their collection property is replaced, and
 * OnDestroy detaches them through those same fields. The options menu offers migration, and the
 * home button finishes the activity.
 */
using System.ComponentModel;
using AndroidX.AppCompat.App;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.ViewModels;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Android.Flexbox;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.Device;
using Toolbar = AndroidX.AppCompat.Widget.Toolbar;
using CoreResource = Application.Core.Resources.Resource;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(Label = "NewConfigurationView", Theme = "@style/Theme")]
    public class NewConfigurationView : MvxAppCompatActivity<NewConfigurationViewModel>
    {
        /// <summary>
        /// The handlers are kept in fields so that OnDestroy can unsubscribe the exact delegate
        /// instances that were added to ViewModel.PropertyChanged.
        /// </summary>
        private PropertyChangedEventHandler _controlPanelsViewModelOnPropertyChanged;
        private PropertyChangedEventHandler _transmittersViewModelOnPropertyChanged;

        protected override void OnCreate(Bundle bundle)
        {
            // The theme is set before SetContentView so that the inflated views are styled with
            // it.
            Functions.SetTheme(this);

            try
            {
                base.OnCreate(bundle);
            }
            catch { }

            SetContentView(Resource.Layout.activity_new_configuration);

            var toolbar = FindViewById<Toolbar>(Resource.Id.toolbar);
            SetSupportActionBar(toolbar);

            // SupportActionBar exists only after SetSupportActionBar, so the title and up button
            // are configured after that call.
            SupportActionBar.Title = ViewModel.Title;
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            SupportActionBar.SetHomeButtonEnabled(true);

            // Both helpers look up views in the layout, so they must run after SetContentView.
            InitLocale();
            InitList();
        }

        private void InitLocale()
        {
            FindViewById<TextView>(Resource.Id.fragment_new_configuration_control_panel_title).Text = CoreResource.ControlPanels;
            FindViewById<TextView>(Resource.Id.fragment_new_configuration_transmitters_title).Text = CoreResource.Transmitters;
        }

        private void InitList()
        {
            // The same progress container view is passed to both adapters.
            var container = FindViewById<LinearLayout>(Resource.Id.activity_new_configuration_progress_container);

            var controlPanelList = FindViewById<RecyclerView>(Resource.Id.fragment_new_configuration_control_panel_list);
            // The adapter callback forwards the device it receives to NewConfigurationCommand; the
            // transmitter adapter below uses the same callback.
            var adapter = new DeviceAdapter(device => { ViewModel.NewConfigurationCommand(device); }, controlPanelList, container);
            // The adapter is filled with the current collection before it is attached, so the
            // first layout already has items.
            adapter.ChangeCollection(ViewModel.ControlPanels);
            controlPanelList.SetAdapter(adapter);
            // Turned off so the list does not take part in nested scrolling with an enclosing
            // scrolling parent.
            controlPanelList.NestedScrollingEnabled = false;

            // Places the device items along rows and centers them horizontally, instead of using a
            // single vertical column.
            var listLayoutManager = new FlexboxLayoutManager(ApplicationContext)
            {
                FlexDirection = FlexDirection.Row,
                JustifyContent = JustifyContent.Center
            };

            // This lookup by id returns the same RecyclerView held in controlPanelList.
            FindViewById<RecyclerView>(Resource.Id.fragment_new_configuration_control_panel_list).SetLayoutManager(listLayoutManager);

            // Only a replacement of the ControlPanels property refills the adapter. Changes made
            // inside the existing collection do not raise this property name and are not handled
            // here.
            _controlPanelsViewModelOnPropertyChanged = (sender, args) =>
            {
                if (args.PropertyName == nameof(ViewModel.ControlPanels))
                {
                    adapter.ChangeCollection(ViewModel.ControlPanels);
                }
            };

            ViewModel.PropertyChanged += _controlPanelsViewModelOnPropertyChanged;

            var transmitter = FindViewById<RecyclerView>(Resource.Id.fragment_new_configuration_transmitters_list);
            var transmitterAdapter = new DeviceAdapter(device => { ViewModel.NewConfigurationCommand(device); }, transmitter, container);
            transmitterAdapter.ChangeCollection(ViewModel.Transmitters);
            transmitter.SetAdapter(transmitterAdapter);
            transmitter.NestedScrollingEnabled = false;
            var transmittersListLayoutManager = new FlexboxLayoutManager(ApplicationContext)
            {
                FlexDirection = FlexDirection.Row,
                JustifyContent = JustifyContent.Center
            };

            FindViewById<RecyclerView>(Resource.Id.fragment_new_configuration_transmitters_list).SetLayoutManager(transmittersListLayoutManager);

            _transmittersViewModelOnPropertyChanged = (sender, args) =>
            {
                if (args.PropertyName == nameof(ViewModel.Transmitters))
                {
                    transmitterAdapter.ChangeCollection(ViewModel.Transmitters);
                }
            };

            ViewModel.PropertyChanged += _transmittersViewModelOnPropertyChanged;
        }
        
        protected override void OnResume()
        {
            base.OnResume();
            // On every resume this activity is recorded as current in the shared application
            // context, so code that reads it gets this activity once it is back in front.
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;
        }
        
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            MenuInflater.Inflate(Resource.Menu.new_configuration_options, menu);
            // Runs after inflation so that it can act on the inflated items. The migration title
            // is then set from the core resources.
            Functions.InitMenu(Resources, Theme, menu, PackageName);
            Functions.SetMenuItemTitle(menu.FindItem(Resource.Id.item_migration), CoreResource.Migration);
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The checks are separate ifs, and every item still goes on to the base handler
            // afterwards.
            if (item.ItemId == global::Android.Resource.Id.Home)
            {
                Finish();
            }
            
            if (item.ItemId == Resource.Id.item_migration)
            {
                ViewModel.MigrateCommand();
            }
            
            return base.OnOptionsItemSelected(item);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Removing both handlers stops the view model from holding and calling into this
            // activity's adapters after the activity is destroyed.
            ViewModel.PropertyChanged -= _controlPanelsViewModelOnPropertyChanged;
            ViewModel.PropertyChanged -= _transmittersViewModelOnPropertyChanged;
        }
    }
}
