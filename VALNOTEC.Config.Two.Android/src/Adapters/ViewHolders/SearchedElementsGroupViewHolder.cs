/*
 * Holds a search-result group row's header text and its nested list of elements, both looked up
 * from the inflated view.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders
{
    [Preserve(AllMembers = true)]
    public class SearchedElementsGroupViewHolder : RecyclerView.ViewHolder
    {
        public TextView Header { get; }
        public RecyclerView Elements { get; }

        public SearchedElementsGroupViewHolder(View view) 
            : base(view)
        {
            // With a null view, both Header and Elements stay null.
            if (view == null) return;

            Header = view.FindViewById<TextView>(Resource.Id.Text);
            Elements = view.FindViewById<RecyclerView>(Resource.Id.elements);
        }
    }
}
