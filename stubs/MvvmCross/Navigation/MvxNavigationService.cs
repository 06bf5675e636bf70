// Stand-in for MvvmCross: view model navigation (MvvmCross.Navigation).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation.EventArguments
{
    public interface IMvxNavigateEventArgs
    {
        IMvxViewModel ViewModel { get; }
    }
}

namespace MvvmCross.Navigation
{
    public interface IMvxNavigationCache
    {
    }

    public class MvxNavigationCache : IMvxNavigationCache
    {
    }

    /// <summary>
    /// MvvmCross's IMvxNavigationService also declares navigation and close events,
    /// ChangePresentation, and Navigate overloads that take a Type or a path. This stub's interface
    /// has only the members listed here.
    /// </summary>
    public interface IMvxNavigationService
    {
        Task<bool> Navigate(IMvxViewModel viewModel, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default);
        Task<bool> Navigate<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default);
        Task<TResult> Navigate<TResult>(IMvxViewModelResult<TResult> viewModel, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default);
        Task<TResult> Navigate<TParameter, TResult>(IMvxViewModel<TParameter, TResult> viewModel, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default);
        Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default) where TViewModel : IMvxViewModel;
        Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default);
        Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result, CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// Runs the view model lifecycle through the loader (Prepare, Prepare(param), Initialize started),
    /// shows it through the registered IMvxViewPresenter and then awaits Initialize. Without a
    /// presenter it keeps the shown view models itself and calls their view lifecycle
    /// (Appearing/Appeared, Disappearing/Disappeared) as a view would. Result navigations complete
    /// on Close(vm, result), or with default on a plain Close or when their token is cancelled.
    /// </summary>
    public class MvxNavigationService : IMvxNavigationService
    {
        private readonly object _lock = new object();
        private readonly List<IMvxViewModel> _shown = new List<IMvxViewModel>();
        private readonly ConditionalWeakTable<IMvxViewModel, TaskCompletionSource<object>> _results =
            new ConditionalWeakTable<IMvxViewModel, TaskCompletionSource<object>>();

        public MvxNavigationService(IMvxNavigationCache navigationCache, IMvxViewModelLoader viewModelLoader)
        {
            NavigationCache = navigationCache;
            ViewModelLoader = viewModelLoader;
        }

        protected IMvxNavigationCache NavigationCache { get; }
        protected IMvxViewModelLoader ViewModelLoader { get; }

        /// <summary>
        /// The view model shown last and not closed yet, when no presenter is registered.
        /// </summary>
        public IMvxViewModel CurrentViewModel
        {
            get
            {
                lock (_lock)
                {
                    return _shown.Count == 0 ? null : _shown[_shown.Count - 1];
                }
            }
        }

        public Task<bool> Navigate(IMvxViewModel viewModel, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            return Show(viewModel, () => ViewModelLoader.ReloadViewModel(viewModel, new MvxViewModelInstanceRequest(viewModel), null), presentationBundle, cancellationToken);
        }

        public Task<bool> Navigate<TParameter>(IMvxViewModel<TParameter> viewModel, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            return Show(viewModel, () => ViewModelLoader.ReloadViewModel(viewModel, param, new MvxViewModelInstanceRequest(viewModel), null), presentationBundle, cancellationToken);
        }

        public Task<TResult> Navigate<TResult>(IMvxViewModelResult<TResult> viewModel, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            return NavigateForResult<TResult>(viewModel, () => Navigate((IMvxViewModel)viewModel, presentationBundle, cancellationToken), cancellationToken);
        }

        public Task<TResult> Navigate<TParameter, TResult>(IMvxViewModel<TParameter, TResult> viewModel, TParameter param, IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default)
        {
            return NavigateForResult<TResult>(viewModel, () => Navigate<TParameter>(viewModel, param, presentationBundle, cancellationToken), cancellationToken);
        }

        public Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null, CancellationToken cancellationToken = default) where TViewModel : IMvxViewModel
        {
            var viewModel = (IMvxViewModel)Mvx.IoCProvider.IoCConstruct(typeof(TViewModel));
            return Navigate(viewModel, presentationBundle, cancellationToken);
        }

        public virtual async Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default)
        {
            var presenter = GetPresenter();
            bool closed;
            if (presenter != null)
            {
                // MvvmCross raises its close events and closes by sending an
                // MvxClosePresentationHint through ChangePresentation on its view dispatcher. Here
                // the presenter's Close is called directly and no events are raised.
                closed = await presenter.Close(viewModel);
            }
            else
            {
                lock (_lock)
                {
                    closed = _shown.Remove(viewModel);
                }
                if (closed)
                {
                    viewModel.ViewDisappearing();
                    viewModel.ViewDisappeared();
                    viewModel.ViewDestroy(true);
                }
            }

            if (closed)
            {
                CompleteResult(viewModel, null);
            }
            return closed;
        }

        public virtual async Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result, CancellationToken cancellationToken = default)
        {
            TaskCompletionSource<object> completion;
            lock (_lock)
            {
                if (_results.TryGetValue(viewModel, out completion))
                {
                    _results.Remove(viewModel);
                }
            }

            // Detached first, so the view's destroy during the close cannot answer default.
            viewModel.CloseCompletionSource = null;
            var closed = await Close((IMvxViewModel)viewModel, cancellationToken);
            if (completion != null)
            {
                if (closed)
                {
                    completion.TrySetResult(result);
                }
                else
                {
                    lock (_lock)
                    {
                        _results.AddOrUpdate(viewModel, completion);
                    }
                    viewModel.CloseCompletionSource = completion;
                }
            }
            return closed;
        }

        private async Task<bool> Show(IMvxViewModel viewModel, Action runLifecycle, IMvxBundle presentationBundle, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                return false;
            }

            runLifecycle();

            var presenter = GetPresenter();
            if (presenter != null)
            {
                var request = new MvxViewModelInstanceRequest(viewModel) { PresentationValues = presentationBundle?.Data };
                if (!await presenter.Show(request))
                {
                    return false;
                }
            }
            else
            {
                lock (_lock)
                {
                    _shown.Remove(viewModel);
                    _shown.Add(viewModel);
                }
                viewModel.ViewAppearing();
                viewModel.ViewAppeared();
            }

            if (viewModel.InitializeTask != null)
            {
                await viewModel.InitializeTask;
            }
            return true;
        }

        private async Task<TResult> NavigateForResult<TResult>(IMvxViewModelResult<TResult> viewModel, Func<Task<bool>> navigate, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested)
            {
                return default;
            }

            var completion = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
            lock (_lock)
            {
                _results.AddOrUpdate(viewModel, completion);
            }
            viewModel.CloseCompletionSource = completion;

            // A cancelled navigation closes its view model and answers default right away.
            using (cancellationToken.Register(() =>
            {
                _ = Close(viewModel, default(TResult));
                completion.TrySetResult(null);
            }))
            {
                if (!await navigate())
                {
                    lock (_lock)
                    {
                        _results.Remove(viewModel);
                    }
                    return default;
                }
                var result = await completion.Task;
                return result == null ? default : (TResult)result;
            }
        }

        private void CompleteResult(IMvxViewModel viewModel, object result)
        {
            TaskCompletionSource<object> completion;
            lock (_lock)
            {
                if (!_results.TryGetValue(viewModel, out completion))
                {
                    return;
                }
                _results.Remove(viewModel);
            }
            completion.TrySetResult(result);
        }

        private static IMvxViewPresenter GetPresenter()
        {
            // MvvmCross shows and closes through the IMvxViewDispatcher it resolves from the
            // container, and it needs one to be registered. This stub looks for an
            // IMvxViewPresenter instead and keeps the shown view models itself when none is
            // registered.
            return Mvx.IoCProvider.CanResolve<IMvxViewPresenter>() ? Mvx.IoCProvider.Resolve<IMvxViewPresenter>() : null;
        }
    }
}
