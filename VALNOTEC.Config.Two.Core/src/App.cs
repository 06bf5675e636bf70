/*
 * Sets up the MvvmCross application: it registers the services, data context, observable device
 * and helpers in the IoC container, and starts the app on MainViewModel through a custom start
 * class. The constructor hooks a process-wide handler for unhandled exceptions. That handler logs
 * the details as fatal through NLog, asks the application service to show its report window, and
 * then ends the process.
 */
using Application.Core.DataContext;
using Application.Core.Services;
using Application.Core.Services.LogService;
using Application.Core.Services.MonitorState;
using Application.Core.Tcl;
using VALNOTEC.Config.Two.Core.ObservableDevice;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using NLog;
using System;
using VALNOTEC.Config.Two.Core.Services.ConfigurationService;

namespace VALNOTEC.Config.Two.Core
{
    public class App : MvxApplication
    {
        /// <summary>
        /// The handler is attached in the constructor, so it already catches exceptions thrown
        /// during Initialize and everything that runs after it.
        /// </summary>
        public App()
        {
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        }

        public override void Initialize()
        {
            // Convention scan: each creatable class in DeviceService's assembly whose name ends in
            // "Service" is registered under its interfaces as a lazy singleton, built on first
            // resolve.
            CreatableTypes(typeof(DeviceService).Assembly)
                .EndingWith("Service")
                .AsInterfaces()
                .RegisterAsLazySingleton();
            
            Mvx.IoCProvider.RegisterSingleton<IMvxMessenger>(() => new MvxMessengerHub());
            // Unlike the lazy registrations, this constructs the data context right away, while
            // Initialize runs.
            Mvx.IoCProvider.ConstructAndRegisterSingleton<IDataContext, Application.Core.DataContext.DataContext>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IObservableDevice, TalrolorObservableDevice>();
            // RegisterType gives a new instance on each resolve, so every consumer of
            // IMonitorState, ITclService or ILogService gets its own object.
            Mvx.IoCProvider.RegisterType<IMonitorState, MonitorState>();
            Mvx.IoCProvider.RegisterType<ITclService, TclService>();
            Mvx.IoCProvider.RegisterType<ILogService, LogService>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IConfigurationService, ConfigurationService>();
            // The factory runs on every resolve and reads ObservableDevice from the data context
            // at that moment, so each helper is built over the device the context holds then.
            Mvx.IoCProvider.RegisterType(() => new Utils.MonitoringHelper(Mvx.IoCProvider.Resolve<IDataContext>().ObservableDevice));

            RegisterCustomAppStart<AppStart>();
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs eargs)
        {
            var exception = eargs.ExceptionObject as Exception;

            // Collects the exception's source, target site, type name, message and stack trace
            // into one multi-line string for the fatal log entry.
            string exceptionDevString = $"Sender: {exception.Source}\n" +
                $"Target site: {exception.TargetSite}\n" +
                $"Inner exception: {exception.GetType().FullName}\n" +
                $"Message: {exception.Message}\n\n" +
                $"Stack trace: \n{exception.StackTrace}";

            LogManager.GetCurrentClassLogger().Fatal(exceptionDevString);

            // The report window is requested after the entry is logged, so the details are already
            // recorded when it opens.
            Mvx.IoCProvider.Resolve<IApplicationService>().ShowReportWindow();

            // we call Exit. If we do not, the app will terminate if we leave this event handler.
            System.Environment.Exit(-1);
        }
    }

    public class AppStart : MvxAppStart
    {
        public AppStart(IMvxApplication app, MvvmCross.Navigation.IMvxNavigationService mvxNavigationService)
            : base(app, mvxNavigationService)
        {
        }

        /// <summary>
        /// Called by MvvmCross when the app starts; MainViewModel is always the first screen.
        /// </summary>
        protected override System.Threading.Tasks.Task NavigateToFirstViewModel(object hint = null)
        {
            return NavigationService.Navigate<MainViewModel>();
        }
    }
}
