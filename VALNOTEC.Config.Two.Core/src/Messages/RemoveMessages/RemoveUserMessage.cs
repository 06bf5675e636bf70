/*
 * Messenger message that carries a user observable and an Action callback. Both are get-only and
 * are set once by the constructor.
 */
using System;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages.RemoveMessages
{
    public class RemoveUserMessage : MvxMessage
    {
        public UserObservable User { get; }

        public Action RemovedAction { get; }

        public RemoveUserMessage(object sender, UserObservable user, Action removedAction) : base(sender)
        {
            User = user;
            RemovedAction = removedAction;
        }
    }
}
