/*
 * Contract for list items carrying a single visible-when-expanded flag.
 */
namespace Application.Core.MvvmApp.Models.ListModels
{
    public interface IExpandedVisibilityListItem
    {
        bool IsVisibleExpanded { get; set; }
    }
}
