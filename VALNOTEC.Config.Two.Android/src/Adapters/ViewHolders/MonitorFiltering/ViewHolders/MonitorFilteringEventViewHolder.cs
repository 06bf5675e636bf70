/*
 * Holds the views of one monitor filtering event row and fills them from a
 * MonitorFilteringEventType. The check box mirrors IsSelected, the label shows the event class's
 * enum description, and the icon is drawn from an SVG resource tinted with the item's color.
 */
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using AndroidX.ViewPager.Widget;
using Application.Core.Domain.Monitor;
using Application.Core.MvvmApp.Services;
using Application.Core.Utils;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders.MonitorFiltering;
using MvvmCross;
using static VALNOTEC.Config.Two.Android.Utils.Functions;

namespace VALNOTEC.Config.Two.Android.Adapters.ViewHolders.MonitorFiltering.ViewHolders
{
    public class MonitorFilteringEventViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        public TextView EventClass { get; }
        public CheckBox ComboBox { get; set; }
        public ImageView Icon { get; set; }

        public MonitorFilteringEventViewHolder(View view) : base(view)
        {
            // With a null view the lookups are skipped and all three view properties stay null.
            if (view == null)
            {
                return;
            }

            EventClass = view.FindViewById<TextView>(Resource.Id.lblMonitorEventType);
            ComboBox = view.FindViewById<CheckBox>(Resource.Id.cbMonitorFiltering);
            Icon = view.FindViewById<ImageView>(Resource.Id.img);
        }

        public void OnBindListItem(object listItem)
        {
            if (!(listItem is MonitorFilteringEventType item))
            {
                return;
            }

			ComboBox.Checked = item.IsSelected;
			EventClass.Text = item.EventClass.EnumDescriptionToString();
            // The color service is resolved from the MvvmCross container on every bind. It turns
            // the item's ImageColor into the color string that AddSvgImage uses.
            var colorString = Mvx.IoCProvider.Resolve<IColorService>().GetColorString(item.ImageColor);
            AddSvgImage(Icon, item.ImageResourceName, colorString, 50);
        }
    }
}
