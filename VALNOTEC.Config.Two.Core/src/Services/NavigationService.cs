/*
 * Subclasses the MvvmCross navigation service, passing its navigation cache and view model loader
 * to the base class. Both Close overloads forward to the base implementation with the same
 * arguments, so closing behaves exactly as in MvvmCross. A class logger is created at
 * construction.
 */
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using NLog;
using System.Threading;
using System.Threading.Tasks;

namespace VALNOTEC.Config.Two.Core.Services
{
    public class NavigationService : MvxNavigationService, IMvxNavigationService
    {
        private Logger _logger;

        public NavigationService(IMvxNavigationCache navigationCache, IMvxViewModelLoader viewModelLoader) : base(navigationCache, viewModelLoader)
        {
            _logger = LogManager.GetCurrentClassLogger();
        }

        public override Task<bool> Close(IMvxViewModel viewModel, CancellationToken cancellationToken = default(CancellationToken))
        {
            return base.Close(viewModel, cancellationToken);
        }

        /// <summary>
        /// The typed overload hands the result through to the base call, which delivers it to
        /// whoever awaited this view model.
        /// </summary>
        public override Task<bool> Close<TResult>(IMvxViewModelResult<TResult> viewModel, TResult result, CancellationToken cancellationToken = default(CancellationToken))
        {
            return base.Close(viewModel, result, cancellationToken);
        }
    }
}
