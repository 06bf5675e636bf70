/*
 * Adds nothing to SliderListItemModel beyond its own type and an empty constructor.
 */
namespace Application.Core.MvvmApp.Models.ListModels
{
	public class SliderListItemModelTwoRows : SliderListItemModel
	{
		public SliderListItemModelTwoRows()
		{
		}
	}
}
