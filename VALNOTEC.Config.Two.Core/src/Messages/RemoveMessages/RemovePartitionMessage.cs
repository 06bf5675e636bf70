/*
 * Messenger message that carries a partition observable and an Action callback. Both properties
 * are get-only, so subscribers see exactly what the sender passed in.
 */
using System;
using VALNOTEC.Config.Two.Core.ObservableDevice.ObservableModels;
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages.RemoveMessages
{
    public class RemovePartitionMessage : MvxMessage
    {
        public TalrolorPartitionObservable Partition { get; }

        public Action RemovedAction { get; }

        public RemovePartitionMessage(object sender, TalrolorPartitionObservable partition, Action removedAction) : base(sender)
        {
            Partition = partition;
            RemovedAction = removedAction;
        }
    }
}
