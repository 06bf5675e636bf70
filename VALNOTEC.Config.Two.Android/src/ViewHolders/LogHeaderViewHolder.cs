/*
 * Holds the single header text view of a log section row. The lookup is skipped when the view is
 * null.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace VALNOTEC.Config.Two.Android.ViewHolders
{
    public class LogHeaderViewHolder : RecyclerView.ViewHolder
    {
        #region Properties

        public TextView Header { get; }
        #endregion

        #region Constructors

        public LogHeaderViewHolder(View view) : base(view)
        {
            if (view == null)
            {
                return;
            }

            Header = view.FindViewById<TextView>(Resource.Id.LogHeaderText);
        }

        #endregion
    }
}
