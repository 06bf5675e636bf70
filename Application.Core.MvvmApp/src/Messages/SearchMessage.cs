/*
 * Messenger message that carries search text and grouped search results. SearchText is a public
 * mutable field, unlike the get-only collection, so any holder of the message can reassign it.
 */
using System.Collections.Generic;
using Application.Core.MvvmApp.Models;
using MvvmCross.Plugin.Messenger;

namespace Application.Core.MvvmApp.Messages
{
    public class SearchMessage : MvxMessage
    {
        public string SearchText;
        public ICollection<SearchedElementsGroup> SearchElementsGroups { get; }
        public SearchMessage(object sender, ICollection<SearchedElementsGroup> searchElementsGroups, string searchText) : base(sender)
        {
            SearchElementsGroups = searchElementsGroups;
            SearchText = searchText;
        }
    }
}
