/*
 * Launcher activity that hosts the main MvvmCross view model, with a toolbar, a left navigation
 * drawer and a right menu drawer. OnCreate records the activity in the shared Android application
 * context. When an earlier MainView is already recorded there, the new one disposes that
 * instance's messenger subscriptions and takes over its view model, so state carries across
 * recreation. In portrait, menu taps only store the chosen item and close the drawers; the
 * DrawerClosed handler then applies the stored item, so content changes after the drawer has shut.
 * In landscape, some taps act at once. Screen orientation also decides which view class MvvmCross
 * shows for each view model.
 */
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Application.Core.MvvmApp.Models.MenuModels;
using Application.Core.MvvmApp.Services;
using Application.Core.Services;
using Application.Core.Utils;
using Functions = VALNOTEC.Config.Two.Android.Utils.Functions;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.Menu;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.Messages;
using VALNOTEC.Config.Two.Core.Services.ConfigurationService;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Views;
using NLog;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using AndroidX.RecyclerView.Widget;
using static AndroidX.DrawerLayout.Widget.DrawerLayout;
using Google.Android.Material.Navigation;

namespace VALNOTEC.Config.Two.Android.Views
{
    [MvxActivityPresentation]
    [Activity(MainLauncher = true, Icon = "@drawable/icon", Theme = "@style/SplashTheme", LaunchMode = global::Android.Content.PM.LaunchMode.SingleTop)]
    public class MainView : BaseActivity<MainViewModel>, global::Android.Views.View.IOnClickListener
    {
        /// <summary>
        /// Request code sent with the enable-Bluetooth intent, so that result can be told apart
        /// from other activity results.
        /// </summary>
        private const int RequestEnableBt = 3;
        private NavigationView _navigationView;
        /// <summary>
        /// Created in OnCreate and emptied by DisposeTokens. The subscriptions use strong
        /// references, so the handlers stay alive until these tokens are disposed.
        /// </summary>
        private ICollection<MvxSubscriptionToken> _subscriptionTokens;
        private IMvxMessenger _messenger;
        private IAndroidApplicationContext _context;
        public AndroidX.DrawerLayout.Widget.DrawerLayout DrawerLayout { get; set; }
        /// <summary>
        /// Set by Navigate from a left-menu tap and read when the drawer closes. It is cleared only
        /// after a content item has been selected.
        /// </summary>
        private MenuItemBaseModel _currentMenuItemModel;
        /// <summary>
        /// Position of _currentMenuItemModel in the left menu. It is copied into the view model
        /// together with that item.
        /// </summary>
        private int _currentMenuItemIndex;
        /// <summary>
        /// Right-menu item waiting for the drawer to finish closing (portrait only). It is applied
        /// and reset to null in DrawerLayout_DrawerClosed.
        /// </summary>
        private MenuItemBaseModel _toNavigateRightMenuItemModel;
        /// <summary>
        /// Marks that a left-menu tap is pending. DrawerLayout_DrawerClosed checks it after the
        /// right-menu case.
        /// </summary>
        private MenuItemBaseModel _toNavigateLeftMenuItemModel;

        /// <summary>
        /// Runs on every start. On a device with no Bluetooth adapter it does nothing more. If
        /// Bluetooth is off, it asks the system to turn it on, so each return to the foreground
        /// with Bluetooth off prompts again.
        /// </summary>
        protected override void OnStart()
        {
            base.OnStart();
            var bluetoothAdapter = BluetoothAdapter.DefaultAdapter;
            if (bluetoothAdapter == null)
                return;
            if (!bluetoothAdapter.IsEnabled)
            {
                Intent enableBtIntent = new Intent(BluetoothAdapter.ActionRequestEnable);
                StartActivityForResult(enableBtIntent, RequestEnableBt);
            }
        }

        /// <summary>
        /// Called by a newer MainView on the previous instance recorded in the context. Clearing
        /// the list means a second call disposes nothing twice. _subscriptionTokens is only
        /// assigned in OnCreate, so calling this earlier throws a NullReferenceException.
        /// </summary>
        public void DisposeTokens()
        {
            foreach (var item in _subscriptionTokens)
            {
                item.Dispose();
            }
            _subscriptionTokens.Clear();
        }

        /// <summary>
        /// Handles Back in this order: close the open left drawer, then pop fragments, then return
        /// to the main tab. Only when the main tab is already shown does the task move to the
        /// background, so the activity is not finished. Exceptions here are swallowed.
        /// </summary>
        public override void OnBackPressed()
        {
            if (DrawerLayout != null && DrawerLayout.IsDrawerOpen((int)GravityFlags.Start))
            {
                DrawerLayout.CloseDrawers();
                return;
            }

            try
            {
                if (SupportFragmentManager.BackStackEntryCount == 0)
                {
                    var selectedItem = ViewModel.LeftMenuSelectedItem as MenuItemBaseModel;
                    // A null selected item makes this comparison null, which is not equal to
                    // false, so Back then moves the task to the background.
                    if (selectedItem?.Content.Equals(ViewModel.MainTab.Content) == false)
                    {
                        ViewModel.LeftMenuSelectedItem = ViewModel.MainTab;
                        ViewModel.LeftMenuSelectedIndex = ViewModel.LeftMenuTabs.IndexOf(ViewModel.MainTab);
                    }
                    else
                    {
                        MoveTaskToBack(true);
                    }
                }
                else
                {
                    base.OnBackPressed();
                }
            }
            catch
            { }
        }

        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            try
            {
                // Exceptions from the base setup are swallowed, so the layout and wiring below
                // still run.
                base.OnCreate(bundle);
            }
            catch
            { }
            // Applied before SetContentView so the layout is inflated with the chosen theme.
            Functions.SetTheme(this);
            SetContentView(Resource.Layout.main_view);

            // Used when MvvmCross did not supply a view model. Prepare is called before the view
            // model is used, just as the framework would call it.
            if (ViewModel == null)
            {
                var viewModel = (MainViewModel)Mvx.IoCProvider.IoCConstruct(typeof(MainViewModel));
                viewModel.Prepare();
                ViewModel = viewModel;
            }
            _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
            _context = Mvx.IoCProvider.Resolve<IAndroidApplicationContext>();
            // Stays true only when no earlier MainView is recorded in the context, that is, on a
            // first start.
            var earlyBackPress = true;
            if (_context?.MainActivity != null)
            {
                earlyBackPress = false;
                _context.MainActivity?.DisposeTokens();
                // The earlier activity's title handler is removed from the shared view model so it
                // no longer writes to a dead toolbar. The view model built for this instance is
                // disposed in favour of the existing one.
                _context.MainActivity.ViewModel.PropertyChanged -= _context.MainActivity.UpdateTitle;
                if (ViewModel != _context.MainActivity.ViewModel)
                {
                    ViewModel?.Dispose();
                    ViewModel = _context.MainActivity.ViewModel;
                }
            }
            // A new subscription set owned by this instance. Title and theme updates are delivered
            // on the main thread because they touch views.
            _subscriptionTokens = new List<MvxSubscriptionToken>
            {
                _messenger.Subscribe<LeftMenuItemsChangedMessage>(LeftMenuItemsChanged, MvxReference.Strong),
                _messenger.SubscribeOnMainThread<UpdateTitleMessage>(UpdateTitle, MvxReference.Strong),
                _messenger.SubscribeOnMainThread<ThemeChangedMessage>(ThemeChanged, MvxReference.Strong)
            };

            // Recording this activity here is what lets the next MainView find it and take over
            // its view model.
            _context.Context = ApplicationContext;
            _context.MainActivity = this;
            _context.Vibrator = (Vibrator)GetSystemService(Context.VibratorService);
            Mvx.IoCProvider.Resolve<IAssetsService>().SetAssetManager(this.Assets);
            var _configurationService = Mvx.IoCProvider.Resolve<IConfigurationService>();
            var toolbar = FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar);

            InitViewLookup();

            SetSupportActionBar(toolbar);

            // The drawer icon is looked up by name at runtime. A missing resource gives id 0.
            var resourceId = Resources.GetIdentifier("menu", "drawable", PackageName);
            var drawable = resourceId != 0 ? AndroidX.VectorDrawable.Graphics.Drawable.VectorDrawableCompat.Create(Resources, resourceId, Theme) : null;
            var _colorService = Mvx.IoCProvider.Resolve<IColorService>();
            // Tints the drawer icon with the current theme's primary colour.
            var drawableColor = Resources.GetColor(_colorService.GetColorId(Resource.Attribute.primary));
            drawable.SetColorFilter(drawableColor, PorterDuff.Mode.SrcIn);
            SupportActionBar.SetHomeAsUpIndicator(drawable);
            SupportActionBar.SetHomeButtonEnabled(true);
            SupportActionBar.SetDisplayHomeAsUpEnabled(true);
            // Title fallback: the view model's HeaderText, else the current configuration's title,
            // else the Summary string.
            SupportActionBar.Title = ViewModel.HeaderText ?? _configurationService.CurrentViewModel?.Title ?? global::Application.Core.Resources.Resource.Summary;
            // The toolbar navigation button is routed to OnClick, which opens the left drawer.
            toolbar.SetNavigationOnClickListener(this);
            DrawerLayout = FindViewById<AndroidX.DrawerLayout.Widget.DrawerLayout>(Resource.Id.drawer_layout);
            // Deferred menu navigation runs in this handler once a drawer has fully closed.
            DrawerLayout.DrawerClosed += DrawerLayout_DrawerClosed;
            _navigationView = FindViewById<NavigationView>(Resource.Id.nav_view);
            InitRightMenuItems();

            // Removing first keeps a single handler from this instance even if OnCreate runs again
            // with the same view model.
            ViewModel.PropertyChanged -= UpdateTitle;
            ViewModel.PropertyChanged += UpdateTitle;

            // On a first start, other code is told that the start view is ready. When the view
            // model was taken over, the left menu and drawer header are rebuilt straight from its
            // state.
            if (earlyBackPress)
            {
                _messenger.Publish(new StartViewInitializedMessage(this));
            }
            else
            {
                AddLeftMenuItems();
                UpdateTitle(new UpdateTitleMessage(this, ViewModel.ConfigurationTitle));
            }
        }

        /// <summary>
        /// Maps each of the 20 view model types to its landscape (Land) or portrait view class. It
        /// then registers the map with the MvvmCross views container. It runs on each OnCreate, so
        /// the mapping follows the orientation at that moment.
        /// </summary>
        private void InitViewLookup()
        {
            Dictionary<Type, Type> _lookUp = null;
            if (!Functions.IsPortrait(Resources))
            {
                _lookUp = new Dictionary<Type, Type>();
                _lookUp.Add(typeof(PartitionViewModel), typeof(PartitionLandView));
                _lookUp.Add(typeof(AdminViewModel), typeof(AdminLandView));
                _lookUp.Add(typeof(UserViewModel), typeof(UserLandView));
                _lookUp.Add(typeof(RemoteControllerViewModel), typeof(RemoteControllerLandView));
                _lookUp.Add(typeof(SmartTagPastilleViewModel), typeof(SmartTagPastilleLandView));
                _lookUp.Add(typeof(WiredInputViewModel), typeof(WiredInputLandView));
                _lookUp.Add(typeof(WiredOutputViewModel), typeof(WiredOutputLandView));
                _lookUp.Add(typeof(WirelessInputViewModel), typeof(WirelessInputLandView));
                _lookUp.Add(typeof(WirelessKeypadViewModel), typeof(WirelessKeypadLandView));
                _lookUp.Add(typeof(WirelessOutputViewModel), typeof(WirelessOutputLandView));
                _lookUp.Add(typeof(SmartDeviceDimmerViewModel), typeof(SmartDeviceDimmerLandView));
                _lookUp.Add(typeof(SmartDeviceDoorWindowViewModel), typeof(SmartDeviceDoorWindowLandView));
                _lookUp.Add(typeof(SmartDeviceThermostatViewModel), typeof(SmartDeviceThermostatLandView));
                _lookUp.Add(typeof(SmartDeviceViewModel), typeof(SmartDeviceLandView));
                _lookUp.Add(typeof(SmartDeviceWallplugViewModel), typeof(SmartDeviceWallplugLandView));
                _lookUp.Add(typeof(WiredInputTransmitterViewModel), typeof(WiredInputTransmitterLandView));
                _lookUp.Add(typeof(WiredOutputTransmitterViewModel), typeof(WiredOutputTransmitterLandView));
                _lookUp.Add(typeof(PartitionTransmitterViewModel), typeof(PartitionTransmitterLandView));
                _lookUp.Add(typeof(SmartHomeRuleViewModel), typeof(SmartHomeRuleLandView));
                _lookUp.Add(typeof(SmartHomeSceneViewModel), typeof(SmartHomeSceneLandView));
            }
            else
            {
                _lookUp = new Dictionary<Type, Type>();
                _lookUp.Add(typeof(PartitionViewModel), typeof(PartitionView));
                _lookUp.Add(typeof(AdminViewModel), typeof(AdminView));
                _lookUp.Add(typeof(UserViewModel), typeof(UserView));
                _lookUp.Add(typeof(RemoteControllerViewModel), typeof(RemoteControllerView));
                _lookUp.Add(typeof(SmartTagPastilleViewModel), typeof(SmartTagPastilleView));
                _lookUp.Add(typeof(WiredInputViewModel), typeof(WiredInputView));
                _lookUp.Add(typeof(WiredOutputViewModel), typeof(WiredOutputView));
                _lookUp.Add(typeof(WirelessInputViewModel), typeof(WirelessInputView));
                _lookUp.Add(typeof(WirelessKeypadViewModel), typeof(WirelessKeypadView));
                _lookUp.Add(typeof(WirelessOutputViewModel), typeof(WirelessOutputView));
                _lookUp.Add(typeof(SmartDeviceDimmerViewModel), typeof(SmartDeviceDimmerView));
                _lookUp.Add(typeof(SmartDeviceDoorWindowViewModel), typeof(SmartDeviceDoorWindowView));
                _lookUp.Add(typeof(SmartDeviceThermostatViewModel), typeof(SmartDeviceThermostatView));
                _lookUp.Add(typeof(SmartDeviceViewModel), typeof(SmartDeviceView));
                _lookUp.Add(typeof(SmartDeviceWallplugViewModel), typeof(SmartDeviceWallplugView));
                _lookUp.Add(typeof(WiredInputTransmitterViewModel), typeof(WiredInputTransmitterView));
                _lookUp.Add(typeof(WiredOutputTransmitterViewModel), typeof(WiredOutputTransmitterView));
                _lookUp.Add(typeof(PartitionTransmitterViewModel), typeof(PartitionTransmitterView));
                _lookUp.Add(typeof(SmartHomeRuleViewModel), typeof(SmartHomeRuleView));
                _lookUp.Add(typeof(SmartHomeSceneViewModel), typeof(SmartHomeSceneView));
            }

            Mvx.IoCProvider.Resolve<IMvxViewsContainer>().AddAll(_lookUp);
        }

        /// <summary>
        /// Recreate runs OnCreate again on a new instance. That instance finds this one in the
        /// context and keeps its view model.
        /// </summary>
        private void ThemeChanged(ThemeChangedMessage obj)
        {
            Recreate();
        }

        /// <summary>
        /// Reacts only to HeaderText changes. The string must match the property name exactly, or
        /// the toolbar title stops updating.
        /// </summary>
        private void UpdateTitle(object events, PropertyChangedEventArgs args)
        {
            if (args.PropertyName == "HeaderText")
            {
                SupportActionBar.Title = ViewModel.HeaderText;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Marks this as the foreground activity in the shared context.
            Mvx.IoCProvider.Resolve<IAndroidApplicationContext>().CurrentActivity = this;

            // Pops every fragment so resuming always shows the main content and not a stale detail
            // screen.
            while (SupportFragmentManager.BackStackEntryCount > 0)
            {
                SupportFragmentManager.PopBackStackImmediate();
            }

            Functions.HideKeyboard(this);
            LogManager.GetCurrentClassLogger().Info("END - " + Timer.GetTime(DateTime.Now));
        }

        /// <summary>
        /// Fills the right drawer list from RightMenuTabs. In portrait, a tap stores the item and
        /// closes the drawers; SetContentCommand runs later in DrawerLayout_DrawerClosed. In
        /// landscape, the short adapter calls SetContentCommand at once.
        /// </summary>
        private void InitRightMenuItems()
        {
            var linearLayoutMenu = FindViewById<RecyclerView>(Resource.Id.nav_right_recycler_view_menu);
            if (Functions.IsPortrait(Resources))
            {
                var recyclerMenu = new MenuAdapter(linearLayoutMenu, async (menuItem, index) =>
                {
                    _toNavigateRightMenuItemModel = menuItem;
                    DrawerLayout.CloseDrawers();
                });
                recyclerMenu.Add(ViewModel.RightMenuTabs);
                linearLayoutMenu.SetAdapter(recyclerMenu);
                linearLayoutMenu.NestedScrollingEnabled = false;
                var layoutManager = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false) { AutoMeasureEnabled = true };
                linearLayoutMenu.SetLayoutManager(layoutManager);
            }
            else
            {
                var recyclerMenu = new ShortMenuAdapter(linearLayoutMenu, (menuItem, index) =>
                {
                    ViewModel.SetContentCommand(menuItem);
                }, false);
                recyclerMenu.Add(ViewModel.RightMenuTabs);
                linearLayoutMenu.SetAdapter(recyclerMenu);
                linearLayoutMenu.NestedScrollingEnabled = false;
                var layoutManager = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false) { AutoMeasureEnabled = true };
                linearLayoutMenu.SetLayoutManager(layoutManager);
            }
        }

        /// <summary>
        /// Rebuilds the left menu whenever the left menu items are reported changed.
        /// </summary>
        private void LeftMenuItemsChanged(LeftMenuItemsChangedMessage obj)
        {
            AddLeftMenuItems();
        }

        /// <summary>
        /// Replaces the left menu adapters with new ones built from LeftMenuTabs, so each call
        /// shows the current list. In portrait, taps go through Navigate and are applied when the
        /// drawer closes. In landscape, the short list selects the item in the view model at once.
        /// The configurations list still uses the deferred Navigate path.
        /// </summary>
        private void AddLeftMenuItems()
        {
            var linearLayoutMenu = FindViewById<RecyclerView>(Resource.Id.nav_recycler_view_menu);
            if (Functions.IsPortrait(Resources))
            {
                var recyclerMenu = new MenuAdapter(linearLayoutMenu, async (menuItem, index) => {
                    _toNavigateLeftMenuItemModel = menuItem;
                    await Navigate(menuItem, index);
                });
                recyclerMenu.Add(ViewModel.LeftMenuTabs);
                linearLayoutMenu.SetAdapter(recyclerMenu);
                linearLayoutMenu.NestedScrollingEnabled = false;
                var layoutManager = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false) { AutoMeasureEnabled = true };
                linearLayoutMenu.SetLayoutManager(layoutManager);
            }
            else
            {
                var recyclerMenu = new ShortMenuAdapter(linearLayoutMenu, async (menuItem, index) =>
                {
                    ViewModel.LeftMenuSelectedItem = menuItem;
                    ViewModel.LeftMenuSelectedIndex = index;
                }, true);
                recyclerMenu.Add(ViewModel.LeftMenuTabs);
                linearLayoutMenu.SetAdapter(recyclerMenu);
                linearLayoutMenu.NestedScrollingEnabled = false;
                var layoutManager = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false) { AutoMeasureEnabled = true };
                linearLayoutMenu.SetLayoutManager(layoutManager);

                var linearLayoutMenu2 = FindViewById<RecyclerView>(Resource.Id.nav_recycler_view_configurations_menu);
                var recyclerMenu2 = new MenuAdapter(linearLayoutMenu2, async (menuItem, index) =>
                {
                    _toNavigateLeftMenuItemModel = menuItem;
                    await Navigate(menuItem, index);
                });
                recyclerMenu2.Add(ViewModel.LeftMenuTabs);
                linearLayoutMenu2.SetAdapter(recyclerMenu2);
                linearLayoutMenu2.NestedScrollingEnabled = false;
                var layoutManager2 = new LinearLayoutManager(this, LinearLayoutManager.Vertical, false) { AutoMeasureEnabled = true };
                linearLayoutMenu2.SetLayoutManager(layoutManager2);
            }
        }

        /// <summary>
        /// Writes the configuration title and description into the drawer header. It returns
        /// quietly if the header or title view cannot be found yet.
        /// </summary>
        private void UpdateTitle(UpdateTitleMessage message)
        {
            var backgroundContainer = _navigationView?.FindViewById(Resource.Id.nav_header);
            var titleTextView = backgroundContainer?.FindViewById<TextView>(Resource.Id.drawer_title_one);
            if (titleTextView == null)
                return;
            titleTextView.Text = message.ConfigurationTitle.Title;
            var descriptionTextView = backgroundContainer.FindViewById<TextView>(Resource.Id.drawer_title_two);
            descriptionTextView.Text = message.ConfigurationTitle.Description;
        }

        /// <summary>
        /// Portrait inflates a menu with both search and menu icons. Landscape inflates one with
        /// search only, so menu_icon_back exists only in portrait.
        /// </summary>
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            if (Functions.IsPortrait(Resources))
            {
                MenuInflater.Inflate(Resource.Menu.menuBack, menu);
                Functions.InitMenu(Resources, Theme, menu, PackageName);
                menu.FindItem(Resource.Id.search_icon_back).SetTitle(global::Application.Core.Resources.Resource.Search);
                menu.FindItem(Resource.Id.menu_icon_back).SetTitle(global::Application.Core.Resources.Resource.Menu);
            }
            else
            {
                MenuInflater.Inflate(Resource.Menu.menuBackLandscape, menu);
                Functions.InitMenu(Resources, Theme, menu, PackageName);
                menu.FindItem(Resource.Id.search_icon_back).SetTitle(global::Application.Core.Resources.Resource.Search);
            }

            return base.OnCreateOptionsMenu(menu);
        }

        /// <summary>
        /// The two checks are separate, and the base handler is always called as well.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item.ItemId == Resource.Id.menu_icon_back)
            {
                // Any open drawer is closed before the right (End) drawer opens, so both are never
                // open at once.
                DrawerLayout.CloseDrawers();
                DrawerLayout.OpenDrawer((int)GravityFlags.End);
            }
            if (item.ItemId == Resource.Id.search_icon_back)
            {
                Search();
            }
            return base.OnOptionsItemSelected(item);
        }

        private void Search()
        {
            ViewModel.StartSearching();
        }

        /// <summary>
        /// Does not navigate itself. It closes the drawers and records the item and index, and
        /// DrawerLayout_DrawerClosed applies them. It has no await, so it finishes synchronously.
        /// </summary>
        public async Task Navigate(MenuItemBaseModel menuItemModel, int index)
        {
            DrawerLayout.CloseDrawers();
            _currentMenuItemModel = menuItemModel;
            _currentMenuItemIndex = index;
        }

        /// <summary>
        /// Fires when either drawer closes, including when Back closes one, in which case nothing
        /// may be pending. A pending right-menu item wins over a left-menu one. For a left tap, a
        /// MenuNodeModel opens a dialog. Any other item with content becomes the selected item and
        /// index.
        /// </summary>
        private void DrawerLayout_DrawerClosed(object sender, DrawerClosedEventArgs e)
        {
            // Clears stacked fragments first so the new content or dialog shows over the main
            // screen.
            while (SupportFragmentManager.BackStackEntryCount > 0)
            {
                SupportFragmentManager.PopBackStackImmediate();
            }
            if (_toNavigateRightMenuItemModel != null)
            {
                ViewModel.SetContentCommand(_toNavigateRightMenuItemModel);
                _toNavigateRightMenuItemModel = null;
            }
            else if (_toNavigateLeftMenuItemModel != null)
            {
                if (_currentMenuItemModel is MenuNodeModel menuNode)
                {
                    ViewModel.ShowDialogCommand(_currentMenuItemModel);
                    _toNavigateLeftMenuItemModel = null;
                }
                else
                {
                    if (_currentMenuItemModel?.Content != null)
                    {
                        ViewModel.LeftMenuSelectedItem = _currentMenuItemModel;
                        ViewModel.LeftMenuSelectedIndex = _currentMenuItemIndex;
                        _currentMenuItemModel = null;
                    }
                }
            }
        }

        /// <summary>
        /// Click handler for the toolbar navigation button. It closes any open drawer and then
        /// opens the drawer holding _navigationView.
        /// </summary>
        public void OnClick(View view)
        {
            DrawerLayout.CloseDrawers();
            DrawerLayout.OpenDrawer(_navigationView);
        }
    }
}
