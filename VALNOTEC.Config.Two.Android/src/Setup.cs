/*
 * Sets up the MvvmCross Android application by overriding the startup hooks the framework calls.
 * The constructor loads the stored app configuration and sets the UI language before the framework
 * builds the IoC container. The configuration service created there is held in a field and handed
 * to the container, so later lookups get that same instance. InitializeIoC maps core interfaces to
 * Android services and view models. Value converters are added only once the converter registry
 * exists, and NLog console logging is configured just before the core App is created.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SyviZo.FastScrollRecyclerViewLib;
using MvvmCross;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using VALNOTEC.Config.Two.Core;
using VALNOTEC.Config.Two.Core.ViewModels;
using VALNOTEC.Config.Two.Core.ViewModels.AddConnectionViewModels;
using VALNOTEC.Config.Two.Core.ViewModels.ConfigurationViewModels;
using VALNOTEC.Config.Two.Android.ApplicationContext;
using VALNOTEC.Config.Two.Android.Hints;
using VALNOTEC.Config.Two.Android.Models.VALNOTEC.Config.Two.Android.Models;
using VALNOTEC.Config.Two.Android.Services;
using VALNOTEC.Config.Two.Android.SpecialBinding;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Android.Views;
using VALNOTEC.Config.Two.Android.ViewModels;
using NLog;
using Application.Core.Interfaces;
using Application.Core.Interfaces.SerialPort;
using Application.Core.MvvmApp.Converters;
using Application.Core.MvvmApp.Services;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Services;

namespace VALNOTEC.Config.Two.Android
{
    /// <summary>
    /// Android setup class
    /// </summary> 
    public class Setup : MvxAppCompatSetup<Core.App>
    {
        /// <summary>
        /// Filled in the constructor and read later by the IoC factory lambda, so it is set before
        /// anything can resolve IAppConfigurationService.
        /// </summary>
        private IAppConfigurationService _appConfigurationService;
        
        public Setup()
        {
            // Runs when Setup is constructed, ahead of the framework's IoC initialisation, so the
            // field is already filled when InitializeIoC registers it.
            InitializeAppConfiguration();
        }
        
        /// <summary>
        /// Adds the assemblies holding the library widget classes used in the layouts to the base
        /// list, so MvvmCross can resolve those class names when it inflates views. A new list is
        /// built on each read.
        /// </summary>
        protected override IEnumerable<Assembly> AndroidViewAssemblies => new List<Assembly>(base.AndroidViewAssemblies) 
        { 
            typeof(FastScrollRecyclerView).Assembly,
            typeof(AndroidX.AppCompat.Widget.FitWindowsFrameLayout).Assembly,
            typeof(AndroidX.AppCompat.Widget.FitWindowsLinearLayout).Assembly,
            typeof(Google.Android.Material.Snackbar.Snackbar.SnackbarLayout).Assembly,
            typeof(Google.Android.Material.AppBar.AppBarLayout).Assembly,
            typeof(Google.Android.Material.Navigation.NavigationView).Assembly,
            typeof(AndroidX.CoordinatorLayout.Widget.CoordinatorLayout).Assembly,
            typeof(Google.Android.Material.FloatingActionButton.FloatingActionButton).Assembly,
            typeof(AndroidX.AppCompat.Widget.Toolbar).Assembly,
            typeof(AndroidX.DrawerLayout.Widget.DrawerLayout).Assembly,
            typeof(AndroidX.ViewPager.Widget.ViewPager).Assembly,
            typeof(MvxRecyclerView).Assembly,
            typeof(MvxSwipeRefreshLayout).Assembly,
            typeof(AndroidX.AppCompat.Widget.DialogTitle).Assembly,
            typeof(AndroidX.AppCompat.Widget.AlertDialogLayout).Assembly,
            typeof(AndroidX.CardView.Widget.CardView).Assembly,
            typeof(AndroidX.AppCompat.Widget.ButtonBarLayout).Assembly
        };


        protected override IMvxApplication CreateApp()
        {
            // Logging is configured before the core App is constructed, so anything the App logs
            // goes to the console target.
            InitializeNLog();
            return new Core.App();
        }
        public override IEnumerable<Assembly> GetViewModelAssemblies()
        {
            var assemblies = new List<Assembly>();
            assemblies.AddRange(base.GetViewModelAssemblies());
            // Adds the assembly that holds the Android-specific view models, so MvvmCross looks in
            // it as well as in the base assemblies.
            assemblies.Add(typeof(ThemeEditorAndroidViewModel).Assembly);
            return assemblies.ToArray();
        }
        
        protected override MvvmCross.Platforms.Android.Presenters.IMvxAndroidViewPresenter CreateViewPresenter()
        {
            var presenter =  new MvxAppCompatViewPresenter(AndroidViewAssemblies);
            // Clear-backstack hints are handled by BackStackHintHandler, which is given MainView
            // as its target view type.
            var mainBackstackHintHandler = new BackStackHintHandler(ApplicationContext, typeof(MainView));
            presenter.AddPresentationHintHandler<ClearBackstackHint>(mainBackstackHintHandler.HandleClearBackstackHint);
            return presenter;
        }
        
        protected override IMvxIoCProvider InitializeIoC()
        {
            var iocProvider = base.InitializeIoC();
            // RegisterType gives a new JsonSerializeService on every resolve.
            iocProvider.RegisterType<ISerializeService, JsonSerializeService>();
            // The factory runs on every resolve but returns the same field, so every consumer
            // shares the instance created in the constructor.
            iocProvider.RegisterType(() => _appConfigurationService);
            // RegisterSingleton with a factory creates MainView on first resolve and reuses it
            // after that.
            iocProvider.RegisterSingleton(() => new MainView());
            iocProvider.LazyConstructAndRegisterSingleton<MainViewModel, MainViewModel>();
            
            // ConstructAndRegisterSingleton builds the object right away. Each of the two calls
            // makes its own SerialPortAdapter, so the two interfaces resolve to different objects.
            iocProvider.ConstructAndRegisterSingleton<ISerialPortAdapter, SerialPortAdapter>();
            iocProvider.ConstructAndRegisterSingleton<IInformationSerialPortAdapter, SerialPortAdapter>();
            iocProvider.ConstructAndRegisterSingleton<ISerialPortChecker, SerialPortChecker>();
            iocProvider.ConstructAndRegisterSingleton<IAndroidApplicationContext, AndroidApplicationContext>();
            
            // Services and view models come after the singletons above, which are constructed
            // immediately. Anything those singletons need in their constructors has to be
            // registered before this point.
            RegisterServices(iocProvider);
            RegisterViewModels(iocProvider);

            // Runs RegisterValueConverters now if the registry is already registered, or later
            // once it is.
            iocProvider.CallbackWhenRegistered<IMvxValueConverterRegistry>(RegisterValueConverters);
                
            return iocProvider;
        }
        
        private void RegisterValueConverters()
        {
            // Register from core library
            var valueConverterRegistry = Mvx.IoCProvider.Resolve<IMvxValueConverterRegistry>();

            // Scans the assembly that holds EmptyCollectionToVisibilityConverter and adds its
            // converters. A converter whose name already exists replaces the earlier one.
            valueConverterRegistry.AddOrOverwriteFrom(typeof(EmptyCollectionToVisibilityConverter).Assembly);
        }
        
        /// <summary>
        /// Maps each core view-model interface to its Android implementation. RegisterType creates
        /// a new view model on every resolve.
        /// </summary>
        private void RegisterViewModels(IMvxIoCProvider iocProvider)
        {
            iocProvider.RegisterType<IThemeEditorViewModel,ThemeEditorAndroidViewModel>();
            iocProvider.RegisterType<IApplicationSettingsViewModel, ApplicationSettingsAndroidViewModel>();
            iocProvider.RegisterType<IOpenConfigurationViewModel, OpenConfigurationAndroidViewModel>();
            iocProvider.RegisterType<ISaveConfigurationViewModel, SaveConfigurationAndroidViewModel>();
            iocProvider.RegisterType<IFirmwareUpdateViewModel, FirmwareUpdateAndroidViewModel>();
            iocProvider.RegisterType<IEventsHistoryViewModel, EventsHistoryAndroidViewModel>();
            iocProvider.RegisterType<IControlPanelLogViewModel, ControlPanelLogAndroidViewModel>();
            iocProvider.RegisterType<IReportIssueViewModel, ReportIssueViewModel>();
            iocProvider.RegisterType<IConnectionSettingsViewModel, ConnectionSettingsAndroidViewModel>();
            iocProvider.RegisterType<IMigrationViewModel, MigrationAndroidViewModel>();
            iocProvider.RegisterType<IAddZoneOrDeviceDialogViewModel, AddZoneOrDeviceDialogAndroidViewModel>();
            iocProvider.RegisterType<IAddConnectionViewModel, AddConnectionAndroidViewModel>();
        }
        
        private void RegisterServices(IMvxIoCProvider iocProvider)
        {
            iocProvider.RegisterType<IFileService, FileAndroidService>();
            iocProvider.RegisterType<IUpdateService, UpdateAndroidService>();
            iocProvider.RegisterType<IColorService, ColorAndroidService>();
            iocProvider.RegisterType<ILanguageService, LanguageAndroidService>();
            iocProvider.RegisterType<IApplicationService, ApplicationAndroidService>();
            // The logger and assets services are lazy singletons, created on first resolve. The
            // other services here are created again on each resolve.
            iocProvider.LazyConstructAndRegisterSingleton<ILoggerService, LoggerAndroidService>();
            iocProvider.LazyConstructAndRegisterSingleton<IAssetsService, AssetsAndroidService>();
        }
        
        /// <summary>
        /// Replaces any existing NLog configuration with one console target that takes all levels
        /// from Trace to Fatal, for every logger name. With this layout, an info message from a
        /// logger named A.B.Foo prints as "INFO|Foo| text".
        /// </summary>
        private void InitializeNLog()
        {
            // Step 1. Create configuration 
            var config = new NLog.Config.LoggingConfiguration();

            // Step 2. Create targets
            var consoleTarget = new NLog.Targets.ConsoleTarget("logconsole")
            {
                Layout = "${uppercase:${level}}|${logger:shortName=true}| ${message}"

            };

            // Step 3. Define rules
            config.AddRule(LogLevel.Trace, LogLevel.Fatal, consoleTarget, "*");

            // Step 4. Activate the configuration
            LogManager.Configuration = config;
        }

        /// <summary>
        /// Builds its own AppConfigurationAndroidService with a standalone MvxMessengerHub and
        /// serializer, because the IoC container does not exist yet when the constructor runs.
        /// </summary>
        private void InitializeAppConfiguration()
        {
            _appConfigurationService = new AppConfigurationAndroidService(new MvxMessengerHub(), new JsonSerializeService());
            // The as cast yields null both when no configuration is returned and when it is not an
            // AppConfigurationAndroid.
            var configuration = _appConfigurationService.GetConfiguration() as AppConfigurationAndroid;
            var languageService = new LanguageAndroidService();

            if (configuration == null)
            {
                // With no usable configuration, the language currently reported by the language
                // service is applied again.
                var language = languageService.GetCurrentLanguage();
                languageService.SetLanguage(language.Shortcut);
                return;
            }
            
            try
            {
                // Expands the stored shortcut to its full form and writes it back into the
                // configuration object before applying it.
                configuration.LanguageShortcut = languageService.GetFullShortCut(configuration.LanguageShortcut);
                languageService.SetLanguage(configuration.LanguageShortcut);
            }
            catch
            {
                // Any exception during expansion or while setting the language falls back to the
                // default language.
                languageService.SetDefaultLanguage();
            }
        }
		
		protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            // Registers the AppCompat target binding factories first, then a custom "FocusText"
            // binding on EditText, then the base factories.
            MvxAppCompatSetupHelper.FillTargetFactories(registry);

            registry.RegisterCustomBindingFactory<global::Android.Widget.EditText>(
                "FocusText",
                textView => new MvxEditTextFocusChangeTextSpecialTargetBinding(textView));
            base.FillTargetFactories(registry);
        }

    }

}
