/*
 * A subclass of CheckableListItemModel that adds no members of its own.
 */
namespace Application.Core.MvvmApp.Models.ListModels.Checkable
{
    public class TouchCheckableListItemModel : CheckableListItemModel
    {
    }
}
