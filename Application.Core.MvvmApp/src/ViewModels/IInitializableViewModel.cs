/*
 * Contract for view models initialized with one element of type T.
 */
using Application.Core.MvvmApp.Messages;

namespace Application.Core.MvvmApp.ViewModels
{
    public interface IInitializableViewModel<T>
    {
        void Initialize(T element);
    }
}
