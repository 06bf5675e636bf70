/*
 * Messenger message with no payload beyond the sender passed to the base.
 */
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class CloseApplicationMessage : MvxMessage
    {
        public CloseApplicationMessage(object sender)
            : base(sender)
        {
        }
    }
}
