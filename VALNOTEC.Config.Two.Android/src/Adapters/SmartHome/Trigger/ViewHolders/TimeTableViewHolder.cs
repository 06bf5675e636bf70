/*
 * Shows a timetable trigger row with a fixed "TimeTable" icon, the trigger's TimeText as the name
 * and its DaysText as the info. OnBindListItem stores the trigger, subscribes to its
 * PropertyChanged and paints every view through InitValues. Later TimeText and DaysText
 * notifications refresh only the matching text view.
 */
using System.ComponentModel;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using VALNOTEC.Config.Two.Android.Adapters.ViewHolders;
using VALNOTEC.Config.Two.Android.Utils;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using MvvmCross;
using Application.Core.MvvmApp.Services;

namespace VALNOTEC.Config.Two.Android.Adapters.SmartHome.Trigger.ViewHolders
{
    public class TimeTableViewHolder : RecyclerView.ViewHolder, IBindableViewHolder
    {
        readonly IColorService _colorService;
        TimetableTriggerObservable _timetableTrigger;


        public ImageView Image { get; }
        public TextView Name { get; }
        public TextView Info { get; }
        public View Label { get; }

        public TimeTableViewHolder(View view) : base(view)
        {
            if (view == null)
            {
                // With a null view no lookups happen and all views stay null.
                return;
            }

            _colorService = Mvx.IoCProvider.Resolve<IColorService>();
            Image = view.FindViewById<ImageView>(Resource.Id.ListItemIconButton);
            Name = view.FindViewById<TextView>(Resource.Id.NameTextView);
            Info = view.FindViewById<TextView>(Resource.Id.InfoTextView);
            Label = view.FindViewById<View>(Resource.Id.ListItemLabel);
        }

        public void OnBindListItem(object listItem)
        {
            // Anything other than a TimetableTriggerObservable, including null, is ignored.
            if (!(listItem is TimetableTriggerObservable timetableTrigger))
            {
                return;
            }

            _timetableTrigger = timetableTrigger;

            // Removing first keeps a single handler on a trigger that is bound more than once.
            _timetableTrigger.PropertyChanged -= ProprtyChangedAction;
            _timetableTrigger.PropertyChanged += ProprtyChangedAction;
            // Must come after the assignment, because InitValues reads the field and not
            // timetableTrigger.
            InitValues(timetableTrigger);
        }

        private void ProprtyChangedAction(object sender, PropertyChangedEventArgs args)
        {
            switch (args.PropertyName)
            {
                case nameof(_timetableTrigger.TimeText):
                    Name.Text = _timetableTrigger.TimeText;
                    break;
                case nameof(_timetableTrigger.DaysText):
                    Info.Text = _timetableTrigger.DaysText;
                    break;
            }
        }

        private void InitValues(TimetableTriggerObservable timetableTrigger)
        {
            // The icon name is fixed, so no property change redraws it.
            Functions.AddSvgImage(Image, "TimeTable", _colorService.GetColorString(2130772588), 50);
            Info.Text = _timetableTrigger.DaysText;
            Name.Text = _timetableTrigger.TimeText;
            // Among these holders, only timetable rows use this label color id.
            Label.SetBackgroundResource(_colorService.GetColorId(2130772696));
        }
    }
}
