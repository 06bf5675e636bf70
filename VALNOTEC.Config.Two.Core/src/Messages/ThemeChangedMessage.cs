/*
 * Messenger message with no payload, named for a theme change.
 */
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class ThemeChangedMessage : MvxMessage
    {
        public ThemeChangedMessage(object sender)
            : base(sender)
        {

        }
    }
}
