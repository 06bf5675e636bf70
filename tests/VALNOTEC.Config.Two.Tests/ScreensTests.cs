/*
 * Covers three things: the services Setup registers, the screens opened from both menus, and the
 * monitor refused over an OSM server connection. Every test runs against the shared app through
 * the "App" collection. Each one ends back on the main view so the next test starts there.
 * Right-menu choices are checked as activities on MvxAndroidActivityStack, and left-menu choices
 * as fragments inside the main view. The OSM test changes the saved connection configuration and
 * puts it back in a finally block. The helpers poll in 100 ms steps because the presenter shows
 * views asynchronously.
 */
using System.Linq;
using System.Threading;
using Android.App;
using Application.Core.Domain.Connection;
using Application.Core.Interfaces;
using Application.Core.Interfaces.SerialPort;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Models.MenuModels;
using Application.Core.MvvmApp.Services;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Services;
using AndroidX.Fragment.App;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Services;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Android.ViewModels;
using VALNOTEC.Config.Two.Android.Views;
using VALNOTEC.Config.Two.Core.Models;
using VALNOTEC.Config.Two.Core.ViewModels;
using Xunit;
using CoreResource = Application.Core.Resources.Resource;
using Resource = VALNOTEC.Config.Two.Android.Resource;

namespace VALNOTEC.Config.Two.Tests
{
    /// <summary>
    /// Setup's Android services, the screens the menus open, and the monitor refused over OSM.
    /// </summary>
    [Collection("App")]
    public class ScreensTests
    {
        private readonly AppFixture _app;

        public ScreensTests(AppFixture app)
        {
            _app = app;
        }

        /// <summary>
        /// Read anew on each use from the fixture's main view.
        /// </summary>
        private MainViewModel Main => (MainViewModel)((MainView)_app.MainView).ViewModel;

        [Fact]
        public void SetupResolvesTheAndroidServices()
        {
            // Each assertion checks the concrete class the container hands out, not merely that
            // something is registered.
            var ioc = Mvx.IoCProvider;
            Assert.IsType<FileAndroidService>(ioc.Resolve<IFileService>());
            Assert.IsType<AppConfigurationAndroidService>(ioc.Resolve<IAppConfigurationService>());
            Assert.IsType<SerialPortAdapter>(ioc.Resolve<ISerialPortAdapter>());
            // One adapter class serves both the plain and the information serial port interfaces.
            Assert.IsType<SerialPortAdapter>(ioc.Resolve<IInformationSerialPortAdapter>());
            Assert.IsType<SerialPortChecker>(ioc.Resolve<ISerialPortChecker>());
            Assert.IsType<AndroidApplicationContext>(ioc.Resolve<IAndroidApplicationContext>());
            Assert.IsType<ColorAndroidService>(ioc.Resolve<IColorService>());
            Assert.IsType<LanguageAndroidService>(ioc.Resolve<ILanguageService>());
            Assert.IsType<ApplicationAndroidService>(ioc.Resolve<IApplicationService>());
            Assert.IsType<AssetsAndroidService>(ioc.Resolve<IAssetsService>());
            Assert.IsType<UpdateAndroidService>(ioc.Resolve<IUpdateService>());
            Assert.IsType<LoggerAndroidService>(ioc.Resolve<ILoggerService>());
        }

        [Fact]
        public void ScreensOfBothMenusOpen()
        {
            // Right menu: each choice opens its screen as an activity over the main view.
            var connections = OpenFromRightMenu<ConnectionSettingsMobileView>(i => i.Content is IConnectionSettingsViewModel);
            Assert.NotNull(connections.FindViewById(Resource.Id.connectionTypes));
            Assert.NotNull(connections.FindViewById(Resource.Id.smallToolbarButtonsLayout));
            // Describe gives the screen's text; the screen title must appear in it.
            Assert.Contains(CoreResource.ConnectionSettings, AndroidHost.Program.Describe(connections));
            // The toolbar's Home item closes the activity and returns to the main view.
            connections.PerformOptionsItemSelected(global::Android.Resource.Id.Home);

            var settings = OpenFromRightMenu<ApplicationSettingsView>(i => i.Content is IApplicationSettingsViewModel);
            Assert.NotNull(settings.FindViewById(Resource.Id.basicSettingsItemsList));
            Assert.Contains(CoreResource.RegionalSettings, AndroidHost.Program.Describe(settings));
            settings.PerformOptionsItemSelected(global::Android.Resource.Id.Home);

            var info = OpenFromRightMenu<InfoView>(i => i.Content is InfoViewModel);
            Assert.NotNull(info.FindViewById(Resource.Id.infoViewImage));
            Assert.NotNull(info.FindViewById(Resource.Id.supportPhoneNumber));
            Assert.Contains(CoreResource.ReportAnIssue, AndroidHost.Program.Describe(info));
            info.PerformOptionsItemSelected(global::Android.Resource.Id.Home);
            // After the three screens are closed, the main view must be on top again.
            Assert.Same(_app.MainView, MvxAndroidActivityStack.Top);

            // Left menu: an area is put into the main view as a fragment.
            var partitionsItem = Main.LeftMenuTabs.OfType<MenuItemModel>().Single(i => i.Type == MenuItemType.Partitions);
            TapLeftMenu(partitionsItem);
            // The area must be a fragment in one of the activities, bound to the item's own view
            // model.
            var partitions = Assert.IsType<PartitionsView>(Shown(partitionsItem.Content));
            Assert.NotNull(partitions.View);
            Assert.NotNull(partitions.View.FindViewById(Resource.Id.fragment_partitions_list));
            Assert.NotNull(partitions.View.FindViewById(Resource.Id.standard_buttons_layout));
            Assert.Contains(CoreResource.Partitions, AndroidHost.Program.Describe(_app.MainView));

            // Selects Summary again; StartTests expects "Summary" on the main screen.
            Main.LeftMenuSelectedItem = Main.LeftMenuTabs.OfType<MenuItemModel>().Single(i => i.Type == MenuItemType.Summary);
        }

        [Fact]
        public async System.Threading.Tasks.Task MonitorIsRefusedOverOsmConnection()
        {
            var configurationService = Mvx.IoCProvider.Resolve<IAppConfigurationService>();
            var configuration = (AppConfigurationBase)configurationService.GetConfiguration();
            // Saved so that the finally block can restore the selected connection.
            var (type, id) = (configuration.ConnectionType, configuration.ConnectionId);
            // The user adds an OSM server connection in Connection settings and saves it as the selected one.
            var settingsView = OpenFromRightMenu<ConnectionSettingsMobileView>(i => i.Content is IConnectionSettingsViewModel);
            var settings = settingsView.ViewModel;
            try
            {
                settings.AddConnectionCommand();
                var addView = Assert.IsType<AddConnectionMobileView>(MvxAndroidActivityStack.Top);
                var add = addView.ViewModel;
                // Visible text fields in display order; the first is the name, which the finally
                // block looks up as "Relay". Indexing fails if fewer than four are visible.
                var fields = add.ConnectionDefinitionGroup.OfType<TextListItemModel>().Where(f => f.IsVisible).ToList();
                fields[0].Value = "Relay";
                fields[1].Value = "127.0.0.1";
                fields[2].Value = "47000";
                fields[3].Value = "service-desk";
                addView.OnOptionsItemSelected(addView.OptionsMenu.FindItem(Resource.Id.buttonAdd));
                // Waits up to 5 s for the new OSM server connection to become the selected one.
                for (var i = 0; i < 50 && !settings.ConnectionsGroup.Any(c => c.IsSelected && c.Type == ConnectionType.OsmServer); i++)
                    Thread.Sleep(100);
                Assert.Contains(settings.ConnectionsGroup, c => c.IsSelected && c.Type == ConnectionType.OsmServer);
                settingsView.PerformOptionsItemSelected(global::Android.Resource.Id.Home);
                // After Home, the configuration service reports OsmServer, so the choice was
                // saved.
                Assert.Equal(ConnectionType.OsmServer, configurationService.GetConnectionType());

                var monitor = OpenFromRightMenu<ControlPanelView>(i => i.Content is ControlPanelViewModel);
                // The refusal comes as a dialog, which FindShown polls for up to 5 s.
                var dialog = FindShown<InfoDialogViewModel>();
                Assert.NotNull(dialog);
                Assert.True(dialog.IsError);
                Assert.Equal(CoreResource.MonitorOsmServerConnectionNotSupported, dialog.InfoMessage);
                // The monitor must not have started a connection.
                Assert.False(monitor.ViewModel.IsConnectionStarted);

                // Closes the dialog before leaving, so no dialog stays open for later tests.
                await dialog.CloseCommand();
                monitor.PerformOptionsItemSelected(global::Android.Resource.Id.Home);
            }
            finally
            {
                // The connection is removed again and the previous choice restored for the other tests.
                var added = settings.ConnectionsGroup.FirstOrDefault(c => c.Name == "Relay");
                // Removes the connection only if it got as far as the settings list.
                if (added != null)
                    await settings.RemoveConnectionCommand(added, false);
                // Any "Relay" entry is also dropped from the configuration itself, and the saved
                // type and id are put back before saving.
                configuration.OsmConnections = configuration.OsmConnections.Where(c => c.Name != "Relay").ToList();
                configuration.ConnectionType = type;
                configuration.ConnectionId = id;
                configurationService.SaveConfiguration();
            }
        }

        /// <summary>
        /// Chooses a right-menu item as MainView does (SetContentCommand) and returns the activity the presenter opened.
        /// </summary>
        private T OpenFromRightMenu<T>(System.Func<MenuItemModel, bool> which) where T : Activity
        {
            // Single throws if the predicate matches no item or more than one.
            var item = Main.RightMenuTabs.OfType<MenuItemModel>().Single(which);
            Main.SetContentCommand(item);
            var view = Assert.IsType<T>(MvxAndroidActivityStack.Top);
            // The identity check proves the presenter bound the very view model the menu item
            // holds.
            Assert.Same(item.Content, ((IMvxAndroidView)view).ViewModel);
            return view;
        }

        /// <summary>
        /// Opens the left drawer (the toolbar's navigation button) and taps the item's row, as the user does; the
        /// choice is applied once the drawer has closed.
        /// </summary>
        private void TapLeftMenu(MenuItemBaseModel item)
        {
            var mainView = (MainView)_app.MainView;
            // Opens the drawer the way the toolbar's navigation button does.
            mainView.FindViewById<AndroidX.AppCompat.Widget.Toolbar>(Resource.Id.toolbar).PerformNavigationClick();
            var rows = mainView.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(Resource.Id.nav_recycler_view_menu);
            // The row index is the item's index in LeftMenuTabs. The row must be laid out, since
            // RecyclerView gives null for a position with no view holder.
            AppFixture.Tap(rows.FindViewHolderForAdapterPosition(Main.LeftMenuTabs.IndexOf(item)).ItemView);
            // Returns after 5 s even if the selection never changed; the caller's assertions then
            // fail.
            for (var i = 0; i < 50 && Main.LeftMenuSelectedItem != item; i++)
                Thread.Sleep(100);
        }

        /// <summary>
        /// Searches the fragments of every fragment activity on the stack. The last one whose view
        /// model is the same reference wins; if there is none, null is returned.
        /// </summary>
        private static Fragment Shown(object viewModel)
        {
            return MvxAndroidActivityStack.Activities.OfType<FragmentActivity>()
                .SelectMany(a => a.SupportFragmentManager.Fragments)
                .LastOrDefault(f => (f as IMvxAndroidView)?.ViewModel == viewModel);
        }

        /// <summary>
        /// The view model of a shown dialog fragment or activity, as the user sees it on top.
        /// </summary>
        private static T FindShown<T>() where T : class, IMvxViewModel
        {
            // Up to 50 tries 100 ms apart, so about 5 s.
            for (var i = 0; i < 50; i++)
            {
                // For each activity, its own view model comes first and then its fragments' view
                // models. The last match of type T in that order is taken.
                var shown = MvxAndroidActivityStack.Activities.OfType<FragmentActivity>()
                    .SelectMany(a => a.SupportFragmentManager.Fragments.OfType<IMvxAndroidView>().Select(f => f.ViewModel)
                        .Prepend((a as IMvxAndroidView)?.ViewModel))
                    .OfType<T>().LastOrDefault();
                if (shown != null)
                    return shown;
                Thread.Sleep(100);
            }
            // Null after about 5 s lets the caller assert on it.
            return null;
        }
    }
}
