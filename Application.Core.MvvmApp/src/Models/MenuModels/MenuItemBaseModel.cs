/*
 * Base for menu entries, holding a shortcut, an entry type and optional view-model content.
 * ToString gives, for example, "[MenuNodeModel][Header] F1".
 */
using Application.Core.MvvmApp.ViewModels;

namespace Application.Core.MvvmApp.Models.MenuModels
{
    public abstract class MenuItemBaseModel
    {
        #region Properties

        public string Shortcut { get; set; }
        public MenuItemType Type { get; set; }
        public BaseViewModel Content { get; set; }

        #endregion

        public override string ToString()
        {
            return $"[{GetType().Name}][{Type}] {Shortcut}";
        }
    }
}
