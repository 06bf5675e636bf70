/*
 * Messenger message with no payload, named for a change in the automation collection.
 */
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages.SmartHome
{
    public class AutomationCollectionChangedMessage : MvxMessage
    {
        public AutomationCollectionChangedMessage(object sender)
            : base(sender)
        {
        }
    }
}
