/*
 * Holds a separator row's inflated view; it binds no data to it.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.Menu.ViewHeaders
{
    public class MenuSeparatorModelViewHolder : RecyclerView.ViewHolder
    {
        public MenuSeparatorModelViewHolder(View view) : base(view) { }
    }
}
