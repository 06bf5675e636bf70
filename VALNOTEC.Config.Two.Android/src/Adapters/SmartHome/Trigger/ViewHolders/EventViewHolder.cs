/*
 * Shows one rules Event trigger as a row: a fixed calendar icon, the event text and a purple
 * label. OnBindListItem ignores anything that is not an Event; otherwise it stores the event and
 * fills the views once, and nothing updates the row after that.
 */
using System.ComponentModel;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using Application.Core.MvvmApp.Services;
using Application.Core.Tcl.Domain.Events;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using MvvmCross;

namespace VALNOTEC.Config.Two.Android.Adapters.SmartHome.Trigger.ViewHolders
{
    public class EventViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        private readonly IColorService _colorService;

        private Event _event;

        public ImageView Image { get; }
        public TextView Name { get; }
        public View Label { get; }

        public EventViewHolder(View view) : base(view)
        {
            // A null view leaves the color service and the view properties unset.
            if (view == null) return;
            _colorService = Mvx.IoCProvider.Resolve<IColorService>();

            Image = view.FindViewById<ImageView>(Resource.Id.icon);
            Name = view.FindViewById<TextView>(Resource.Id.name);
            Label = view.FindViewById(Resource.Id.label);
        }

        public void OnBindListItem(object listItem)
        {
            // Null or any other item type leaves the row as its previous bind left it.
            var rulesEvent = listItem as Event;

            if (rulesEvent == null)
            {
                return;
            }

            _event = rulesEvent;
            InitValues(rulesEvent);
        }

        private void ProprtyChangedAction(object sender, PropertyChangedEventArgs args)
        {
        }

        private void InitValues(Event tclEvent) 
        {
            // The icon name is fixed, so every event row shows the same image, tinted with the
            // activated control color.
            Functions.AddSvgImage(Image, "CalendarText", _colorService.GetColorString(Resource.Color.color_control_activated),50);
            Name.Text = tclEvent.Text;
            Label.SetBackgroundResource(_colorService.GetColorId(Resource.Color.purple));
        }
    }
}
