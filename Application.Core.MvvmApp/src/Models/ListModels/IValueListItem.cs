/*
 * Contracts for list items with a typed value, and a bounded variant that adds minimum and
 * maximum.
 */
namespace Application.Core.MvvmApp.Models.ListModels
{
    public interface IValuedListItem<T>
    {
        T Value { get; set; }

        T ObservableValue { get; set; }
    }

    public interface IValuedBorderedListItem<T> : IValuedListItem<T>
    {
        T Max { get; set; }
        T Min { get; set; }
    }
}
