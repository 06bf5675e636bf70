/*
 * Messenger message that passes a collection of smart home actions to subscribers. The collection
 * reference is stored as given, so later changes by the sender stay visible to readers.
 */
using System.Collections.Generic;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class AddSmartActionMessage : MvxMessage
    {
        public ICollection<SmartHomeActionObservable> Actions { get; private set; }

        public AddSmartActionMessage(object sender, ICollection<SmartHomeActionObservable> actions)
            : base(sender)
        {
            Actions = actions;
        }
    }
}
