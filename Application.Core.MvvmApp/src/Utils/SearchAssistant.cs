/*
 * Provides a text search over list items, plus a static hook that lets a navigated dialog react to
 * a chosen search result. AddGroup walks a visible group and its items recursively, and
 * AddSearchElement tests one plain text entry. Both build an arrow-joined path string, optionally
 * prefixed, and add a SearchedElement when the path contains the search text, ignoring case.
 * SearchViewModel sets the shared SearchedElement and then calls Search to raise SearchAction for
 * subscribers.
 */
using System;
using System.Linq;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.ViewModels;

namespace Application.Core.MvvmApp.Utils
{
	public class SearchAssistant
	{
		public static event Action SearchAction;
		public static SearchedElement SearchedElement { get; set; }

		public static void Search()
		{
			SearchAction?.Invoke();
		}

		/// <summary>
		/// For example, prefix "A", group text "B" and item string "C" give "A -&gt; B -&gt; C",
		/// which matches the search text "b -&gt; c". An empty search text matches every visible
		/// item, because string.Contains with an empty string returns true.
		/// </summary>
		public static void AddGroup(BaseViewModel sender, GroupListItemModel group, SearchedElementsGroup searchElementsGroups,
			string searchText, string prefix = null, BaseViewModel subViewModel = null)
		{
			// A hidden group contributes nothing, including its nested items.
			if(!group.IsVisible)
				return;

			foreach (var item in group.Items)
			{
				var itemString = string.Join(" -> ", group.Text, item.ToSearchingString());
				var searchedString = string.IsNullOrEmpty(prefix) ? itemString : string.Join(" -> ", prefix, itemString);

                // A hidden item is skipped before the child check as well, so its children are
                // never searched.
                if (!item.IsVisible)
                    continue;

				if (searchedString.ToLower().Contains(searchText.ToLower()))
				{
					searchElementsGroups.SearchedElements.Add(new SearchedElement
					{
						Item = item,
						Message = searchedString,
						ViewModel = sender,
						SubViewModel = subViewModel
					});
				}

                if (item.Items == null || item.Items.Count <= 0)
                    continue;

                // Child items are searched under the parent group's text, and subViewModel is
                // passed down, so nested matches carry the same SubViewModel.
                var grp = new GroupListItemModel { Text = group.Text, Items = item.Items };
                AddGroup(sender, grp, searchElementsGroups, searchText, prefix, subViewModel);
            }
		}

		/// <summary>
		/// Applies the same path building and case-insensitive match as AddGroup, but to a fixed
		/// pair of texts, so the added element has no Item.
		/// </summary>
		public static void AddSearchElement(BaseViewModel sender, string groupText, string elementText, SearchedElementsGroup searchElementsGroups,
			string searchText, string prefix = null, BaseViewModel subViewModel = null)
		{
			var itemString = string.Join(" -> ", groupText, elementText);
			var searchedString = string.IsNullOrEmpty(prefix) ? itemString : string.Join(" -> ", prefix, itemString);

			if (searchedString.ToLower().Contains(searchText.ToLower()))
			{
				searchElementsGroups.SearchedElements.Add(new SearchedElement
				{
					Item = null,
					Message = searchedString,
					ViewModel = sender,
					SubViewModel = subViewModel
				});
			}
		}
	}
}
