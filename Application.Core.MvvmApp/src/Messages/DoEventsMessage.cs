/*
 * Messenger message that carries nothing but its sender.
 */
using MvvmCross.Plugin.Messenger;

namespace Application.Core.MvvmApp.Messages
{
    public class DoEventsMessage : MvxMessage
    {
        public DoEventsMessage(object sender) : base(sender)
        {
        }
    }
}
