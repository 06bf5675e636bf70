using System;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Application.Core.DataContext;
using Application.Core.Domain.Device;
using Application.Core.Domain.MemoryMap;
using Application.Core.Domain.MemoryMap.Parameters.TALROLOR;
using Application.Core.Models;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.Models.MenuModels;
using Application.Core.MvvmApp.Utils;
using Application.Core.Domain.Localization;
using VALNOTEC.Config.Two.Android.Services;
using VALNOTEC.Config.Two.Core.Models;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Services;
using MvvmCross;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Plugin.Messenger;
using VALNOTEC.Config.Two.Android.Models;
using VALNOTEC.Config.Two.Android.ViewModels;
using VALNOTEC.Config.Two.Android.Views;
using VALNOTEC.Config.Two.Core.Services.ConfigurationService;
using VALNOTEC.Config.Two.Core.ViewModels;
using VALNOTEC.Config.Two.Core.ViewModels.ConfigurationViewModels;
using Xunit;
using Resource = Application.Core.Resources.Resource;
using AndroidResource = VALNOTEC.Config.Two.Android.Resource;
using AppConfigurationAndroid = VALNOTEC.Config.Two.Android.Models.VALNOTEC.Config.Two.Android.Models.AppConfigurationAndroid;

namespace VALNOTEC.Config.Two.Tests
{
    /// <summary>
    /// The jobs that need no device, run on the started app through the
    /// right menu, the views' calls and the dialogs the app shows, as a user would.
    /// </summary>
    [Collection("App")]
    public class OfflineJobsTests
    {
        private readonly AppFixture _app;

        public OfflineJobsTests(AppFixture app)
        {
            _app = app;
            // Each job starts on the main screen: whatever an earlier job left open is closed, as Back would.
            while (MvxAndroidActivityStack.Top is Activity top && top != app.MainView)
            {
                top.Finish();
            }
        }

        private MainView MainView => (MainView)_app.MainView;

        private MainViewModel Main => (MainViewModel)MainView.ViewModel;

        private static IDataContext Context => Mvx.IoCProvider.Resolve<IDataContext>();

        // A1: the first start's own call (no device picked) loads the blank TALROLOR 300W silently; the New
        // dialog offers only the supported models.
        [Fact]
        public void FirstStartConfigurationIsTheTalrolor300W()
        {
            var newConfiguration = RightMenu<NewConfigurationViewModel>();
            var snackbars = new List<string>();
            using var token = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<SnackBarMessage>(
                m => snackbars.Add(m.SnackBarMessageModel.Message), MvxReference.Strong);

            newConfiguration.NewConfigurationCommand(null);

            Assert.Equal(DeviceType.TALROLOR300W, Context.CurrentContext.Type);
            Assert.Equal(DeviceType.TALROLOR300W, Context.ObservableDevice.Type);
            Assert.Empty(snackbars);
            Assert.Equal(new[] { DeviceType.TALROLOR200NB, DeviceType.TALROLOR230NWB, DeviceType.TALROLOR300W }.OrderBy(t => t),
                newConfiguration.ControlPanels.Select(d => d.Type).OrderBy(t => t));
            Assert.Equal(new[] { DeviceType.EPX400XC, DeviceType.LX20B }.OrderBy(t => t), newConfiguration.Transmitters.Select(d => d.Type).OrderBy(t => t));
        }

        // A1: each supported control panel and transmitter picked in the New dialog becomes the current configuration, with its left
        // menu, the title "New" and the "created" snackbar.
        [Theory]
        [InlineData(DeviceType.TALROLOR200NB)]
        [InlineData(DeviceType.TALROLOR230NWB)]
        [InlineData(DeviceType.TALROLOR300W)]
        [InlineData(DeviceType.EPX400XC)]
        [InlineData(DeviceType.LX20B)]
        public void NewConfigurationOfEachSupportedType(DeviceType type)
        {
            var snackbars = new List<string>();
            using var token = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<SnackBarMessage>(
                m => snackbars.Add(m.SnackBarMessageModel.Message), MvxReference.Strong);

            NewConfiguration(type);

            Assert.Equal(type, Context.ObservableDevice.Type);
            Assert.Equal(Resource.New2, Main.ConfigurationTitle.Description);
            Assert.Equal(MenuItemType.Summary, ((MenuItemModel)Main.LeftMenuSelectedItem).Type);
            var created = Assert.Single(snackbars);
            Assert.StartsWith(Resource.ConfigurationCreationSuccessTemplate.Split('{')[0], created);
        }

        // A3: an .emi file with its own service code opens only with that code (a wrong one keeps the app's code
        // dialog open with its error; closing the dialog loads nothing); a .cmi opens without a code.
        [Fact]
        public async Task OpenEmiWithItsCodeAndCmi()
        {
            // A TALROLOR 200NB with service code 4321, saved as the user saves it.
            NewConfiguration(DeviceType.TALROLOR200NB);
            var settingsTab = Main.LeftMenuTabs.OfType<MenuItemModel>().Single(i => i.Content is ControlPanelSettingsViewModel);
            Main.LeftMenuSelectedItem = settingsTab;
            var settings = WaitForShown<ControlPanelSettingsViewModel>();
            // The page writes its edits when the next page opens, once the app has queued it as the open one.
            EditingJobsTests.WaitOpened(Main, settings);
            settings.AccessAndAuthorizationGroup.Items.OfType<PasswordTextListItemModel>()
                .Single(i => i.Text == Resource.ServiceCode).Value = "4321";
            Main.LeftMenuSelectedItem = Main.LeftMenuTabs.OfType<MenuItemModel>().Single(i => i.Type == MenuItemType.Summary);
            var memoryMap = Mvx.IoCProvider.Resolve<IMemoryMapService>();
            WaitFor(() => memoryMap.GetParam<TalrolorServiceCode>(Context.CurrentContext.Config).Value == "4321", "the edited code in the configuration");
            var emi = SaveAs("a3-source", false);
            var cmi = SaveAs("a3-source", true);
            NewConfiguration(DeviceType.TALROLOR230NWB);

            var open = ShowFromRightMenu<OpenConfigurationAndroidViewModel>();
            var openView = WaitForTop<OpenConfigurationView>();
            _app.Import(openView, AndroidResource.Id.import, "a3-protected.emi", emi);
            WaitFor(() => open.ConfigurationFiles.Any(f => f.FileName == "a3-protected.emi"), "the .emi imported");
            _app.Import(openView, AndroidResource.Id.import, "a3-plain.cmi", cmi);
            WaitFor(() => open.ConfigurationFiles.Any(f => f.FileName == "a3-plain.cmi"), "the .cmi imported");
            var emiFile = open.ConfigurationFiles.Last(f => f.FileName == "a3-protected.emi");
            var cmiFile = open.ConfigurationFiles.Last(f => f.FileName == "a3-plain.cmi");

            // Wrong code: the dialog stays with its error; closed without a code, nothing is loaded.
            var rows = openView.FindViewById<AndroidX.RecyclerView.Widget.RecyclerView>(AndroidResource.Id.fileList);
            AppFixture.Tap(rows.FindViewHolderForAdapterPosition(open.ConfigurationFiles.IndexOf(emiFile)).ItemView);
            var access = WaitForShown<AccessToEmiFileDialogViewModel>();
            access.PasswordGroup.OfType<PasswordTextListItemModel>().Single().Value = "9999";
            access.OpenCommand();
            Assert.True(access.ErrorVisible);
            Assert.Same(access, Shown<AccessToEmiFileDialogViewModel>());
            await access.CloseCommand(null);
            WaitFor(() => Shown<AccessToEmiFileDialogViewModel>() == null, "the code dialog closes");
            Assert.Equal(DeviceType.TALROLOR230NWB, Context.CurrentContext.Type);

            // Right code: the file opens as the current configuration, titled by its name.
            open.Open(emiFile);
            access = WaitForShown<AccessToEmiFileDialogViewModel>();
            access.PasswordGroup.OfType<PasswordTextListItemModel>().Single().Value = "4321";
            access.OpenCommand();
            WaitFor(() => Context.CurrentContext.Type == DeviceType.TALROLOR200NB, "the .emi opens");
            Assert.Equal("4321", memoryMap.GetParam<TalrolorServiceCode>(Context.CurrentContext.Config).Value);
            WaitFor(() => Main.ConfigurationTitle?.Description == "a3-protected", "the title names the file");

            // A .cmi (memory map) opens without a code.
            NewConfiguration(DeviceType.TALROLOR230NWB);
            open = ShowFromRightMenu<OpenConfigurationAndroidViewModel>();
            open.Open(cmiFile);
            WaitFor(() => Context.CurrentContext.Type == DeviceType.TALROLOR200NB, "the .cmi opens");
            WaitFor(() => Main.ConfigurationTitle?.Description == "a3-plain", "the title names the .cmi");
        }

        // A4: a field that does not validate stops the save and selects its tab; once mended, the configuration
        // is saved as .emi and, with the advanced option, as .cmi, and each file opens as the same model.
        [Fact]
        public void SaveAsEmiAndCmiAfterValidation()
        {
            NewConfiguration(DeviceType.TALROLOR230NWB);
            var eventsTab = Main.LeftMenuTabs.OfType<MenuItemModel>().Single(i => i.Content is EventsModifiersViewModel);
            var systemAccount = ((EventsModifiersViewModel)eventsTab.Content).ContactIdGroup.Items.OfType<CheckableListItemModel>().First();
            systemAccount.Checked = true;
            var accountNumber = systemAccount.Items.OfType<TextListItemModel>().First();
            accountNumber.Value = "XYZ";

            Main.SetContentCommand(RightMenuItem<ISaveConfigurationViewModel>());
            WaitFor(() => Main.LeftMenuSelectedItem == eventsTab, "the tab with the wrong field is selected");
            Assert.Null(Shown<SaveConfigurationAndroidViewModel>());

            accountNumber.Value = "12AB";
            var emi = SaveAs("a4-saved", false);
            Assert.Equal(DeviceType.TALROLOR230NWB, Mvx.IoCProvider.Resolve<IEmiService>().Deserialize(emi).DeviceType);
            Assert.Equal("a4-saved", Main.ConfigurationTitle.Description);

            var cmi = SaveAs("a4-saved", true);
            var map = Mvx.IoCProvider.Resolve<IMemoryMapService>().Deserialize(cmi, true, DeviceType.None);
            Assert.Equal(DeviceType.TALROLOR230NWB, Mvx.IoCProvider.Resolve<IDeviceService>().CreateNewDevice(map, false).Type);

            var listed = ((AppConfigurationAndroid)Mvx.IoCProvider.Resolve<IAppConfigurationService>().GetConfiguration()).ConfigurationFiles;
            Assert.Contains(listed, f => f.FileName == "a4-saved.emi");
            Assert.Contains(listed, f => f.FileName == "a4-saved.cmi");
        }

        // A2: a TALROLOR 230NWB .emi picked in the migration view becomes a TALROLOR 300W configuration after the
        // "migrated" dialog.
        [Fact]
        public void MigrateSavedConfigurationIntoAnotherModel()
        {
            NewConfiguration(DeviceType.TALROLOR230NWB);
            var source = SaveAs("a2-saved", false);

            RightMenu<NewConfigurationViewModel>().MigrateCommand();
            var migration = (MigrationAndroidViewModel)((IMvxAndroidView)WaitForTop<MigrationAndroidView>()).ViewModel;
            // The picked file as the view hands it on: its display name and its bytes.
            migration.ImportConfiguration("a2-source.emi", source);
            Assert.Contains(migration.ConfigurationFiles, f => f.FileName == "a2-source.emi");

            migration.Open(migration.ConfigurationFiles.Last(f => f.FileName == "a2-source.emi"));
            Assert.Equal(DeviceType.TALROLOR230NWB, migration.FromDevice.Type);
            var target = migration.Devices.Single(d => d.Type == DeviceType.TALROLOR300W);
            migration.SetTargetDeviceCommand(target);
            Assert.True(migration.CanMigrate);
            migration.MigrateCommand();

            var migrated = WaitForShown<ConfirmationDialogViewModel>();
            Assert.Contains("TALROLOR230NWB", migrated.Title);
            migrated.CancelCommand();
            WaitFor(() => Context.CurrentContext.Type == DeviceType.TALROLOR300W, "the migrated configuration is loaded");
            WaitFor(() => Shown<MigrationAndroidViewModel>() == null, "the migration view closes");
        }

        // A2 from a memory map: a TALROLOR 200NB .cmi (no EMI code) migrates into a TALROLOR 230NWB with its changed code;
        // Migration stays disabled until a file and a target are picked.
        [Fact]
        public void MigrateSavedCmiIntoAnotherModel()
        {
            NewConfiguration(DeviceType.TALROLOR200NB);
            Main.LeftMenuSelectedItem = Main.LeftMenuTabs.OfType<MenuItemModel>().Single(i => i.Content is ControlPanelSettingsViewModel);
            var settings = WaitForShown<ControlPanelSettingsViewModel>();
            // The page writes its edits when the next page opens, once the app has queued it as the open one.
            EditingJobsTests.WaitOpened(Main, settings);
            settings.AccessAndAuthorizationGroup.Items.OfType<PasswordTextListItemModel>()
                .Single(i => i.Text == Resource.ServiceCode).Value = "4321";
            Main.LeftMenuSelectedItem = Main.LeftMenuTabs.OfType<MenuItemModel>().Single(i => i.Type == MenuItemType.Summary);
            var memoryMap = Mvx.IoCProvider.Resolve<IMemoryMapService>();
            WaitFor(() => memoryMap.GetParam<TalrolorServiceCode>(Context.CurrentContext.Config).Value == "4321", "the edited code in the configuration");
            var source = SaveAs("a2-cmi", true);

            RightMenu<NewConfigurationViewModel>().MigrateCommand();
            var view = WaitForTop<MigrationAndroidView>();
            var migration = (MigrationAndroidViewModel)((IMvxAndroidView)view).ViewModel;
            var migrate = view.OptionsMenu.FindItem(AndroidResource.Id.migration_menu_item);
            Assert.False(migrate.IsEnabled);
            migration.ImportConfiguration("a2-source.cmi", source);
            migration.Open(migration.ConfigurationFiles.Last(f => f.FileName == "a2-source.cmi"));
            migration.SetTargetDeviceCommand(migration.Devices.Single(d => d.Type == DeviceType.TALROLOR230NWB));
            Assert.True(migrate.IsEnabled);
            view.OnOptionsItemSelected(migrate);

            WaitForShown<ConfirmationDialogViewModel>().CancelCommand();
            WaitFor(() => Context.CurrentContext.Type == DeviceType.TALROLOR230NWB, "the migrated configuration is loaded");
            Assert.Equal("4321", memoryMap.GetParam<TalrolorServiceCode>(Context.CurrentContext.Config).Value);
        }

        // A12: language and theme chosen in the settings are kept in SharedPreferences (as the next start reads
        // them); the new theme re-themes the main view at once, the language change warns that it needs a restart.
        [Fact]
        public void LanguageAndThemeAreSavedAndApplied()
        {
            var settings = ShowFromRightMenu<ApplicationSettingsAndroidViewModel>();
            var language = settings.GeneralOptionsGroup.Items.OfType<ComboBoxListItemModel>().Single(i => i.Text == Resource.Language);
            var theme = settings.GeneralOptionsGroup.Items.OfType<ComboBoxListItemModel>().Single(i => i.Text == Resource.ColorTheme);
            var previous = (Language)language.SelectedItem;
            var chosen = language.ComboBoxItems.Cast<Language>().First(l => l.Shortcut != previous.Shortcut);
            var snackbars = new List<string>();
            using var token = Mvx.IoCProvider.Resolve<IMvxMessenger>().Subscribe<SnackBarMessage>(
                m => snackbars.Add(m.SnackBarMessageModel.Message), MvxReference.Strong);
            try
            {
                language.SelectedItem = chosen;
                theme.SelectedItem = ThemeColor.Dark;
                settings.SaveConfigurationCommand();
                WaitFor(() => Shown<ApplicationSettingsAndroidViewModel>() == null, "the settings close");

                var stored = (AppConfigurationAndroid)new AppConfigurationAndroidService(new MvxMessengerHub(), new JsonSerializeService()).GetConfiguration();
                Assert.Equal(chosen.Shortcut, stored.LanguageShortcut);
                Assert.Equal(ThemeColor.Dark, stored.Theme);
                Assert.Contains(Directory.GetFiles(Path.Combine(_app.Home, "shared_prefs")), f => File.ReadAllText(f).Contains(chosen.Shortcut));
                Assert.Equal(AndroidResource.Style.SplashThemeOrange, MainView.ThemeResId);
                Assert.Contains(Resource.InfoChangesLanguage, snackbars);
            }
            finally
            {
                settings = ShowFromRightMenu<ApplicationSettingsAndroidViewModel>();
                language.SelectedItem = language.ComboBoxItems.Cast<Language>().Single(l => l.Shortcut == previous.Shortcut);
                theme.SelectedItem = ThemeColor.Light;
                settings.SaveConfigurationCommand();
                WaitFor(() => Shown<ApplicationSettingsAndroidViewModel>() == null, "the settings close");
            }
            Assert.Equal(AndroidResource.Style.SplashTheme, MainView.ThemeResId);
        }

        // A13: the Info screen shows the app's name, and its view model the installed version.
        [Fact]
        public void InfoShowsNameAndVersion()
        {
            var info = ShowFromRightMenu<InfoViewModel>();
            var view = WaitForTop<InfoView>();

            Assert.Contains(VALNOTEC.Config.Two.Core.Utils.Constants.AppName, AndroidHost.Program.Describe(view));
            var context = global::Android.App.Application.Context;
            Assert.Equal(context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName, info.Version);
        }

        // A16: the update check answers "no update": at start and in the Info dialog nothing is offered.
        [Fact]
        public void UpdateCheckAnswersNoUpdate()
        {
            var update = Mvx.IoCProvider.Resolve<IUpdateService>();
            Assert.IsType<UpdateAndroidService>(update);
            Assert.False(update.IsNewerVersionAvailable(true));

            Thread.Sleep(1200); // the start's and the Info dialog's checks run one second after they begin
            Assert.Null(RightMenu<InfoViewModel>().AvailableVersion);
            Assert.Null(Shown<NewApplicationVersionDialogViewModel>());
        }

        // A15: the main view's search finds a setting by its name, and picking it opens the setting's tab.
        [Fact]
        public void SearchFindsASettingAndNavigatesToIt()
        {
            NewConfiguration(DeviceType.TALROLOR230NWB);
            MainView.OnOptionsItemSelected(MainView.OptionsMenu.FindItem(AndroidResource.Id.search_icon_back));
            var search = WaitForShown<SearchViewModel>();

            WaitForTop<SearchView>().FindViewById<global::Android.Widget.EditText>(AndroidResource.Id.searchbar).Text = Resource.ServiceCode;
            var found = search.SearchedElementsGroups.SelectMany(g => g.SearchedElements).First(e => e.ViewModel is ControlPanelSettingsViewModel);
            search.NavigateToSelectedItemCommand(found);

            WaitFor(() => (Main.LeftMenuSelectedItem as MenuItemModel)?.Content is ControlPanelSettingsViewModel, "the setting's tab is selected");
            WaitFor(() => SearchAssistant.SearchedElement == found, "the setting is the searched element");
            WaitFor(() => Shown<SearchViewModel>() == null, "the search closes");
        }

        private void NewConfiguration(DeviceType type)
        {
            var newConfiguration = RightMenu<NewConfigurationViewModel>();
            newConfiguration.NewConfigurationCommand(newConfiguration.ControlPanels.Concat(newConfiguration.Transmitters).Single(d => d.Type == type));
            WaitFor(() => Context.CurrentContext?.Type == type && Main.LeftMenuTabs != null, "the new configuration");
        }

        // The Save dialog from the right menu, filled in on its views (name typed; for a .cmi, Advanced and the type picked)
        // and confirmed with its Save item (tapped again while the app ignores a tap too soon after another); the file's content.
        private byte[] SaveAs(string name, bool cmi)
        {
            var save = ShowFromRightMenu<SaveConfigurationAndroidViewModel>();
            var view = WaitForTop<SaveConfigurationView>();
            view.FindViewById<global::Android.Widget.EditText>(AndroidResource.Id.activity_save_configuration_field_file_name).Text = name;
            if (save.IsAdvancedOptions != cmi)
            {
                view.FindViewById(AndroidResource.Id.activity_new_configuration_advanced_eta2ss_title).PerformClick();
            }
            if (cmi)
            {
                var type = view.FindViewById<MvvmCross.Droid.Support.V7.AppCompat.Widget.MvxAppCompatSpinner>(AndroidResource.Id.ComboBox);
                type.SetSelection(type.ItemsSource.Cast<FileExtension>().ToList().IndexOf(FileExtension.Cmi));
            }
            WaitFor(() =>
            {
                AppFixture.Tap(view, AndroidResource.Id.item_save);
                return Shown<SaveConfigurationAndroidViewModel>() == null;
            }, "the save dialog closes");
            return Mvx.IoCProvider.Resolve<IFileService>().LoadBinaryFile($"Configurations/{name}.{(cmi ? "cmi" : "emi")}");
        }

        private MenuItemModel RightMenuItem<T>()
        {
            return Main.RightMenuTabs.OfType<MenuItemModel>().First(i => i.Content is T);
        }

        private T RightMenu<T>() where T : class
        {
            return (T)(object)RightMenuItem<T>().Content;
        }

        // The right-menu choice as the main view hands it to its view model, and the view model it shows.
        private T ShowFromRightMenu<T>() where T : class
        {
            Main.SetContentCommand(RightMenuItem<T>());
            return WaitForShown<T>();
        }

        // A view model the presenter shows: in an activity of the task or in a fragment (dialog) of one.
        private static T Shown<T>() where T : class
        {
            foreach (var activity in MvxAndroidActivityStack.Activities.Reverse())
            {
                if (activity is IMvxAndroidView view && view.ViewModel is T viewModel && !activity.IsFinishing)
                {
                    return viewModel;
                }
                if (activity is AndroidX.Fragment.App.FragmentActivity fragmentActivity)
                {
                    var shown = fragmentActivity.SupportFragmentManager.Fragments.OfType<IMvxAndroidView>().Select(f => f.ViewModel).OfType<T>().LastOrDefault();
                    if (shown != null)
                    {
                        return shown;
                    }
                }
            }
            return null;
        }

        private static T WaitForShown<T>() where T : class
        {
            T shown = null;
            WaitFor(() => (shown = Shown<T>()) != null, typeof(T).Name + " shown");
            return shown;
        }

        private static Activity WaitForTop<T>() where T : Activity
        {
            WaitFor(() => MvxAndroidActivityStack.Top is T, typeof(T).Name + " on top");
            return MvxAndroidActivityStack.Top;
        }

        private static void WaitFor(Func<bool> condition, string what)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.Elapsed > TimeSpan.FromSeconds(10))
                {
                    throw new TimeoutException("Waited in vain for " + what);
                }
                Thread.Sleep(20);
            }
        }
    }
}
