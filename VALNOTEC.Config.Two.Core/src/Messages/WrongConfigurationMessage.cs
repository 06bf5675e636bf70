/*
 * Messenger message with no payload; subscribers react to its type alone.
 */
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class WrongConfigurationMessage : MvxMessage
    {
        public WrongConfigurationMessage(object sender)
            : base(sender)
        {
        }
    }
}
