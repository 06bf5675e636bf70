/*
 * Contract for view models that run a search from a sender, a search message and a searched group.
 */
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;

namespace Application.Core.MvvmApp.ViewModels
{
    public interface ISearchViewModel
    {
        void Search(BaseViewModel sender, SearchMessage message, SearchedElementsGroup searchedElementGroup);
    }
}
