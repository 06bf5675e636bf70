using System.Collections.Generic;
using System.Linq;
using Application.Core.MvvmApp.Messages;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.Utils;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;

namespace Application.Core.MvvmApp.ViewModels
{
	/// <summary>
	/// Runs the search screen. Setting FilterText publishes a SearchMessage carrying an empty list
	/// for subscribers to fill. The screen keeps only the groups with results and stamps the filter
	/// text on each element as its SearchPattern. Choosing a result either navigates to a dialog
	/// view model and notifies SearchAssistant, or closes this screen and returns the element to
	/// the caller.
	/// </summary>
	public class SearchViewModel : BaseViewModel<SearchInputModel, SearchedElement>
	{
		private readonly IMvxNavigationService _navigationService;

		public string FilterText
		{
			get => _filterText;
			set
			{
				SetProperty(ref _filterText, value);

				ChangeFilteringText(value);
			}
		}

		public ICollection<SearchedElementsGroup> SearchedElementsGroups
		{
			get => _searchedElementsGroups;
			set => SetProperty(ref _searchedElementsGroups, value);
		}

		private string _filterText;
		private ICollection<SearchedElementsGroup> _searchedElementsGroups;

		public SearchViewModel(IMvxNavigationService navigationService)
		{
			_navigationService = navigationService;
		}

		public async void NavigateToSelectedItemCommand(SearchedElement searchedElement)
		{
			if (searchedElement == null)
				return;

			// A dialog target is opened on top of the search screen and then told which element
			// was picked through SearchAssistant's shared state and event. Any other target is
			// handed back as this screen's result.
			if (searchedElement.ViewModel is BaseDialogViewModel)
			{
				await _navigationService.Navigate(searchedElement.ViewModel);
				SearchAssistant.SearchedElement = searchedElement;
				SearchAssistant.Search();
				return;
			}

			await _navigationService.Close(this, searchedElement);
		}

		/// <summary>
		/// A null input leaves the groups unset. Otherwise only groups with at least one element
		/// are kept.
		/// </summary>
		public override void Prepare(SearchInputModel inputModel)
		{
			if (inputModel == null)
				return;

			SearchedElementsGroups = inputModel.SearchedElementsGroups.Where(e => e.SearchedElements.Count > 0).ToList();

			foreach (var group in SearchedElementsGroups)
			{
				foreach (var element in group.SearchedElements)
				{
					element.SearchPattern = inputModel.Pattern;
				}
			}
		}

		public void ClearFilterTextCommand()
		{
			FilterText = string.Empty;
		}

		public void ChangeFilteringText(string filteringText)
		{
			if (string.IsNullOrEmpty(filteringText))
			{
				SearchedElementsGroups = null;
				return;
			}

			var search = new List<SearchedElementsGroup>();
			// The list is read right after Publish, so results appear only if subscribers have
			// added their groups by the time Publish returns.
			Mvx.IoCProvider.Resolve<IMvxMessenger>().Publish(new SearchMessage(this, search, filteringText));

            var found = search.Where(e => e.SearchedElements.Count > 0).ToList();

			foreach (var group in found)
			{
				foreach (var element in group.SearchedElements)
				{
					element.SearchPattern = filteringText;
				}
			}
			SearchedElementsGroups = found;
		}
    }
}
