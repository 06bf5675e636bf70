/*
 * Messenger message with no payload; subscribers act on its type alone.
 */
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class StartListeningMessage : MvxMessage
    {
        public StartListeningMessage(object sender)
            : base(sender)
        { }
    }
}
