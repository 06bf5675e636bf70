/*
 * A list row that holds a point in time and a WithSeconds flag. Both setters use SetProperty,
 * which notifies bound views only when the value actually changes.
 */
using System;

namespace Application.Core.MvvmApp.Models.ListModels
{
    public class TimeListItemModel : ListItemModel
    {
        #region Fields
        private DateTime _time;
        private bool _withSeconds;
        #endregion

        #region Properties
        public DateTime Time
        {
            get
            {
                return _time;
            }

            set
            {
                SetProperty(ref _time, value);
            }
        }

        public bool WithSeconds
        {
            get
            {
                return _withSeconds;
            }

            set
            {
                SetProperty(ref _withSeconds, value);
            }
        }
        #endregion
    }
}
