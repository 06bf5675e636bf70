/*
 * A tri-state group of monitoring rows that pushes its checked, read-only and inactive flags down
 * to every nested group and checkable row, and rolls the children's checked state back up.
 * CreateSubItemsActions wires each descendant's ChangeStateActionWithCaller to UpdateParentInfo,
 * which walks up the Parent chain and calls UpdateToggleText on each group. UpdateToggleText marks
 * a group checked when any child is checked and shows the Selected text when only some are. The
 * _noActions flag makes UpdateToggleText return at once while a cascade runs.
 */
using System.Collections.Generic;
using System.Linq;
using Application.Core.Models;
using Application.Core.Models.MonitoringEvent;
using Application.Core.Resources;

namespace Application.Core.MvvmApp.Models.ListModels
{
    /// <summary>
    /// Model używany do obsługi grup zdarzeń monitorowania z powiązuniem do podrzędnych grupach i zdarzeniach
    /// </summary>
    public class MonitoringGroupListItemModel : GroupExpanderListItemModel, ICheckableListItem
    {
        /// <summary>
        /// Set only during cascades. While it is true, UpdateToggleText on this group does nothing.
        /// </summary>
        private bool _noActions = false;

        /// <summary>
        /// Wyszukuje wszystkich potomków, które pozwalają uzyskać widok przycisku rozwijającego.
        /// </summary>
        public bool IsExpanderVisible => Items.Any(e => e is MonitoringGroupListItemModel) ||
                                         Items.Any(e =>  e is CheckableListItemModel cm && cm.IsVisibleExpanded);

        protected bool _checked;

       
        /// <summary>
        /// True - state w kontrolce będzie zablokowany.
        /// False - state niezablokowany.
        /// </summary>
        protected bool _isReadOnly;

        protected bool _isInactive;

        public bool CheckedObservable
        {
            get => _checked;
            set
            {
                // A non-empty toggle text marks a partial state, so setting the same value still
                // counts as a change and forces every child to that value. Example: setting a
                // partly checked group to true checks all of its children and clears the text.
                var isChanged = _checked != value || !string.IsNullOrEmpty(_toggleButtonText);
                SetProperty(ref _checked, value);
                if (isChanged)
                {
                    // Blocks this group's UpdateToggleText during the loops, so the per-child
                    // callbacks do not recompute the state halfway through. ChangeStateAction runs
                    // once, after the children are set.
                    _noActions = true;
                    foreach (var group in this.Items.OfType<MonitoringGroupListItemModel>())
                    {
                        group.CheckedObservable = value;
                    }
                    foreach (var checkBox in Items.OfType<CheckableListItemModel>())
                    {
                        checkBox.CheckedObservable = value;
                    }
                    ChangeStateAction?.Invoke();
                    _noActions = false;
                    ToggleButtonText = string.Empty;
                }
            }
        }

        /// <summary>
        /// Ustawia stan kontrolki bez wywołania akcji onclick lub ustawienia ikony rozwierania podrzędnych elementów.
        /// </summary>
        public bool CheckedState
        {
            get => _checked;
            set => _checked = value;
        }

        /// <summary>
        /// True - state w kontrolce będzie zablokowany.
        /// False - state niezablokowany.
        /// </summary>
        public new bool IsReadOnly
        {
            get => _isReadOnly;
            set
            {
                // Cascades only when the value actually changes, to nested groups first and then
                // to direct checkable rows. IsInactive below follows the same pattern.
                var isChanged = _isReadOnly != value;
                SetProperty(ref _isReadOnly, value);
                if (isChanged)
                {
                    _noActions = true;
                    foreach (var group in this.Items.OfType<MonitoringGroupListItemModel>())
                    {
                        group.IsReadOnly = value;
                    }

                    foreach (var checkBox in Items.OfType<CheckableListItemModel>())
                    {
                        checkBox.IsReadOnly = value;
                    }
                    _noActions = false;
                }
            }
        }

        public new bool IsInactive
        {
            get => _isInactive;
            set
            {
                var isChanged = _isInactive != value;
                SetProperty(ref _isInactive, value);
                if (isChanged)
                {
                    _noActions = true;
                    foreach (var group in this.Items.OfType<MonitoringGroupListItemModel>())
                    {
                        group.IsInactive = value;
                    }

                    foreach (var checkBox in Items.OfType<CheckableListItemModel>())
                    {
                        checkBox.IsInactive = value;
                    }
                    _noActions = false;
                }
            }
        }

        private string _toggleButtonText;

        public string ToggleButtonText
        {
            get => _toggleButtonText;
            set => SetProperty(ref _toggleButtonText, value);
        }

        public MonitoringGroupListItemModel()
        {}

        public MonitoringGroupListItemModel(TalrolorMonitoringEventModel monitoringEventModel)
            : base(monitoringEventModel)
        {}

        public void SetCheckedWithNoActions(bool state)
        {
            // Stores the value without touching the children or invoking ChangeStateAction.
            SetProperty(ref _checked, state);
        }

        /// <summary>
        /// Collects checkable rows recursively, deeper ones first. Example: a group with direct row
        /// c1 and subgroup B holding c2 returns [c2, c1].
        /// </summary>
        public IList<CheckableListItemModel> GetAllCheckBoxes()
        {
            var result = new List<CheckableListItemModel>();

            foreach (var sub in Items.OfType<MonitoringGroupListItemModel>())
            {
                var subItems = sub.GetAllCheckBoxes();
                result.AddRange(subItems);
            }

            var subGroups = Items.OfType<CheckableListItemModel>();
            result.AddRange(subGroups);
            return result;
        }

        /// <summary>
        /// Returns all descendant groups but not this group, deeper ones first. Example: if A holds
        /// B and B holds C, A returns [C, B].
        /// </summary>
        public IList<MonitoringGroupListItemModel> GetAllSubGroups()
        {
            var result = new List<MonitoringGroupListItemModel>();

            foreach (var sub in Items.OfType<MonitoringGroupListItemModel>())
            {
                var subItems = sub.GetAllSubGroups();
                result.AddRange(subItems);
            }

            var subGroups = Items.OfType<MonitoringGroupListItemModel>();

            result.AddRange(subGroups);

            return result;
        }

        public void UpdateToggleText()
        {
            if (_noActions)
                return;

            // Only rows and groups with IsVisibleExpanded take part in the roll-up.
            var checkable = GetAllCheckBoxes()
                .Where(c  => c.IsVisibleExpanded);

            var anyChecked = checkable.Any(c => c.CheckedObservable);

            var allChecked = checkable.All(c => c.CheckedObservable);

            var groups = GetAllSubGroups()
                .Where(g => g.IsVisibleExpanded);

            var anyCheckedInGroup = groups.Any(c => c.CheckedObservable);

            var allCheckedInGroup = groups.All(c => c.CheckedObservable);

            // The checkable result is applied after the group result, so it wins when both kinds
            // exist, and with neither kind _checked is left as it was. Example: three rows with
            // one checked give _checked true and the Selected text, while all three checked give
            // true and empty text.
            if (groups.Any())
            {
                // Writes the field directly to avoid the CheckedObservable setter, which would
                // push the value down to every child.
                _checked = anyCheckedInGroup;
                ToggleButtonText = anyCheckedInGroup && !allCheckedInGroup ? Resource.Selected : string.Empty;
            }

            if (checkable.Any())
            {
                _checked = anyChecked;
                ToggleButtonText = anyChecked && !allChecked ? Resource.Selected : string.Empty;
            }

            RaisePropertyChanged(()=>ToggleButtonText);
            RaisePropertyChanged(() => CheckedObservable);
        }

        public void CreateSubItemsActions()
        {
            // Covers only the descendants present at the time of the call, so rows added later get
            // no callback until this is called again.
            var groups = GetAllSubGroups();
            var checkable = GetAllCheckBoxes();

            foreach(var group in groups)
                group.ChangeStateActionWithCaller = UpdateParentInfo;
            
            foreach(var checkBox in checkable)
                checkBox.ChangeStateActionWithCaller = UpdateParentInfo;
        }

        private void UpdateParentInfo(ListItemModel sender)
        {
            if(sender == null)
                return;

            // Example: row c in group B under top group A calls B.UpdateToggleText, recurses with
            // B to update A, then recurses with A. Because A's parent is not a group, A is updated
            // once more and the walk stops.
            if (!(sender.Parent is MonitoringGroupListItemModel parent))
            {
                if (sender is MonitoringGroupListItemModel main)
                {
                    main.UpdateToggleText();
                }
                return;
            }

            parent.UpdateToggleText();

            // Passes the parent as the next sender, so the update goes up one level per call.
            UpdateParentInfo(parent);
        }

    
    }
}
