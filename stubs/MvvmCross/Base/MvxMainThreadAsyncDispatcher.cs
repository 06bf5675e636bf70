// Stand-in for MvvmCross: main-thread dispatching (MvvmCross.Base).
using System;
using System.Threading.Tasks;

namespace MvvmCross.Base
{
    public interface IMvxMainThreadAsyncDispatcher
    {
        Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true);
        Task ExecuteOnMainThreadAsync(Func<Task> action, bool maskExceptions = true);
    }

    /// <summary>
    /// Runs the action inline on the calling thread; masked exceptions are traced, not thrown.
    /// </summary>
    public class MvxMainThreadAsyncDispatcher : IMvxMainThreadAsyncDispatcher
    {
        private static readonly MvxMainThreadAsyncDispatcher _inline = new MvxMainThreadAsyncDispatcher();

        /// <summary>
        /// The registered dispatcher, or the inline one when none is registered.
        /// </summary>
        public static IMvxMainThreadAsyncDispatcher Current =>
            Mvx.IoCProvider.CanResolve<IMvxMainThreadAsyncDispatcher>() ? Mvx.IoCProvider.Resolve<IMvxMainThreadAsyncDispatcher>() : _inline;

        public Task ExecuteOnMainThreadAsync(Action action, bool maskExceptions = true)
        {
            return ExecuteOnMainThreadAsync(() =>
            {
                action();
                return Task.CompletedTask;
            }, maskExceptions);
        }

        public async Task ExecuteOnMainThreadAsync(Func<Task> action, bool maskExceptions = true)
        {
            try
            {
                await action();
            }
            catch (Exception exception) when (maskExceptions)
            {
                System.Diagnostics.Trace.TraceError($"Exception masked on main thread: {exception}");
            }
        }
    }
}
