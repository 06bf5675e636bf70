/*
 * Messenger message with no payload; its arrival alone is the request, named for updating the
 * current context.
 */
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class UpdateCurrenctContextMessage : MvxMessage
    {
        public UpdateCurrenctContextMessage(object sender)
            : base(sender)
        {
        }
    }
}
