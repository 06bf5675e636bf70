/*
 * Adds nothing to LabelListItemModel beyond its own type and an empty constructor.
 */
namespace Application.Core.MvvmApp.Models.ListModels
{
	public class SmallLabelInlineListItemModel : LabelListItemModel
	{
		public SmallLabelInlineListItemModel()
		{
		}
	}
}
