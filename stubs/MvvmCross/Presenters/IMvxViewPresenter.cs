// Stand-in for MvvmCross: the presenter seam between navigation and the platform views (MvvmCross.Presenters).
using System;
using System.Threading.Tasks;
using MvvmCross.ViewModels;

namespace MvvmCross.Presenters
{
    /// <summary>
    /// Registered in the IoC container by the platform setup; MvxNavigationService hands every shown
    /// view model (as an MvxViewModelInstanceRequest) and every close to it.
    /// </summary>
    public interface IMvxViewPresenter
    {
        Task<bool> Show(MvxViewModelRequest request);
        Task<bool> ChangePresentation(MvxPresentationHint hint);
        Task<bool> Close(IMvxViewModel viewModel);
        void AddPresentationHintHandler<THint>(Func<THint, Task<bool>> action) where THint : MvxPresentationHint;
    }
}
