/*
 * Carries a search pattern and its results grouped under headers. Each found element holds a
 * message, the pattern, the matched item and two view models. Only the group constructor creates
 * an empty element list, so SearchedElementsGroups stays null until it is assigned.
 */
using System.Collections.Generic;

namespace Application.Core.MvvmApp.Models
{
    public class SearchInputModel
    {
        public ICollection<SearchedElementsGroup> SearchedElementsGroups { get; set; }
        public string Pattern { get; set; }
    }

    public class SearchedElementsGroup
    {
        public string Header { get; set; }

        public ICollection<SearchedElement> SearchedElements { get; set; }

        public SearchedElementsGroup()
        {
            SearchedElements = new List<SearchedElement>();    
        }
    }

    public class SearchedElement
    {
        public string Message { get; set; }
        public string SearchPattern { get; set; }
        public object Item { get; set; }
        public MvvmApp.ViewModels.BaseViewModel ViewModel { get; set; }
        public MvvmApp.ViewModels.BaseViewModel SubViewModel { get; set; }
    }
}
