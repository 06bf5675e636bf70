/*
 * Wraps a list item with a selection flag for checkable lists. Selecting the wrapper enables the
 * wrapped item, and deselecting it disables the item.
 */
using MvvmCross.ViewModels;

namespace Application.Core.MvvmApp.Models.ListModels.Wrappers
{
    public class CheckableListItemWrapper : MvxNotifyPropertyChanged
    {
        #region Properties
        private ListItemModel _listItem;

        private bool _isSelected;

        public ListItemModel ListItem
        {
            get
            {
                return _listItem;
            }

            set
            {
                SetProperty(ref _listItem, value);
            }
        }
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                SetProperty(ref _isSelected, value);
                // This runs after SetProperty even when the value did not change, so the item's
                // IsEnabled is re-synced on every assignment. A null item is skipped.
                if (ListItem != null)
                {
                    ListItem.IsEnabled = _isSelected;
                }
            }
        }
        #endregion

        #region Ctor
        public CheckableListItemWrapper(ListItemModel _listItemModel)
        {
            ListItem = _listItemModel;
        }
        #endregion
    }
}
