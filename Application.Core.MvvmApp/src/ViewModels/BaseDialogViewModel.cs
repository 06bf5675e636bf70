/*
 * Provides abstract dialog view models in two forms: one with no parameter or result, and one that
 * takes a TParameter and returns a TResult when closed. Both add StaysOnTop and redeclare
 * HostingModel and TokenSource with new. Their CloseCommand cancels the current token, installs a
 * fresh one, publishes a CloseDialogMessage naming this dialog and its HostingModel, and then
 * closes the dialog through the navigation service.
 */
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Application.Core.MvvmApp.ViewModels
{
    public abstract class BaseDialogViewModel : BaseViewModel, IDialogWindow
    {
        #region Properties

        public bool StaysOnTop { get; set; }
        /// <summary>
        /// These new declarations are separate properties from the ones in BaseViewModel. Code
        /// holding the object as a BaseViewModel reads and writes the base class's own HostingModel
        /// and TokenSource, not these.
        /// </summary>
        public new MvxViewModel HostingModel { get; set; }
        public new CancellationTokenSource TokenSource { get; set; }
        /// <summary>
        /// Exposes the base class's subscription list so callers can register tokens to be released
        /// on Dispose. It returns null once the view model has been disposed.
        /// </summary>
        public ICollection<MvxSubscriptionToken> SubscriptionTokens { get { return _subscriptionTokens; } }

        #endregion Properties

        #region Ctor

        protected BaseDialogViewModel() : base()
        {
            TokenSource = new CancellationTokenSource();
        }

        #endregion Ctor

        #region Commands

        public virtual async Task CloseCommand()
        {
            // Cancelling first stops work tied to this dialog's token. The replacement lets the
            // same instance run new work if it is shown again.
            TokenSource?.Cancel();
            TokenSource = new CancellationTokenSource();

            // The message goes out before navigation closes the view.
            _messenger.Publish(new Messages.CloseDialogMessage(this, HostingModel));
            await _navigationService.Close(this);
        }

        #endregion Commands
    }

    public abstract class BaseDialogViewModel<TParameter, TResult> :
        BaseViewModel<TParameter, TResult>, IDialogWindow
    {
        #region Properties

        public bool StaysOnTop { get; set; }
        public new MvxViewModel HostingModel { get; set; }
        public new CancellationTokenSource TokenSource { get; set; }

        #endregion Properties

        #region Ctor

        protected BaseDialogViewModel() : base()
        {
            TokenSource = new CancellationTokenSource();
        }

        #endregion Ctor

        #region Commands

        /// <summary>
        /// The messenger and navigation service are resolved only in the base Initialize, so this
        /// must not run before MvvmCross has initialized the view model.
        /// </summary>
        public virtual async Task CloseCommand(TResult result)
        {
            TokenSource?.Cancel();
            TokenSource = new CancellationTokenSource();

            _messenger.Publish(new Messages.CloseDialogMessage(this, HostingModel));
            await _navigationService.Close(this, result);
        }

        #endregion Commands
    }
}
