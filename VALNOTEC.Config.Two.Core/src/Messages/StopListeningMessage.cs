/*
 * Messenger message with no payload; subscribers act on its type alone.
 */
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class StopListeningMessage : MvxMessage
    {
        public StopListeningMessage(object sender)
            : base(sender)
        {
        }
    }
}
