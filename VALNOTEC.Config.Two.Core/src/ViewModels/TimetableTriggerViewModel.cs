/*
 * Holds the inputs of a timetable trigger, a time and a set of days of the week, shown in one
 * timetable group.
 */
using Application.Core.MvvmApp.Models.ListModels;
using Application.Core.MvvmApp.ViewModels;
using Application.Core.Resources;
using System.Collections.Generic;

namespace VALNOTEC.Config.Two.Core.ViewModels
{
    public class TimetableTriggerViewModel : BaseViewModel
    {
        private GroupListItemModel _timetableGroup = new GroupListItemModel { Text = Resource.Timetable };
        private DaysOfWeekListItemModel _daysOfWeekListItem = new DaysOfWeekListItemModel();
        private TimeListItemModel _time = new TimeListItemModel { Text = Resource.Time };

        public GroupListItemModel TimetableGroup { get => _timetableGroup; set => SetProperty(ref _timetableGroup, value); }

        public DaysOfWeekListItemModel DaysOfWeekListItem { get => _daysOfWeekListItem; set => SetProperty(ref _daysOfWeekListItem, value); }

        public TimeListItemModel Time { get => _time; set => SetProperty(ref _time, value); }


        public TimetableTriggerViewModel()
        {
            InitializeGroups();
        }

        private void InitializeGroups()
        {
            // The group holds the backing items themselves, so assigning new objects to Time or
            // DaysOfWeekListItem later leaves the group showing the old ones.
            TimetableGroup.Items = new List<ListItemModel>
            {
                _time,
                _daysOfWeekListItem,
            };
        }
    }
}
