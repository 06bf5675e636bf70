/*
 * Shows search results grouped under headers, and each group row holds its own nested RecyclerView
 * of elements. The groups are kept in _searchedElementsGroups and changed through Add,
 * ChangeCollection and Clear, each followed by NotifyDataSetChanged. On bind, the row's header
 * text is set and a fresh SearchedElementsAdapter is built from the group's SearchedElements. That
 * adapter gets the shared SearchViewModel, so a tap in any nested list reaches the same view
 * model. The activity supplies the context for the divider and for the nested layout manager.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.ViewModels;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Decorators;
using static AndroidX.RecyclerView.Widget.RecyclerView;

namespace VALNOTEC.Config.Two.Android.Adapters
{
    public class SearchedElementsGroupAdapter : Adapter
    {
        private readonly Activity _activity;
        private readonly SearchViewModel _searchViewModel;

        private ICollection<SearchedElementsGroup> _searchedElementsGroups;

        public SearchedElementsGroupAdapter(Activity activity, SearchViewModel searchViewModel)
        {
            _activity = activity;
            _searchViewModel = searchViewModel;
            _searchedElementsGroups = new List<SearchedElementsGroup>();
        }

        public void Add(SearchedElementsGroup searchedElementsGroup)
        {
            _searchedElementsGroups.Add(searchedElementsGroup);
            NotifyDataSetChanged();
        }

        /// <summary>
        /// A null collection is ignored, and the list and the view stay unchanged.
        /// </summary>
        public void Add(ICollection<SearchedElementsGroup> searchedElementsGroups)
        {
            if (searchedElementsGroups == null)
            {
                return;
            }

            foreach (var searchedElementsGroup in searchedElementsGroups)
            {
                _searchedElementsGroups.Add(searchedElementsGroup);
            }

            NotifyDataSetChanged();
        }

        public void ChangeCollection(ICollection<SearchedElementsGroup> searchedElementsGroups)
        {
            // The collection is stored by reference and may be null; in that case ItemCount
            // reports 0.
            _searchedElementsGroups = searchedElementsGroups;
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            _searchedElementsGroups.Clear();
            NotifyDataSetChanged();
        }

        public SearchedElementsGroup GetItem(int position)
        {
            return _searchedElementsGroups.ElementAt(position);
        }

        public override void OnBindViewHolder(ViewHolder holder, int position)
        {
            if (!(holder is SearchedElementsGroupViewHolder searchedElementViewHolder))
            {
                return;
            }

            SearchedElementsGroup selectedElement = _searchedElementsGroups.ElementAt(position);
            searchedElementViewHolder.Header.Text = selectedElement.Header;

            // The divider decoration and the layout manager are added to the nested list only once;
            // each bind gives it a new adapter holding the row's elements.
            var recyclerView = holder.ItemView.FindViewById<RecyclerView>(Resource.Id.SearchListRecyclerView);
            // The nested RecyclerView is passed in so that the inner adapter can map a tapped row
            // back to its position within that group.
            var searchedElementsAdapter = new SearchedElementsAdapter(_searchViewModel, recyclerView);
            searchedElementsAdapter.Add(selectedElement.SearchedElements);
            if (recyclerView.ItemDecorationCount == 0)
            {
                var dividerItemDecoration = new DividerItemDecoration(_activity);
                recyclerView.AddItemDecoration(dividerItemDecoration);
            }
            recyclerView.SetAdapter(searchedElementsAdapter);
            // The inner list takes no part in nested scrolling, so scrolling is left to the outer
            // list.
            recyclerView.NestedScrollingEnabled = false;
            if (recyclerView.GetLayoutManager() == null)
            {
                // With AutoMeasureEnabled the layout manager measures the nested list by its
                // content, so a group row grows to fit all of its elements.
                var layoutManager = new LinearLayoutManager(_activity, LinearLayoutManager.Vertical, false)
                {
                    AutoMeasureEnabled = true
                };
                recyclerView.SetLayoutManager(layoutManager);
            }
        }

        public override ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new SearchedElementsGroupViewHolder(LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.ListItemSearchedElementGroup, parent, false));
        }

        /// <summary>
        /// The null-conditional and the fallback cover a null stored by ChangeCollection, which
        /// gives 0 rows instead of throwing.
        /// </summary>
        public override int ItemCount => _searchedElementsGroups?.Count ?? 0;
    }
}
