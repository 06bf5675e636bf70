/*
 * Messenger message with no payload; subscribers receive only its sender.
 */
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class ClearConfigurationMessage : MvxMessage
    {
        public ClearConfigurationMessage(object sender)
            : base(sender)
        {
        }
    }
}
