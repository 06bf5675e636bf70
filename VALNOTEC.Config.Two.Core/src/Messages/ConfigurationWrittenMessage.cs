/*
 * Messenger message with no payload; only its type and sender reach subscribers.
 */
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class ConfigurationWrittenMessage : MvxMessage
    {
        public ConfigurationWrittenMessage(object sender)
            : base(sender)
        {
        }
    }
}
