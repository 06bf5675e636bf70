/*
 * Messenger message without payload; receivers get only its sender.
 */
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class PrepareConfigMessage : MvxMessage
    {
        public PrepareConfigMessage(object sender)
            : base(sender)
        {
        }
    }
}
