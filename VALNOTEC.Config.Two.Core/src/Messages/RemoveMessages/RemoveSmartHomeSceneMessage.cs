using System;
using VALNOTEC.Config.Two.Core.ViewModels;
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages.RemoveMessages
{
    /// <summary>
    /// Internal messenger message that takes its scene view model from the sender.
    /// </summary>
    internal class RemoveSmartHomeSceneMessage : MvxMessage
    {
        public SmartHomeSceneViewModel SmartHomeSceneViewModel { get; set; }

        public Action RemovedAction { get; }

        public RemoveSmartHomeSceneMessage(object sender, Action removedAction)
            : base(sender)
        {
            // The as cast leaves SmartHomeSceneViewModel null when the sender is not that view
            // model, so subscribers must handle null.
            SmartHomeSceneViewModel = sender as SmartHomeSceneViewModel;
            RemovedAction = removedAction;
        }
    }
}
