// Stand-in for MvvmCross's Android part: the MvvmCross activities and fragments (MvvmCross.Droid.Support.V7.AppCompat,
// MvvmCross.Droid.Support.V4, MvvmCross.Platforms.Android.Views). They carry the ViewModel (which is the binding
// context's DataContext), make sure the setup has run, load their view model when nobody gave them one, and forward
// the view lifecycle to it (OnCreate -> ViewCreated, OnStart -> ViewAppearing, OnResume -> ViewAppeared, OnPause ->
// ViewDisappearing, OnStop -> ViewDisappeared, OnDestroy -> ViewDestroy). An activity's SetContentView(layout) and
// MvxRecyclerView's items inflate with BindingInflate, so their layouts' MvxBind bindings are live.
using System;
using System.Linq;
using Android.OS;
using Android.Views;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Views
{
    /// <summary>
    /// An MvvmCross Android view (activity or fragment): its view model is the data context of its bindings.
    /// </summary>
    public interface IMvxAndroidView : IMvxBindingContextOwner
    {
        object DataContext { get; set; }
        IMvxViewModel ViewModel { get; set; }
    }

    internal static class MvxViewExtensions
    {
        /// <summary>
        /// The view model type a view class names: the type of its most derived ViewModel property.
        /// </summary>
        public static Type FindViewModelType(Type viewType)
        {
            for (var type = viewType; type != null; type = type.BaseType)
            {
                var property = type.GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)
                    .FirstOrDefault(p => p.Name == "ViewModel");
                if (property != null)
                {
                    return property.PropertyType;
                }
            }
            return typeof(IMvxViewModel);
        }
    }
}

namespace MvvmCross.Droid.Support.V7.AppCompat
{
    using MvvmCross.Platforms.Android.Views;

    public class MvxAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity, IMvxAndroidView
    {
        private IMvxViewModel _viewModel;

        public MvxAppCompatActivity()
        {
            BindingContext = new MvxAndroidBindingContext();
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                _viewModel = value;
                DataContext = value;
            }
        }

        /// <summary>
        /// Runs the setup on the first activity, then takes the view model the presenter prepared for this activity
        /// (or, for an activity started by the host, runs the app start or loads its own view model).
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            MvxAndroidSetupSingleton.EnsureInitialized(ApplicationContext);
            if (ViewModel == null)
            {
                ViewModel = MvxAppCompatViewPresenter.TakeViewModelFor(this) ?? MvxAppCompatViewPresenter.StartOrLoadViewModelFor(this);
            }
            base.OnCreate(savedInstanceState);
            ViewModel?.ViewCreated();
        }

        /// <summary>Inflates the layout with its bindings to this activity's view model.</summary>
        public override void SetContentView(int layoutResID)
        {
            var bindingContext = (MvxAndroidBindingContext)BindingContext;
            bindingContext.LayoutInflater ??= LayoutInflater;
            SetContentView(bindingContext.BindingInflate(layoutResID, null));
        }

        protected override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
        }

        protected override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppeared();
        }

        protected override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            base.OnPause();
        }

        protected override void OnStop()
        {
            ViewModel?.ViewDisappeared();
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            ViewModel?.ViewDestroy(IsFinishing);
            base.OnDestroy();
        }
    }

    public class MvxAppCompatActivity<TViewModel> : MvxAppCompatActivity where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }

    public class MvxAppCompatDialogFragment : AndroidX.AppCompat.App.AppCompatDialogFragment, IMvxAndroidView
    {
        private IMvxViewModel _viewModel;

        public MvxAppCompatDialogFragment()
        {
            BindingContext = new MvxAndroidBindingContext();
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                _viewModel = value;
                DataContext = value;
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ViewModel?.ViewCreated();
        }

        /// <summary>
        /// Keeps the inflater for BindingInflate, as the real fragment does (so overrides call the base first).
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            ((MvxAndroidBindingContext)BindingContext).LayoutInflater = inflater;
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
        }

        public override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppeared();
        }

        public override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            base.OnPause();
        }

        public override void OnStop()
        {
            ViewModel?.ViewDisappeared();
            base.OnStop();
        }

        public override void OnDestroy()
        {
            ViewModel?.ViewDestroy(IsRemoving);
            base.OnDestroy();
        }
    }
}

namespace MvvmCross.Droid.Support.V4
{
    using MvvmCross.Platforms.Android.Views;

    public class MvxFragment : AndroidX.Fragment.App.Fragment, IMvxAndroidView
    {
        private IMvxViewModel _viewModel;

        public MvxFragment()
        {
            BindingContext = new MvxAndroidBindingContext();
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                _viewModel = value;
                DataContext = value;
            }
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ViewModel?.ViewCreated();
        }

        /// <summary>
        /// Keeps the inflater for BindingInflate, as the real fragment does (so overrides call the base first).
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            ((MvxAndroidBindingContext)BindingContext).LayoutInflater = inflater;
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnStart()
        {
            base.OnStart();
            ViewModel?.ViewAppearing();
        }

        public override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppeared();
        }

        public override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            base.OnPause();
        }

        public override void OnStop()
        {
            ViewModel?.ViewDisappeared();
            base.OnStop();
        }

        public override void OnDestroy()
        {
            ViewModel?.ViewDestroy(IsRemoving);
            base.OnDestroy();
        }
    }

    public class MvxFragment<TViewModel> : MvxFragment where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }

    /// <summary>
    /// MvvmCross's SwipeRefreshLayout (the app only names its assembly).
    /// </summary>
    public class MvxSwipeRefreshLayout : AndroidX.SwipeRefreshLayout.Widget.SwipeRefreshLayout
    {
        public MvxSwipeRefreshLayout(global::Android.Content.Context context, global::Android.Util.IAttributeSet attrs)
            : base(context, attrs)
        {
        }
    }
}

namespace MvvmCross.Platforms.Android.Views.Fragments
{
    /// <summary>
    /// The same fragment under its MvvmCross 6 platform namespace.
    /// </summary>
    public class MvxFragment<TViewModel> : MvvmCross.Droid.Support.V4.MvxFragment<TViewModel> where TViewModel : class, IMvxViewModel
    {
    }
}

namespace MvvmCross.Droid.Support.Fragment
{
    /// <summary>
    /// Placeholder for MvvmCross's fragment helpers (the app only imports the namespace).
    /// </summary>
    public static class MvxFragmentExtensions
    {
    }
}

namespace MvvmCross.Droid.Support.V7.RecyclerView
{
    using System.Collections;
    using System.Collections.Specialized;
    using System.Windows.Input;
    using global::Android.Content;
    using global::Android.Util;
    using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;

    /// <summary>
    /// MvvmCross's RecyclerView: shows ItemsSource, each item inflated (BindingInflate) from the template the layout
    /// names - local:MvxItemTemplate="@layout/x", or local:MvxTemplateSelector="Type, Assembly" choosing one by item -
    /// and bound to the item; a tap on an item runs ItemClick with the item.
    /// </summary>
    public class MvxRecyclerView : AndroidX.RecyclerView.Widget.RecyclerView
    {
        private const string ResAuto = "http://schemas.android.com/apk/res-auto";
        private readonly MvxRecyclerAdapter _adapter = new MvxRecyclerAdapter();

        public MvxRecyclerView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            var selector = attrs?.GetAttributeValue(ResAuto, "MvxTemplateSelector");
            ItemTemplateSelector = string.IsNullOrEmpty(selector)
                ? new MvxDefaultTemplateSelector()
                : (IMvxTemplateSelector)Activator.CreateInstance(Type.GetType(selector, true));
            var template = attrs?.GetAttributeResourceValue(ResAuto, "MvxItemTemplate", 0) ?? 0;
            if (template != 0)
            {
                ItemTemplateId = template;
            }
            SetLayoutManager(new AndroidX.RecyclerView.Widget.LinearLayoutManager(context));
            SetAdapter(_adapter);
        }

        public IEnumerable ItemsSource
        {
            get => _adapter.ItemsSource;
            set => _adapter.ItemsSource = value;
        }

        public IMvxTemplateSelector ItemTemplateSelector
        {
            get => _adapter.ItemTemplateSelector;
            set => _adapter.ItemTemplateSelector = value;
        }

        public int ItemTemplateId
        {
            get => ItemTemplateSelector.ItemTemplateId;
            set => ItemTemplateSelector.ItemTemplateId = value;
        }

        public ICommand ItemClick
        {
            get => _adapter.ItemClick;
            set => _adapter.ItemClick = value;
        }
    }

    /// <summary>The adapter of MvxRecyclerView: one bound item view per item, rebuilt when the collection changes.</summary>
    public class MvxRecyclerAdapter : AndroidX.RecyclerView.Widget.RecyclerView.Adapter
    {
        private IEnumerable _itemsSource;

        public IMvxTemplateSelector ItemTemplateSelector { get; set; }

        public ICommand ItemClick { get; set; }

        public IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                if (_itemsSource is INotifyCollectionChanged old)
                {
                    old.CollectionChanged -= OnCollectionChanged;
                }
                _itemsSource = value;
                if (_itemsSource is INotifyCollectionChanged changing)
                {
                    changing.CollectionChanged += OnCollectionChanged;
                }
                NotifyDataSetChanged();
            }
        }

        public override int ItemCount => _itemsSource?.Cast<object>().Count() ?? 0;

        public object GetItem(int position) => _itemsSource.Cast<object>().ElementAt(position);

        public override int GetItemViewType(int position) => ItemTemplateSelector.GetItemViewType(GetItem(position));

        public override AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var bindingContext = new MvxAndroidBindingContext { LayoutInflater = LayoutInflater.From(parent.Context) };
            var holder = new MvxRecyclerViewHolder(bindingContext.BindingInflate(ItemTemplateSelector.GetItemLayoutId(viewType), parent, false), bindingContext);
            holder.ItemView.Click += (sender, e) =>
            {
                if (ItemClick?.CanExecute(holder.DataContext) == true)
                {
                    ItemClick.Execute(holder.DataContext);
                }
            };
            return holder;
        }

        public override void OnBindViewHolder(AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder holder, int position)
        {
            ((MvxRecyclerViewHolder)holder).DataContext = GetItem(position);
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => NotifyDataSetChanged();
    }

    /// <summary>An item view whose bindings have the item as data context.</summary>
    public class MvxRecyclerViewHolder : AndroidX.RecyclerView.Widget.RecyclerView.ViewHolder, IMvxBindingContextOwner
    {
        public MvxRecyclerViewHolder(View itemView, IMvxBindingContext bindingContext)
            : base(itemView)
        {
            BindingContext = bindingContext;
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }
    }
}

namespace MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates
{
    public interface IMvxTemplateSelector
    {
        int ItemTemplateId { get; set; }
        int GetItemViewType(object forItemObject);
        int GetItemLayoutId(int fromViewType);
    }

    /// <summary>One template (ItemTemplateId) for every item.</summary>
    public class MvxDefaultTemplateSelector : IMvxTemplateSelector
    {
        public int ItemTemplateId { get; set; }
        public int GetItemViewType(object forItemObject) => 0;
        public int GetItemLayoutId(int fromViewType) => ItemTemplateId;
    }
}
