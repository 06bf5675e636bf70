/*
 * Contract for an adapter with a selecting mode, selection by index or of all items, and a query
 * for the selected items.
 */
using System.Collections.Generic;
using Android.Views;

namespace VALNOTEC.Config.Two.Android.Adapters
{
    public interface IGroupSelectingAdapter<T>
    {
        void StartSelecting();

        void EndSelecting();

        void Select(int index, View view);

        void SelectAll();

        void UnselectAll();

        bool IsSelectingMode();

        ICollection<T> GetAllSelectedItems();
    }
}
