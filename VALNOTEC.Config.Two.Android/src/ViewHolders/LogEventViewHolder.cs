/*
 * Holds the widgets of one log event row: the event text, its time and an image loaded through
 * FFImageLoading's ImageViewAsync.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using FFImageLoading.Views;

namespace VALNOTEC.Config.Two.Android.ViewHolders
{
    public class LogEventViewHolder : RecyclerView.ViewHolder
    {
        #region Properties

        public TextView Content { get; }
        public TextView Time { get; set; }
        public ImageViewAsync Image { get; set; }

        #endregion

        #region Constructors

        public LogEventViewHolder(View view) : base(view)
        {
            // With a null view, all three widget properties stay null.
            if (view == null)
            {
                return;
            }

            Content = view.FindViewById<TextView>(Resource.Id.LogeventText);
            Time = view.FindViewById<TextView>(Resource.Id.Time);
            Image = view.FindViewById<ImageViewAsync>(Resource.Id.LogEventImage);
        }

        #endregion
    }
}
