using System;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages.RemoveMessages
{
    /// <summary>
    /// Messenger message that gets its rule view model from the sender itself.
    /// </summary>
    public class RemoveSmartHomeRuleMessage : MvxMessage
    {
        public SmartHomeRuleViewModel SmartHomeRuleViewModel { get; set; }

        public Action RemovedAction { get; }

        public RemoveSmartHomeRuleMessage(object sender, Action removedAction)
            : base(sender)
        {
            // The as cast gives null when the sender is any other type, so subscribers can receive
            // a null SmartHomeRuleViewModel.
            SmartHomeRuleViewModel = sender as SmartHomeRuleViewModel;
            RemovedAction = removedAction;
        }
    }
}
