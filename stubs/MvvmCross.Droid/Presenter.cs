// Stand-in for MvvmCross's Android part: the presentation attributes and the AppCompat view presenter
// (MvvmCross.Platforms.Android.Presenters(.Attributes), MvvmCross.Droid.Support.V7.AppCompat.MvxAppCompatViewPresenter),
// plus the activity stack that stands in for Android's task (started activities run OnCreate/OnStart/OnResume,
// finished ones OnPause/OnStop/OnDestroy). The presenter opens the view that the navigated view model's
// presentation attribute names: an activity is started (its view model travels with the intent), a fragment is put
// into its host's container, a dialog fragment is shown, a tab page is added to the host's view pager.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using AndroidX.Fragment.App;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Presenters.Attributes
{
    public enum MvxPopBackStack
    {
        None = 0,
        Inclusive = 1
    }

    public abstract class MvxBasePresentationAttribute : Attribute
    {
        /// <summary>The view model the view shows, for views whose ViewModel property is not typed.</summary>
        public Type ViewModelType { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class MvxActivityPresentationAttribute : MvxBasePresentationAttribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class MvxFragmentPresentationAttribute : MvxBasePresentationAttribute
    {
        /// <summary>android.R.id.content</summary>
        public const int DefaultFragmentContentId = 16908290;

        public MvxFragmentPresentationAttribute(Type activityHostViewModelType = null, int fragmentContentId = DefaultFragmentContentId,
            bool addToBackStack = false, MvxPopBackStack popBackStackImmediateFlag = MvxPopBackStack.None)
        {
            ActivityHostViewModelType = activityHostViewModelType;
            FragmentContentId = fragmentContentId;
            AddToBackStack = addToBackStack;
            PopBackStackImmediateFlag = popBackStackImmediateFlag;
        }

        /// <summary>The host activity's view model type (or the host activity type itself).</summary>
        public Type ActivityHostViewModelType { get; set; }
        /// <summary>A fragment to host this one in its child fragment manager.</summary>
        public Type FragmentHostViewType { get; set; }
        public int FragmentContentId { get; set; }
        public bool AddToBackStack { get; set; }
        public MvxPopBackStack PopBackStackImmediateFlag { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class MvxDialogFragmentPresentationAttribute : MvxFragmentPresentationAttribute
    {
        public MvxDialogFragmentPresentationAttribute(bool cancelable = true, Type activityHostViewModelType = null, bool addToBackStack = false)
            : base(activityHostViewModelType, DefaultFragmentContentId, addToBackStack)
        {
            Cancelable = cancelable;
        }

        public bool Cancelable { get; set; }
    }

    /// <summary>A page of a view pager with tabs, in a host activity (or host fragment).</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class MvxTabLayoutPresentationAttribute : MvxFragmentPresentationAttribute
    {
        public string Title { get; set; }
        public int ViewPagerResourceId { get; set; }
        public int TabLayoutResourceId { get; set; }
    }
}

namespace MvvmCross.Platforms.Android.Presenters
{
    public interface IMvxAndroidViewPresenter : IMvxViewPresenter
    {
    }

    /// <summary>
    /// Android's task as a stack of activities. StartActivity of an activity type creates it, runs OnCreate, OnStart,
    /// OnResume and builds its options menu (pausing and stopping the one below); Finish runs OnPause, OnStop,
    /// OnDestroy and resumes the one below. ClearTop finishes the activities above an existing instance, SingleTop hands it the intent.
    /// Intents that name no activity (share, dial...) are kept in OtherIntents.
    /// </summary>
    public static class MvxAndroidActivityStack
    {
        private static readonly List<Activity> _activities = new List<Activity>();

        public static IReadOnlyList<Activity> Activities => _activities.ToList();
        public static Activity Top => _activities.LastOrDefault();
        public static List<Intent> OtherIntents { get; } = new List<Intent>();

        /// <summary>Takes over StartActivity and Finish unless the host already did.</summary>
        public static void Install()
        {
            ContextWrapper.ActivityStarter ??= (context, intent) => Start(intent);
            Activity.ActivityFinisher ??= Finished;
        }

        /// <summary>An activity created by someone else (the host's launcher) becomes the top.</summary>
        public static void Track(Activity activity)
        {
            if (!_activities.Contains(activity))
            {
                _activities.Add(activity);
            }
        }

        public static Activity Start(Intent intent)
        {
            var type = intent.Component;
            // Intents without an activity type are only recorded and nothing is started; Android
            // would instead hand an implicit intent to a matching app, or throw
            // ActivityNotFoundException when none matches.
            if (type == null || !typeof(Activity).IsAssignableFrom(type) || type.IsAbstract)
            {
                OtherIntents.Add(intent);
                return null;
            }
            var existing = _activities.LastOrDefault(a => a.GetType() == type);
            var launchMode = type.GetCustomAttribute<ActivityAttribute>()?.LaunchMode ?? global::Android.Content.PM.LaunchMode.Multiple;
            var clearTop = (intent.Flags & ActivityFlags.ClearTop) != 0;
            var singleTop = (intent.Flags & ActivityFlags.SingleTop) != 0 || launchMode == global::Android.Content.PM.LaunchMode.SingleTop;
            // SingleInstance is handled like SingleTask in this one stack; on Android a
            // singleInstance activity gets a task of its own, so it would not share this stack
            // with other activities.
            var singleTask = launchMode == global::Android.Content.PM.LaunchMode.SingleTask || launchMode == global::Android.Content.PM.LaunchMode.SingleInstance;
            if (existing != null && (singleTask || (clearTop && singleTop) || (singleTop && existing == Top)))
            {
                // The existing instance comes back to the top and gets the intent.
                foreach (var above in _activities.Skip(_activities.IndexOf(existing) + 1).Reverse().ToList())
                {
                    above.Finish();
                }
                existing.PerformPause();
                existing.PerformNewIntent(intent);
                existing.PerformResume();
                return existing;
            }
            if (existing != null && clearTop)
            {
                foreach (var above in _activities.Skip(_activities.IndexOf(existing)).Reverse().ToList())
                {
                    above.Finish();
                }
            }

            var previous = Top;
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            previous?.PerformPause();
            _activities.Add(activity);
            activity.PerformCreate(null);
            activity.PerformStart();
            activity.PerformResume();
            activity.PerformCreateOptionsMenu();
            previous?.PerformStop();
            return activity;
        }

        private static void Finished(Activity activity)
        {
            var index = _activities.IndexOf(activity);
            if (index < 0)
            {
                return;
            }
            var wasTop = index == _activities.Count - 1;
            _activities.RemoveAt(index);
            activity.PerformPause();
            if (wasTop && Top != null)
            {
                Top.PerformRestart();
                Top.PerformStart();
                Top.PerformResume();
            }
            activity.PerformStop();
            activity.PerformDestroy();
        }
    }
}

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    public class MvxAppCompatViewPresenter : IMvxAndroidViewPresenter
    {
        private const string ViewModelRequestKey = "MvxViewModelRequest";

        private static readonly Dictionary<long, IMvxViewModel> _pendingViewModels = new Dictionary<long, IMvxViewModel>();
        private static long _nextKey;
        private static Activity _launchingActivity;

        private readonly List<Assembly> _viewAssemblies;
        private readonly Dictionary<Type, Func<MvxPresentationHint, Task<bool>>> _hintHandlers = new Dictionary<Type, Func<MvxPresentationHint, Task<bool>>>();
        private readonly List<(IMvxViewModel ViewModel, AndroidX.Fragment.App.Fragment Fragment, MvxFragmentPresentationAttribute Attribute)> _fragments =
            new List<(IMvxViewModel, AndroidX.Fragment.App.Fragment, MvxFragmentPresentationAttribute)>();
        private readonly List<IMvxViewModel> _withoutView = new List<IMvxViewModel>();
        private Dictionary<Type, Type> _scannedViews;

        public MvxAppCompatViewPresenter(IEnumerable<Assembly> androidViewAssemblies)
        {
            _viewAssemblies = androidViewAssemblies.ToList();
            MvxAndroidActivityStack.Install();
        }

        public void AddPresentationHintHandler<THint>(Func<THint, Task<bool>> action) where THint : MvxPresentationHint
        {
            _hintHandlers[typeof(THint)] = hint => action((THint)hint);
        }

        public Task<bool> ChangePresentation(MvxPresentationHint hint)
        {
            return _hintHandlers.TryGetValue(hint.GetType(), out var handler) ? handler(hint) : Task.FromResult(false);
        }

        public Task<bool> Show(MvxViewModelRequest request)
        {
            var viewModel = (request as MvxViewModelInstanceRequest)?.ViewModelInstance
                ?? Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null);
            var viewType = GetViewType(request.ViewModelType);
            var attribute = viewType?.GetCustomAttributes<MvxBasePresentationAttribute>(true).FirstOrDefault();
            // A view model with no view found is shown headless here, with only the view lifecycle
            // calls. MvvmCross instead fails, because its views container throws when it finds no
            // view for the view model type.
            if (viewType == null || (attribute == null && !typeof(Activity).IsAssignableFrom(viewType)))
            {
                // No view for it: it is shown headless, with the view lifecycle a view would run.
                System.Diagnostics.Trace.WriteLine($"MvxAppCompatViewPresenter: no view for {request.ViewModelType.FullName}");
                _withoutView.Add(viewModel);
                viewModel.ViewAppearing();
                viewModel.ViewAppeared();
                return Task.FromResult(true);
            }

            if (attribute is MvxFragmentPresentationAttribute fragmentAttribute)
            {
                ShowFragment(viewType, viewModel, fragmentAttribute);
            }
            else
            {
                ShowActivity(viewType, viewModel);
            }
            return Task.FromResult(true);
        }

        public Task<bool> Close(IMvxViewModel viewModel)
        {
            if (_withoutView.Remove(viewModel))
            {
                viewModel.ViewDisappearing();
                viewModel.ViewDisappeared();
                viewModel.ViewDestroy(true);
                return Task.FromResult(true);
            }

            var shown = _fragments.LastOrDefault(f => f.ViewModel == viewModel);
            _fragments.Remove(shown);
            var fragment = shown.Fragment ?? FindFragment(viewModel);
            if (fragment != null)
            {
                if (fragment is DialogFragment dialog)
                {
                    dialog.Dismiss();
                }
                else if (fragment.FragmentManager is FragmentManager manager)
                {
                    if (shown.Attribute?.AddToBackStack != true || !manager.PopBackStackImmediate(fragment.Tag, FragmentManager.PopBackStackInclusive))
                    {
                        manager.BeginTransaction().Remove(fragment).Commit();
                    }
                }
                return Task.FromResult(true);
            }

            // As in MvvmCross: a close for a view model whose activity is not the current (top) one is ignored.
            var activity = MvxAndroidActivityStack.Top;
            if ((activity as IMvxAndroidView)?.ViewModel != viewModel)
            {
                return Task.FromResult(false);
            }
            activity.Finish();
            return Task.FromResult(true);
        }

        /// <summary>The view model the presenter sent with an activity's intent (taken once).</summary>
        internal static IMvxViewModel TakeViewModelFor(Activity activity)
        {
            MvxAndroidActivityStack.Track(activity);
            var key = activity.Intent?.GetLongExtra(ViewModelRequestKey, -1) ?? -1;
            if (key < 0 || !_pendingViewModels.TryGetValue(key, out var viewModel))
            {
                return null;
            }
            _pendingViewModels.Remove(key);
            return viewModel;
        }

        /// <summary>
        /// An activity started without a view model: the first one runs the app start (whose first view model may be
        /// shown in this very activity); otherwise its view model is loaded from its ViewModel type.
        /// </summary>
        internal static IMvxViewModel StartOrLoadViewModelFor(Activity activity)
        {
            var view = (IMvxAndroidView)activity;
            if (Mvx.IoCProvider.CanResolve<IMvxAppStart>())
            {
                var appStart = Mvx.IoCProvider.Resolve<IMvxAppStart>();
                if (!appStart.IsStarted)
                {
                    _launchingActivity = activity;
                    try
                    {
                        appStart.Start();
                    }
                    finally
                    {
                        _launchingActivity = null;
                    }
                    if (view.ViewModel != null)
                    {
                        return view.ViewModel;
                    }
                }
            }
            var viewModelType = MvxViewExtensions.FindViewModelType(activity.GetType());
            if (viewModelType.IsInterface || viewModelType.IsAbstract)
            {
                return null;
            }
            return Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(new MvxViewModelRequest(viewModelType), null);
        }

        /// <summary>Views of the given assemblies by the view model they show (typed ViewModel first, then the attribute's ViewModelType).</summary>
        public static IDictionary<Type, Type> FindViews(IEnumerable<Assembly> assemblies)
        {
            var views = assemblies.Distinct()
                .SelectMany(a => a.GetTypes())
                .Where(t => t.IsClass && !t.IsAbstract && !t.ContainsGenericParameters && typeof(IMvxAndroidView).IsAssignableFrom(t))
                .ToList();
            var lookup = new Dictionary<Type, Type>();
            foreach (var view in views)
            {
                var viewModelType = MvxViewExtensions.FindViewModelType(view);
                if (!viewModelType.IsInterface && !viewModelType.IsAbstract && !lookup.ContainsKey(viewModelType))
                {
                    lookup[viewModelType] = view;
                }
            }
            foreach (var view in views)
            {
                foreach (var attribute in view.GetCustomAttributes<MvxBasePresentationAttribute>(true).Where(a => a.ViewModelType != null))
                {
                    if (!lookup.ContainsKey(attribute.ViewModelType))
                    {
                        lookup[attribute.ViewModelType] = view;
                    }
                }
            }
            return lookup;
        }

        private Type GetViewType(Type viewModelType)
        {
            var viewType = Mvx.IoCProvider.CanResolve<IMvxViewsContainer>() ? Mvx.IoCProvider.Resolve<IMvxViewsContainer>().GetViewType(viewModelType) : null;
            if (viewType != null)
            {
                return viewType;
            }
            _scannedViews ??= new Dictionary<Type, Type>(FindViews(_viewAssemblies.Concat(MvxAndroidSetupSingleton.ViewAssemblies)));
            return _scannedViews.TryGetValue(viewModelType, out viewType) ? viewType : null;
        }

        private static void ShowActivity(Type viewType, IMvxViewModel viewModel)
        {
            if (_launchingActivity is IMvxAndroidView launching && launching.ViewModel == null && _launchingActivity.GetType() == viewType)
            {
                launching.ViewModel = viewModel;
                return;
            }
            var key = ++_nextKey;
            _pendingViewModels[key] = viewModel;
            var context = (Context)MvxAndroidActivityStack.Top ?? global::Android.App.Application.Context;
            var intent = new Intent(context, viewType);
            intent.PutExtra(ViewModelRequestKey, key);
            context.StartActivity(intent);
        }

        private void ShowFragment(Type viewType, IMvxViewModel viewModel, MvxFragmentPresentationAttribute attribute)
        {
            // A dialog goes over whatever activity is on top, as in MvvmCross.
            var host = FindHostActivity(attribute is MvxDialogFragmentPresentationAttribute ? null : attribute.ActivityHostViewModelType);
            if (host == null)
            {
                // Throwing happens only when no FragmentActivity is open at all. MvvmCross would
                // start the host activity first and show the fragment once that activity is up.
                throw new InvalidOperationException($"No host activity for fragment {viewType.Name}");
            }
            var hostFragment = attribute.FragmentHostViewType == null ? null
                : host.SupportFragmentManager.Fragments.LastOrDefault(f => attribute.FragmentHostViewType.IsInstanceOfType(f));
            var manager = hostFragment?.ChildFragmentManager ?? host.SupportFragmentManager;

            var fragment = (AndroidX.Fragment.App.Fragment)Activator.CreateInstance(viewType);
            ((IMvxAndroidView)fragment).ViewModel = viewModel;
            _fragments.Add((viewModel, fragment, attribute));
            var tag = viewType.FullName;

            if (attribute is MvxDialogFragmentPresentationAttribute dialogAttribute)
            {
                var dialog = (DialogFragment)fragment;
                dialog.Cancelable = dialogAttribute.Cancelable;
                dialog.Show(manager, tag);
                return;
            }

            if (attribute.PopBackStackImmediateFlag == MvxPopBackStack.Inclusive)
            {
                // Popping one entry at a time until the call returns false clears the whole back
                // stack, with the same end result as a single inclusive pop.
                while (manager.PopBackStackImmediate())
                {
                }
            }

            var transaction = manager.BeginTransaction();
            if (attribute is MvxTabLayoutPresentationAttribute tabAttribute)
            {
                // A tab page is added next to the others in the pager, with its tab.
                transaction.Add(tabAttribute.ViewPagerResourceId, fragment, tag);
                var root = hostFragment?.View ?? host.Window.DecorView;
                if (root.FindViewById(tabAttribute.TabLayoutResourceId) is Google.Android.Material.Tabs.TabLayout tabs)
                {
                    tabs.AddTab(tabs.NewTab().SetText(tabAttribute.Title ?? string.Empty));
                }
            }
            else
            {
                transaction.Replace(attribute.FragmentContentId, fragment, tag);
            }
            if (attribute.AddToBackStack)
            {
                transaction.AddToBackStack(tag);
            }
            transaction.Commit();
        }

        /// <summary>A fragment showing the view model in any activity (fragments the views added themselves too).</summary>
        private static AndroidX.Fragment.App.Fragment FindFragment(IMvxViewModel viewModel)
        {
            var managers = new Queue<FragmentManager>(MvxAndroidActivityStack.Activities.OfType<FragmentActivity>().Select(a => a.SupportFragmentManager));
            while (managers.Count > 0)
            {
                foreach (var fragment in managers.Dequeue().Fragments)
                {
                    if ((fragment as IMvxAndroidView)?.ViewModel == viewModel)
                    {
                        return fragment;
                    }
                    managers.Enqueue(fragment.ChildFragmentManager);
                }
            }
            return null;
        }

        private static FragmentActivity FindHostActivity(Type hostType)
        {
            var activities = MvxAndroidActivityStack.Activities.OfType<FragmentActivity>().Reverse().ToList();
            if (_launchingActivity is FragmentActivity launching && !activities.Contains(launching))
            {
                activities.Insert(0, launching);
            }
            if (hostType == null)
            {
                return activities.FirstOrDefault();
            }
            // A host type that matches no open activity falls back to the topmost
            // FragmentActivity, so the fragment lands in whatever is on top. MvvmCross instead
            // starts the host activity and shows the fragment in it.
            return activities.FirstOrDefault(a => hostType.IsInstanceOfType(a) || hostType.IsInstanceOfType((a as IMvxAndroidView)?.ViewModel))
                ?? activities.FirstOrDefault();
        }
    }
}
