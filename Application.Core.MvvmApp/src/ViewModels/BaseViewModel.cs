/*
 * Provides the base classes for the view models here, in three forms. A non-generic one gets its
 * navigation service and messenger through its constructor or from the MvvmCross IoC container.
 * Two generic forms, for view models with a parameter or with a parameter and a result, resolve
 * the same services only in Initialize. Each form builds a command collection from its own methods
 * and creates a logger. The non-generic and parameter-and-result forms also hold a
 * CancellationTokenSource and a HostingModel and offer a CloseCommand; only the non-generic form
 * is disposable.
 */
using Application.Core.MvvmApp.Messages;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using NLog;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Application.Core.MvvmApp.ViewModels
{
    public abstract class BaseViewModel : MvxViewModel, IDisposable
    {
        #region Vars

        /// <summary>
        /// Holds messenger subscriptions that Dispose releases. The field is set to null once
        /// disposal runs.
        /// </summary>
        protected ICollection<MvxSubscriptionToken> _subscriptionTokens;
        protected Logger _logger;
        private bool disposedValue;

        #endregion Vars

        #region Properties

        public IMvxCommandCollection Commands { get; }
        protected IMvxNavigationService _navigationService { get; }
        protected IMvxViewModelLoader _loaderService { get; }
        protected IMvxMessenger _messenger { get; private set; }
        /// <summary>
        /// Derived dialog classes hide this with their own TokenSource, so cancelling one does not
        /// cancel the other.
        /// </summary>
        public CancellationTokenSource TokenSource { get; set; }
        public virtual string Title { get; set; } = string.Empty;
        public MvxViewModel HostingModel { get; set; }

        #endregion Properties

        #region Ctor

        protected BaseViewModel(IMvxNavigationService navigationService, IMvxMessenger messenger)
        {
            TokenSource = new CancellationTokenSource();
            // The builder reflects over the runtime object, so methods named with the Command
            // suffix in derived classes are exposed as well.
            Commands = new MvxCommandCollectionBuilder().BuildCollectionFor(this);

            _navigationService = navigationService;
            _messenger = messenger;
            // The view model loader is always resolved from the container, even when the other
            // services are injected.
            _loaderService = Mvx.IoCProvider.Resolve<IMvxViewModelLoader>();
            _subscriptionTokens = new List<MvxSubscriptionToken>();

            _logger = LogManager.GetCurrentClassLogger();
        }

        /// <summary>
        /// Resolves the services from the global IoC provider, so the container must be set up
        /// before any derived view model is constructed.
        /// </summary>
        protected BaseViewModel()
        {
            TokenSource = new CancellationTokenSource();
            Commands = new MvxCommandCollectionBuilder().BuildCollectionFor(this);

            _navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
            _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
            _loaderService = Mvx.IoCProvider.Resolve<IMvxViewModelLoader>();
            _subscriptionTokens = new List<MvxSubscriptionToken>();

            _logger = LogManager.GetCurrentClassLogger();
        }

        #endregion Ctor

        #region Commands

        /// <summary>
        /// Cancels outstanding work, leaves a fresh token for reuse, announces the close with the
        /// hosting model, then closes this view model.
        /// </summary>
        public virtual async Task CloseCommand()
        {
            TokenSource?.Cancel();
            TokenSource = new CancellationTokenSource();

            _messenger.Publish(new CloseDialogMessage(this, HostingModel));
            await _navigationService.Close(this);
        }

        #endregion Commands

        #region Renavigate

        /// <summary>
        /// These are defaults that derived classes can override: no renavigation, and a
        /// renavigation action that returns boxed false.
        /// </summary>
        public virtual bool Renavigate
        {
            get { return false; }
        }

        public virtual async Task<object> RenavigateAction()
        {
            return false;
        }

        public virtual async Task<object> RenavigateAction(object param)
        {
            return false;
        }

        #endregion Renavigate

        #region Untility

        /// <summary>
        /// Returns true unless overridden, letting navigation proceed.
        /// </summary>
        public virtual async Task<bool> BeforeNavigate()
        {
            return true;
        }

        #endregion Utility

        #region IDisposable Support

        /// <summary>
        /// The disposedValue guard makes repeated calls no-ops. Only an explicit Dispose disposes
        /// each subscription token, unsubscribing it from the messenger. Both paths drop the list
        /// reference.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    foreach (var item in _subscriptionTokens)
                    {
                        item.Dispose();
                    }
                    _subscriptionTokens.Clear();
                }
                _subscriptionTokens = null;

                disposedValue = true;
            }
        }

        /// <summary>
        /// The finalizer runs only if Dispose was not called. It passes false so the tokens, which
        /// may themselves already be finalized, are not touched.
        /// </summary>
        ~BaseViewModel()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(false);
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
        }

        #endregion IDisposable Support
    }

    /// <summary>
    /// Services are set in Initialize rather than in a constructor. MvvmCross calls Prepare before
    /// Initialize, so a Prepare override sees them all as null.
    /// </summary>
    public abstract class BaseViewModel<TParameter> : MvxViewModel<TParameter>
    {
        #region Properties

        public virtual string Title { get; set; } = string.Empty;

        public IMvxCommandCollection Commands { get; private set; }
        protected IMvxNavigationService _navigationService { get; private set; }
        protected IMvxViewModelLoader _loaderService { get; private set; }
        protected IMvxMessenger _messenger { get; private set; }

        protected Logger _logger { get; private set; }

        #endregion Properties

        #region Override functions

        /// <summary>
        /// Builds the commands here too, so the collection is empty until initialization.
        /// </summary>
        public override Task Initialize()
        {
            Commands = new MvxCommandCollectionBuilder().BuildCollectionFor(this);

            _navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
            _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();
            _loaderService = Mvx.IoCProvider.Resolve<IMvxViewModelLoader>();
            _logger = LogManager.GetCurrentClassLogger();

            return base.Initialize();
        }

        #endregion Override functions
    }

    /// <summary>
    /// Same lifecycle as the one-parameter form. TokenSource is also created only in Initialize, so
    /// it stays null until then.
    /// </summary>
    public abstract class BaseViewModel<TParameter, TResult> : MvxViewModel<TParameter, TResult>
    {
        #region Properties

        public virtual string Title { get; set; } = string.Empty;

        public IMvxCommandCollection Commands { get; private set; }
        protected IMvxNavigationService _navigationService { get; private set; }
        protected IMvxViewModelLoader _loaderService { get; private set; }
        protected IMvxMessenger _messenger { get; private set; }
        protected Logger _logger { get; private set; }

        public MvxViewModel HostingModel { get; set; }
        public CancellationTokenSource TokenSource { get; set; }

        #endregion Properties

        #region Override functions

        public override Task Initialize()
        {
            TokenSource = new CancellationTokenSource();
            Commands = new MvxCommandCollectionBuilder().BuildCollectionFor(this);

            _navigationService = Mvx.IoCProvider.Resolve<IMvxNavigationService>();
            _loaderService = Mvx.IoCProvider.Resolve<IMvxViewModelLoader>();
            _logger = LogManager.GetCurrentClassLogger();
            _messenger = Mvx.IoCProvider.Resolve<IMvxMessenger>();

            return base.Initialize();
        }

        #endregion Override functions

        #region Command functions

        /// <summary>
        /// This closes without a result; derived dialogs pass a result through their own
        /// CloseCommand overloads.
        /// </summary>
        public virtual async Task CloseCommand()
        {
            TokenSource?.Cancel();
            TokenSource = new CancellationTokenSource();

            _messenger.Publish(new CloseDialogMessage(this, HostingModel));
            await _navigationService.Close(this);
        }

        #endregion Command functions

        #region Overrite functions

        public override void ViewDisappearing()
        {
            base.ViewDisappearing();
        }

        #endregion Overrite functions
    }
}
