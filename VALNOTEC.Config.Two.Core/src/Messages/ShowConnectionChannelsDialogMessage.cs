/*
 * Messenger message with no payload; its type alone is the request, named for the connection
 * channels dialog.
 */
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class ShowConnectionChannelsDialogMessage : MvxMessage
    {
        public ShowConnectionChannelsDialogMessage(object sender)
            : base(sender)
        {
        }
    }
}
