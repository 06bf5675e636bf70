/*
 * Messenger message with no payload beyond the sender, which is passed straight to the MvxMessage
 * base.
 */
using Application.Core.MvvmApp.ViewModels;
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class PrepareApplicationToNewConfigurationMessage : MvxMessage
    {
        public PrepareApplicationToNewConfigurationMessage(object sender)
            : base(sender)
        {
        }
    }
}
