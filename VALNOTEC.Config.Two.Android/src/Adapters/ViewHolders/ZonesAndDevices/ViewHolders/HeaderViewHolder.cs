/*
 * Holds the single text view of a section header row. It has no binding logic, and with a null
 * view the Header property stays null.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using static Application.Core.Resources.Resource;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.ZonesAndDevices.ViewHolders
{
    public class HeaderViewHolder : RecyclerView.ViewHolder
    {
        public TextView Header { get; }

        public HeaderViewHolder(View view) : base(view)
        {
            if (view == null)
            {
                return;
            }

            Header = view.FindViewById<TextView>(Resource.Id.textView1);
        }
    }
}
