/*
 * Adds nothing to ListItemModel beyond its own type and an empty constructor.
 */
namespace Application.Core.MvvmApp.Models.ListModels
{
	public class HeaderListItemModel : ListItemModel
	{
		public HeaderListItemModel()
		{
		}
	}
}
