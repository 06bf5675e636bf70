/*
 * Holds one weekday, its shortcut label and a selection flag that starts true.
 */
using System;

namespace Application.Core.MvvmApp.Models.ListModels
{
	public class DayOfWeekModel
	{
		public DayOfWeek DayOfWeek { get; set; }

		public string ShortCut { get; set; }

		public bool IsSelected { get; set; }

		public DayOfWeekModel()
		{
			IsSelected = true;
		}
	}
}
