/*
 * Holds an inflated partition info row view and binds no model data to it.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.PartitionInfo.ViewHolders
{
    public class PartitionInfoViewHolder : RecyclerView.ViewHolder
    {
        public PartitionInfoViewHolder(View view) : base(view) { }
    }
}
