// Stand-in for MvvmCross: the core part of the platform setup (MvvmCross.Core.MvxSetup).
using System;
using System.Collections.Generic;
using System.Reflection;
using MvvmCross.Base;
using MvvmCross.Converters;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Core
{
    /// <summary>
    /// Initialize: a fresh container with the core services, the platform's presenter, the
    /// converter registry (filled from ValueConverterAssemblies), then the app (registered as IMvxApplication) and its Initialize.
    /// The app start (IMvxAppStart) is resolved and started by the platform's first view.
    /// </summary>
    public abstract class MvxSetup
    {
        public bool IsInitialized { get; private set; }

        public virtual void Initialize()
        {
            var iocProvider = InitializeIoC();

            var presenter = CreateViewPresenter();
            if (presenter != null)
            {
                iocProvider.RegisterSingleton<IMvxViewPresenter>(presenter);
            }
            var converters = new MvxValueConverterRegistry();
            FillValueConverters(converters);
            iocProvider.RegisterSingleton<IMvxValueConverterRegistry>(converters);

            var app = CreateApp();
            iocProvider.RegisterSingleton(app);
            app.Initialize();

            InitializeLastChance();
            IsInitialized = true;
        }

        protected virtual IMvxIoCProvider InitializeIoC()
        {
            var iocProvider = MvxIoCProvider.Initialize();
            iocProvider.RegisterSingleton<IMvxMainThreadAsyncDispatcher>(new MvxMainThreadAsyncDispatcher());
            iocProvider.RegisterSingleton<IMvxViewsContainer>(new MvxViewsContainer());
            iocProvider.RegisterSingleton<IMvxViewModelLoader>(new MvxViewModelLoader());
            iocProvider.RegisterSingleton<IMvxNavigationCache>(new MvxNavigationCache());
            iocProvider.LazyConstructAndRegisterSingleton<IMvxNavigationService, MvxNavigationService>();
            iocProvider.LazyConstructAndRegisterSingleton<IMvxMessenger, MvxMessengerHub>();
            return iocProvider;
        }

        protected abstract IMvxApplication CreateApp();

        public virtual IEnumerable<Assembly> GetViewModelAssemblies()
        {
            return Mvx.IoCProvider.CanResolve<IMvxApplication>()
                ? new[] { Mvx.IoCProvider.Resolve<IMvxApplication>().GetType().Assembly }
                : Array.Empty<Assembly>();
        }

        /// <summary>Assemblies whose value converters layouts name (view models' and views').</summary>
        protected virtual IEnumerable<Assembly> ValueConverterAssemblies => GetViewModelAssemblies();

        /// <summary>Registers the converters of ValueConverterAssemblies by name, before the app adds its own.</summary>
        protected virtual void FillValueConverters(IMvxValueConverterRegistry registry)
        {
            foreach (var assembly in ValueConverterAssemblies)
            {
                registry.AddOrOverwriteFrom(assembly);
            }
        }

        /// <summary>
        /// The platform's presenter; none means navigation records the shown view models itself.
        /// </summary>
        protected virtual IMvxViewPresenter CreateViewPresenter()
        {
            return null;
        }

        protected virtual void InitializeLastChance()
        {
        }
    }
}
