/*
 * Messenger message that carries one smart device observable and an Action callback. Both are set
 * once in the constructor and exposed read-only to subscribers.
 */
using System;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages.RemoveMessages
{
    public class RemoveSmartDeviceMessage : MvxMessage
    {
        public SmartDeviceObservable SmartDevice { get; }

        public Action RemovedAction { get; }

        public RemoveSmartDeviceMessage(object sender, SmartDeviceObservable smartDevice, Action removedAction)
            : base(sender)
        {
            SmartDevice = smartDevice;
            RemovedAction = removedAction;
        }
    }
}
