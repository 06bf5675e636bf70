/*
 * Contract for dialog view models with a title, a stay-on-top flag, a hosting view model and a
 * cancellation source.
 */
using System.Threading;

using MvvmCross.ViewModels;

namespace Application.Core.MvvmApp.ViewModels
{
    public interface IDialogWindow
    {
        string Title { get; set; }

        bool StaysOnTop { get; set; }

        MvxViewModel HostingModel { get; set; }

        CancellationTokenSource TokenSource { get; set; }
    }
}
