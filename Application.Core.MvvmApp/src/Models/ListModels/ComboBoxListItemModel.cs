/*
 * A combo-box list row that tracks its options, the chosen option, that option's index and the
 * previously chosen option. Replacing the options selects the first one, and each selection
 * updates the index and fires ChangeStateAction. ClearComboBoxItems resets all of this without
 * going through the selection setter. SelectedItem falls back to a hint text when nothing is
 * chosen.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Application.Core.MvvmApp.Converters;
using Application.Core.Models.MonitoringEvent;
using Application.Core.Resources;

namespace Application.Core.MvvmApp.Models.ListModels
{
    public class ComboBoxListItemModel : ListItemModel
    {
        /// <summary>
        /// Tekst pokazywany, gdy <see cref="ComboBoxListItemModel.ComboBoxItems"/> jest puste.
        /// </summary>
        public string EmptyListText { get; set; }

        private IList<object> _comboBoxItems = new List<object>();

        public IList<object> ComboBoxItems
        {
            get => _comboBoxItems;
            set
            {
                SetProperty(ref _comboBoxItems, value);
                // A null or empty list selects null, which the getter then shows as EmptyListText.
                SelectedItem = _comboBoxItems?.FirstOrDefault();
            }
        }

        private int _selectedIndex;

        public int SelectedIndex
        {
            get => _selectedIndex;
            set=>SetProperty(ref _selectedIndex, value);
        }

        private object _lastSelectedItem;

        /// <summary>
        /// Zwraca ostatnio zaznaczoną opcję.
        /// </summary>
        public object LastSelectedItem => _lastSelectedItem;

        private object _selectedItem;

        public object SelectedItem
        {
            get => _selectedItem ?? EmptyListText;
            set
            {
                // Stores the outgoing selection before overwriting it, so LastSelectedItem holds
                // the value from just before this set.
                SetProperty(ref _lastSelectedItem, _selectedItem);
                SetProperty(ref _selectedItem, value);
                RaisePropertyChanged(() => SelectedItemObservable);
                // IndexOf yields -1 for a value that is not in the list, and a null list also
                // gives -1.
                _selectedIndex = ComboBoxItems?.IndexOf(value) ?? -1;
                RaisePropertyChanged(() => SelectedIndex);
                ChangeStateAction?.Invoke();
            }
        }

        public object SelectedItemObservable
        {
            get => _selectedItem;
        }

        /// <summary>
        /// Checks the raw field, so the EmptyListText fallback never counts as a valid choice.
        /// </summary>
        public override bool Validates => _selectedItem != null;

        /// <summary>
        /// Czyści listę zasilającą ComboBox.
        /// </summary>
        public void ClearComboBoxItems()
        {
            // Assigns the fields directly, so a clear touches neither ChangeStateAction nor
            // LastSelectedItem.
            SetProperty(ref _comboBoxItems, new List<object>());
            SetProperty(ref _selectedItem, null);

            RaisePropertyChanged(() => ComboBoxItems);
            RaisePropertyChanged(() => SelectedItem);
            RaisePropertyChanged(() => SelectedItemObservable);

            _selectedIndex = -1;
            RaisePropertyChanged(() => SelectedIndex);

        }

        public ComboBoxListItemModel()
        {
            EmptyListText = Resource.TextHint;

        }

        /// <summary>
        /// Example: a base text of 'Mode' and a selected item converted to 'Auto' give 'Mode:
        /// Auto'.
        /// </summary>
        public override string ToSearchingString()
        {
            var baseText = base.ToSearchingString();

            var converter = new EnumDescriptionToStringConverter();
            var itemText = converter.Convert(_selectedItem, null, null, CultureInfo.CurrentCulture);

            return $"{baseText}: {itemText}";
        }
    }

    public class ComboBoxMonitoringItemModel : ComboBoxListItemModel
    {
        public MonitoringEventModelBase MonitoringEvent { get; set; }
    }
}
