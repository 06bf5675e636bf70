/*
 * Adds an icon resource name and an SVG flag to a combo-box row.
 */
namespace Application.Core.MvvmApp.Models.ListModels
{
	public class ComboBoxWithIconItemModel : ComboBoxListItemModel
	{
		public string IconResourceName { get; set; }

		public bool IsSvgImage { get; set; }
	}
}
