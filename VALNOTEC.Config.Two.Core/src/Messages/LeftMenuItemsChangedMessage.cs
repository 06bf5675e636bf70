/*
 * Messenger message with no payload; subscribers react to its type alone, which is named for a
 * change in the left menu items.
 */
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class LeftMenuItemsChangedMessage : MvxMessage
    {
        public LeftMenuItemsChangedMessage(object sender)
            : base(sender)
        {
        }
    }
}
