/*
 * An expandable group row whose expanded state, toggled by ExpandCommand, shows or hides its
 * children. Children whose IsVisibleExpanded is false stay hidden in every case. The rest show
 * only while the group is expanded, and when the group's own visibility changes they show only if
 * the group is also visible.
 */
using System.Windows.Input;
using Application.Core.Models;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Application.Core.MvvmApp.Models.ListModels
{
    public class GroupExpanderListItemModel : ListItemModel, IExpandingModel
    {
        private bool _isExpanded;

        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                SetProperty(ref _isExpanded, value);
                foreach (var item in this.Items)
                {
                    // Example: expanding sets every child with IsVisibleExpanded visible and every
                    // other child hidden, and collapsing hides all of them.
                    item.IsVisible = item.IsVisibleExpanded ? value : false;
                }
            }
        }

        public override bool IsVisible
        {
            get => _isVisible;
            set
            { 
                SetProperty(ref _isVisible, value);
                if (Items != null)
                {
                    foreach (var item in this.Items)
                    {
                        // Uses the visibility value together with IsExpanded, so showing a collapsed
                        // group keeps its children hidden.
                        item.IsVisible = item.IsVisibleExpanded ? value && _isExpanded : false;
                    }
                }
            }
        }

        private string _extraInfoRight;

        public string ExtraInfoRight
        {
            get => _extraInfoRight;
            set => SetProperty(ref _extraInfoRight, value);
        }

        private readonly MvxCommand _expandCommand;
        public ICommand ExpandCommand => _expandCommand;

        public TalrolorMonitoringEventModel MonitoringEventModel { get; }

        /// <summary>
        /// True for a group built without a monitoring event, or built with a null one.
        /// </summary>
        public bool IsGroup => MonitoringEventModel == null;

        public GroupExpanderListItemModel()
        {
            _expandCommand= new MvxCommand(Expand);
            // Marks the group itself as shown when an expanding parent reveals its children.
            IsVisibleExpanded = true;
        }

        public GroupExpanderListItemModel(TalrolorMonitoringEventModel monitoringEventModel) : this()
        {
            MonitoringEventModel = monitoringEventModel;
        }

        private void Expand()
        {
            IsExpanded = !IsExpanded;
        }
    }
}
