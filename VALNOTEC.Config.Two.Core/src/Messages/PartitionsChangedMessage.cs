/*
 * Messenger message with no payload, named for a change to partitions.
 */
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class PartitionsChangedMessage : MvxMessage
    {
        public PartitionsChangedMessage(object sender)
            : base(sender)
        {
        }
    }
}
