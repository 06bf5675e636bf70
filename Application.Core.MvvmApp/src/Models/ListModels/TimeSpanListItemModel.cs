/*
 * A list row that holds a duration and a WithSeconds flag. Both setters use SetProperty, which
 * raises a change notification only when the new value differs, so setting the same TimeSpan twice
 * notifies once.
 */
using System;

namespace Application.Core.MvvmApp.Models.ListModels
{
    public class TimeSpanListItemModel : ListItemModel
    {
        #region Fields
        private TimeSpan _timeSpan;
        private bool _withSeconds;
        #endregion

        #region Ctor
        public TimeSpanListItemModel()
        {
        }
        #endregion

        #region Properties
        public TimeSpan TimeSpan
        {
            get
            {
                return _timeSpan;
            }

            set
            {
                SetProperty(ref _timeSpan, value);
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
