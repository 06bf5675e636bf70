// Stand-in for MvvmCross's Android part: the Android setup (MvvmCross.Platforms.Android.Core.MvxAndroidSetup,
// MvxAndroidSetupSingleton) and the AppCompat setup (MvvmCross.Droid.Support.V7.AppCompat.MvxAppCompatSetup<TApp>,
// MvxAppCompatSetupHelper). The first MvvmCross activity runs the app's Setup once: the core MvxSetup steps, plus
// the Android visibility values, the target binding registry (FillTargetFactories) and the views container filled
// from the view assemblies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Content;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Core;
using MvvmCross.Droid.Support.V7.AppCompat;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Plugin.Visibility;
using MvvmCross.Plugin.Visibility.Platforms.Android;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Core
{
    public abstract class MvxAndroidSetup : MvxSetup
    {
        protected Context ApplicationContext { get; private set; }

        /// <summary>Assemblies holding the widgets layouts may name.</summary>
        protected virtual IEnumerable<Assembly> AndroidViewAssemblies => new[] { typeof(global::Android.Views.View).Assembly, typeof(MvxAndroidSetup).Assembly };

        public virtual void PlatformInitialize(Context applicationContext)
        {
            ApplicationContext = applicationContext;
        }

        /// <summary>The view models' and views' converters, and MvvmCross's own (Visibility, InvertedVisibility, NativeColor).</summary>
        protected override IEnumerable<Assembly> ValueConverterAssemblies =>
            base.ValueConverterAssemblies.Concat(GetViewAssemblies()).Append(typeof(MvxAndroidSetup).Assembly).Distinct();

        /// <summary>Assemblies holding the app's views (activities and fragments).</summary>
        public virtual IEnumerable<Assembly> GetViewAssemblies()
        {
            return new[] { GetType().Assembly };
        }

        protected override IMvxIoCProvider InitializeIoC()
        {
            var iocProvider = base.InitializeIoC();
            iocProvider.RegisterSingleton<IMvxNativeVisibility>(new MvxAndroidVisibility());
            return iocProvider;
        }

        protected override void InitializeLastChance()
        {
            var registry = new MvxTargetBindingFactoryRegistry();
            Mvx.IoCProvider.RegisterSingleton<IMvxTargetBindingFactoryRegistry>(registry);
            FillTargetFactories(registry);

            if (Mvx.IoCProvider.CanResolve<IMvxViewPresenter>() && Mvx.IoCProvider.Resolve<IMvxViewPresenter>() is IMvxAndroidViewPresenter presenter)
            {
                Mvx.IoCProvider.RegisterSingleton<IMvxAndroidViewPresenter>(presenter);
            }

            var container = Mvx.IoCProvider.Resolve<IMvxViewsContainer>();
            foreach (var pair in MvxAppCompatViewPresenter.FindViews(GetViewAssemblies()))
            {
                if (container.GetViewType(pair.Key) == null)
                {
                    container.Add(pair.Key, pair.Value);
                }
            }
            base.InitializeLastChance();
        }

        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
        }
    }

    /// <summary>
    /// Runs the app's setup once, on the first MvvmCross activity: the concrete MvxAndroidSetup among the loaded
    /// assemblies (the one named Setup first).
    /// </summary>
    public static class MvxAndroidSetupSingleton
    {
        private static readonly object _lock = new object();

        public static MvxAndroidSetup Instance { get; private set; }

        internal static IEnumerable<Assembly> ViewAssemblies => Instance?.GetViewAssemblies() ?? Enumerable.Empty<Assembly>();

        public static MvxAndroidSetup EnsureInitialized(Context applicationContext)
        {
            lock (_lock)
            {
                if (Instance != null)
                {
                    return Instance;
                }
                var setupType = FindSetupType()
                    ?? throw new InvalidOperationException("No MvxAndroidSetup subclass found in the loaded assemblies");
                Instance = (MvxAndroidSetup)Activator.CreateInstance(setupType);
                Instance.PlatformInitialize(applicationContext);
                Instance.Initialize();
                return Instance;
            }
        }

        private static Type FindSetupType()
        {
            var candidates = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic)
                .SelectMany(a =>
                {
                    try
                    {
                        return a.GetTypes();
                    }
                    catch (ReflectionTypeLoadException exception)
                    {
                        return exception.Types.Where(t => t != null).ToArray();
                    }
                })
                .Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && typeof(MvxAndroidSetup).IsAssignableFrom(t))
                .ToList();
            return candidates.FirstOrDefault(t => t.Name == "Setup") ?? candidates.FirstOrDefault();
        }
    }
}

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    using MvvmCross.Platforms.Android.Core;

    public abstract class MvxAppCompatSetup : MvxAndroidSetup
    {
        protected override IMvxAndroidViewPresenter CreateViewPresenter()
        {
            return new MvxAppCompatViewPresenter(AndroidViewAssemblies);
        }

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            MvxAppCompatSetupHelper.FillTargetFactories(registry);
            base.FillTargetFactories(registry);
        }
    }

    public class MvxAppCompatSetup<TApplication> : MvxAppCompatSetup where TApplication : class, IMvxApplication, new()
    {
        protected override IMvxApplication CreateApp()
        {
            return Mvx.IoCProvider.IoCConstruct<TApplication>();
        }

        public override IEnumerable<Assembly> GetViewModelAssemblies()
        {
            return new[] { typeof(TApplication).Assembly };
        }
    }

    public static class MvxAppCompatSetupHelper
    {
        /// <summary>
        /// MvvmCross adds named targets for AppCompat widgets here. The binder of this stand-in binds widget
        /// properties by reflection; only the spinner's two-way SelectedItem needs a named target.
        /// </summary>
        public static void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<MvvmCross.Droid.Support.V7.AppCompat.Widget.MvxAppCompatSpinner>(
                "SelectedItem", spinner => new MvvmCross.Droid.Support.V7.AppCompat.Target.MvxAppCompatSpinnerSelectedItemBinding(spinner));
        }
    }
}
