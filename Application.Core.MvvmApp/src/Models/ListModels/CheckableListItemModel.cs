/*
 * A checkable list row whose checked flag drives the visibility of its child rows and reports real
 * changes through ChangeStateAction. CheckedObservable and Checked write the same field and each
 * re-raises the other's change notice, while CheckedState writes it silently. IsVisible hides the
 * children together with the row, and UpdateButtonText sets the toggle text from the children's
 * enabled flags.
 */
using Application.Core.Resources;
using MvvmCross;
using MvvmCross.ViewModels;

namespace Application.Core.MvvmApp.Models.ListModels
{
    public class CheckableListItemModel : ListItemModel, ICheckableListItem
    {
        /// <summary>
        /// Backing field shared by CheckedObservable, Checked and CheckedState.
        /// </summary>
        protected bool _checked;

        /// <summary>
        /// True - state w kontrolce będzie zablokowany.
        /// False - state niezablokowany.
        /// </summary>
        private bool _isReadOnly;

        private bool _isInactive;

        private string _toggleButtonText;

        public bool CheckedObservable
        {
            get => _checked;
            set
            {
                // The change test runs before SetProperty, because afterwards the field already
                // equals value. ChangeStateAction therefore fires only on a real change, while the
                // children's visibility is reapplied on every set.
                var isChanged = _checked != value;
                SetProperty(ref _checked, value);
                RaisePropertyChanged(()=>Checked);
                foreach (var item in Items)
                {
                    item.IsVisible = value;
                }
                if(isChanged)
                    ChangeStateAction?.Invoke();
            }
        }

        public bool Checked
        {
            // Also requires the row to be visible, so a hidden row reads as unchecked even when
            // _checked is true.
            get => IsVisible && _checked;
            set
            {
                var isChanged = _checked != value;
                SetProperty(ref _checked, value);
                RaisePropertyChanged(() => CheckedObservable);
                foreach (var item in Items)
                {
                    item.IsVisible = value;
                }

                if (isChanged)
                    ChangeStateAction?.Invoke();
            }
        }

        /// <summary>
        /// Ustawia stan kontrolki bez wywołania akcji onclick lub ustawienia ikony rozwierania podrzędnych elementów.
        /// </summary>
        public bool CheckedState
        {
            get => _checked;
            // Writes the field with no change notice, no update of child visibility and no
            // ChangeStateAction.
            set => _checked = value;
        }

        /// <summary>
        /// True - state w kontrolce będzie zablokowany.
        /// False - state niezablokowany.
        /// </summary>
        public bool IsReadOnly
        {
            get => _isReadOnly;
            set => SetProperty(ref _isReadOnly, value);
        }

        public bool IsInactive
        {
            get => _isInactive;
            set => SetProperty(ref _isInactive, value);
        }

        public string ToggleButtonText
        {
            get => _toggleButtonText;
            set => SetProperty(ref _toggleButtonText, value);
        }

        public void UpdateButtonText()
        {
            // Stays false when Items is null, which gives the SelectedEvents text. With Items
            // present it ends true only if every child is enabled, so an empty list gives empty
            // text and a single disabled child gives the SelectedEvents text.
            bool checkedAll = false;

            if (Items != null)
            {
                checkedAll = true;
                foreach (var item in Items)
                {
                    if (!item.IsEnabled)
                        checkedAll = false;
                }
            }

            ToggleButtonText = checkedAll ? "" : Resource.SelectedEvents;
        }

        public override bool IsVisible
        {
            get => _isVisible;
            set
            {
                SetProperty(ref _isVisible, value);
                if (Items != null)
                {
                    // Children are always hidden with this row and shown with it only when the row
                    // is checked, so an unchecked row never shows its children.
                    if (_checked || !value)
                    {
                        foreach (var item in Items)
                        {
                            item.IsVisible = value;
                        }
                    }

                }
            }

            
        }
    }
}
