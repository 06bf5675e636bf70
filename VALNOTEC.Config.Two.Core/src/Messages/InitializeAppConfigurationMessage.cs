/*
 * Messenger message with no payload; subscribers act on its type and sender only.
 */
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class InitializeAppConfigurationMessage : MvxMessage
    {
        public InitializeAppConfigurationMessage(object sender)
            : base(sender)
        {
        }
    }
}
