/*
 * A menu entry whose constructor sets its type to Separator.
 */
namespace Application.Core.MvvmApp.Models.MenuModels
{
    public class MenuSeparatorModel : MenuItemBaseModel
    {
        public MenuSeparatorModel()
        {
            Type = MenuItemType.Separator;
        }
    }
}
