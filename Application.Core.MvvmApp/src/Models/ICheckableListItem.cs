/*
 * Contract for list items with a checked state plus read-only and inactive flags.
 */
namespace Application.Core.MvvmApp.Models
{
    public interface ICheckableListItem
    {
        bool CheckedObservable { get; set; }

        bool IsReadOnly { get; set; }

        bool IsInactive { get; set; }
    }
}
