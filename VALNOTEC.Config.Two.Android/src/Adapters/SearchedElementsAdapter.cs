/*
 * Feeds a RecyclerView with search results, each row showing an element's message with the part
 * matching its search pattern made bold. The elements are held in _searchedElements. Add,
 * ChangeCollection and Clear change that list, and each calls NotifyDataSetChanged so the whole
 * list is rebound. A tapped row is mapped back to its element through the RecyclerView given to
 * the constructor, and that element is handed to the SearchViewModel for navigation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Models;
using Application.Core.MvvmApp.ViewModels;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using static AndroidX.RecyclerView.Widget.RecyclerView;
using Object = Java.Lang.Object;

namespace VALNOTEC.Config.Two.Android.Adapters
{
    public class SearchedElementsAdapter : Adapter
    {
        private readonly SearchViewModel _searchViewModel;
        /// <summary>
        /// SelectEvent uses this to turn a tapped row view into its adapter position.
        /// </summary>
        private readonly RecyclerView _recyclerView;

        private ICollection<SearchedElement> _searchedElements = new List<SearchedElement>();

        public SearchedElementsAdapter(SearchViewModel searchViewModel, RecyclerView recyclerView)
        {
            _searchViewModel = searchViewModel;
            _recyclerView = recyclerView;
        }

        public void Add(SearchedElement searchedElement)
        {
            _searchedElements.Add(searchedElement);
            NotifyDataSetChanged();
        }

        /// <summary>
        /// The collection must not be null, because foreach over null throws. Its elements are
        /// appended to the current list rather than replacing it.
        /// </summary>
        public void Add(ICollection<SearchedElement> searchedElement)
        {
            foreach (var element in searchedElement)
                _searchedElements.Add(element);

            NotifyDataSetChanged();
        }

        public void ChangeCollection(ICollection<SearchedElement> searchedElements)
        {
            // The caller's collection is kept by reference, so later Add and Clear calls change
            // that same collection.
            _searchedElements = searchedElements;
            NotifyDataSetChanged();
        }

        public void Clear()
        {
            _searchedElements.Clear();
            NotifyDataSetChanged();
        }

        public SearchedElement GetItem(int position)
        {
            return _searchedElements.ElementAt(position);
        }

        public override void OnBindViewHolder(ViewHolder holder, int position)
        {
            if (!(holder is SearchedElementViewHolder searchedElementViewHolder))
            {
                return;
            }

            var element = _searchedElements.ElementAt(position);

            searchedElementViewHolder.Element.TextFormatted = Functions.MakeSectionOfTextBold(element.Message, element.SearchPattern);

            // Removing before adding keeps exactly one SelectEvent subscription when a recycled
            // holder is bound again; removing a handler that was never added does nothing.
            holder.ItemView.Click -= SelectEvent;
            holder.ItemView.Click += SelectEvent;
        }

        public override ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            return new SearchedElementViewHolder(LayoutInflater.From(parent.Context)
                .Inflate(Resource.Layout.ListItemSearchedElement, parent, false));
        }

        public override int ItemCount
        {
            get { return _searchedElements.Count; }
        }

        private void SelectEvent(object sender, EventArgs e)
        {
            if (!FastClickLock.CanClick())
                return;

            var position = _recyclerView.GetChildAdapterPosition((View)sender);
            // RecyclerView returns NoPosition for a view that is no longer tied to an adapter
            // position, and such a tap is dropped.
            if (position == NoPosition)
                return;
            var selectedItem = _searchedElements.ElementAt(position);

            _searchViewModel.NavigateToSelectedItemCommand(selectedItem);
        }
    }
}
