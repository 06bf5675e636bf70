/*
 * Provides a row whose Text is the days-of-week label and whose collection holds all seven
 * weekdays, each with its localized shortcut and each selected from the start.
 */
using System;
using System.Collections.Generic;
using Application.Core.Resources;

namespace Application.Core.MvvmApp.Models.ListModels
{
    public class DaysOfWeekListItemModel : ListItemModel
    {
        /// <summary>
        /// The private setter means only this class replaces the collection.
        /// </summary>
        public ICollection<DayOfWeekModel> DaysOfWeek { get; private set; }

        public DaysOfWeekListItemModel()
        {
            Text = Resource.DaysOfWeek;

            InitializeDaysOfWeekCollection();
        }

        void InitializeDaysOfWeekCollection()
        {
            // Monday comes first and Sunday last; each DayOfWeekModel starts selected through its
            // own constructor.
            DaysOfWeek = new List<DayOfWeekModel>
            {
                new DayOfWeekModel { DayOfWeek = DayOfWeek.Monday, ShortCut = Resource.MondayShortcut },
                new DayOfWeekModel { DayOfWeek = DayOfWeek.Tuesday, ShortCut = Resource.TuesdayShortcut },
                new DayOfWeekModel { DayOfWeek = DayOfWeek.Wednesday, ShortCut = Resource.WednesdayShortcut },
                new DayOfWeekModel { DayOfWeek = DayOfWeek.Thursday, ShortCut = Resource.ThursdayShortcut },
                new DayOfWeekModel { DayOfWeek = DayOfWeek.Friday, ShortCut = Resource.FridayShortcut },
                new DayOfWeekModel { DayOfWeek = DayOfWeek.Saturday, ShortCut = Resource.SaturdayShortcut },
                new DayOfWeekModel { DayOfWeek = DayOfWeek.Sunday, ShortCut = Resource.SundayShortcut },
            };
        }
    }
}
