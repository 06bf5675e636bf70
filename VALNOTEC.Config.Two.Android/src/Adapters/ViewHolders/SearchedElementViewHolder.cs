/*
 * Holds the single text view of a search-result row so an adapter can fill it; a null view leaves
 * Element null.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using RecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders
{
    [Preserve(AllMembers = true)]
    public class SearchedElementViewHolder : RecyclerView.ViewHolder
    {
        public TextView Element { get; }

        public SearchedElementViewHolder(View view) 
            : base(view)
        {
            if (view == null) return;
            Element = view.FindViewById<TextView>(Resource.Id.element);
        }
    }
}
