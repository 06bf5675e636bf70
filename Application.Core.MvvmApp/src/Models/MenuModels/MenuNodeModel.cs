/*
 * A menu header entry with text and an icon. Its constructor sets the type to Header.
 */
namespace Application.Core.MvvmApp.Models.MenuModels
{
    public class MenuNodeModel : MenuItemBaseModel
    {
        public string Text { get; set; }

        public string IconName { get; set; }

        public MenuNodeModel()
        {
            Type = MenuItemType.Header;
        }
    }
}
