/*
 * A menu entry that adds an icon name and an enabled flag.
 */
namespace Application.Core.MvvmApp.Models.MenuModels
{
    public class MenuItemModel : MenuItemBaseModel
    {
        public string IconName { get; set; }
        public bool IsEnabled { get; set; }
    }
}
