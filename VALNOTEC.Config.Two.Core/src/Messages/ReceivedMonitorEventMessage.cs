/*
 * Messenger payload wrapping one monitor event typed as MonitorEventBase; it is fixed at
 * construction and handed to subscribers unchanged.
 */
using Application.Core.Domain.Monitor.MonitorEvents;
using MvvmCross.Plugin.Messenger;

namespace VALNOTEC.Config.Two.Core.Messages
{
    public class ReceivedMonitorEventMessage : MvxMessage
    {
        public MonitorEventBase MonitorEvent { get; }

        public ReceivedMonitorEventMessage(object sender, MonitorEventBase monitorEvent) : base(sender)
        {
            MonitorEvent = monitorEvent;
        }
    }
}
