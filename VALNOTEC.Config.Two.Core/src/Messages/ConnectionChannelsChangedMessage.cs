/*
 * Messenger message with one settable flag, UpdateContext, which stays true unless the publisher
 * clears it.
 */
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class ConnectionChannelsChangedMessage : MvxMessage
    {
        public bool UpdateContext { get; set; } = true;

        public ConnectionChannelsChangedMessage(object sender)
            : base(sender)
        {
        }
    }
}
