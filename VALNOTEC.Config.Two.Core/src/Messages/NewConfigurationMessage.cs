/*
 * Messenger message carrying nothing beyond its sender.
 */
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class NewConfigurationMessage : MvxMessage
    {
        public NewConfigurationMessage(object sender)
           : base(sender)
        {
        }
    }
}
