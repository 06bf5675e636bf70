/*
 * Messenger message that names a left menu entry by its MenuItemType. It can also carry an object
 * to select inside that entry's page.
 */
using Application.Core.MvvmApp.Models.MenuModels;
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class LeftMenuSelectMessage : MvxMessage
    {
        public MenuItemType MenuItemToSelect { get; set; }

        /// <summary>
        /// Stays null when the two-argument constructor is used.
        /// </summary>
        public object ListItemToSelect { get; set; }

        public LeftMenuSelectMessage(object sender, MenuItemType menuItem)
            : base(sender)
        {
            MenuItemToSelect = menuItem;
        }

        /// <summary>
        /// Chains to the shorter constructor so the menu item is set first, then adds the list
        /// item.
        /// </summary>
        public LeftMenuSelectMessage(object sender, MenuItemType menuItem, object listItem)
            : this(sender, menuItem)
        {
            ListItemToSelect = listItem;
        }
    }
}
