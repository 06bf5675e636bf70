/*
 * Contract for objects that select a given list item, passed as an untyped object.
 */
namespace Application.Core.MvvmApp.ViewModels
{
    public interface IListItemSelector
    {
        void SelectListItem(object item);
    }
}
