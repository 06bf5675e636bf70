/*
 * Holds one transmitter event's settings in a group tree: channel flags, the skip-initial-state
 * choice, a status message index and a list of SMS notifications. The constructor turns every
 * channel and both roles on, so a new model adds full monitoring to the device event list unless
 * its flags are cleared.
 */
using System.Collections.Generic;
using Application.Core.Domain.Monitoring.MonitoringEvent.Transmitter;

namespace Application.Core.Models.MonitoringEvent
{
    public class TransmitterMonitoringEventModel : MonitoringEventModelBase
    {
        public bool IsGprs { get; set; }

        public bool IsSms { get; set; }

        public bool IsEthernet { get; set; }

        public bool IsSkipInitialState { get; set; }

        public bool IsSkipInitialStateEvent { get; set; }

        public bool IsStatusEvent { get; set; }

        public bool IsOutputControlEvent { get; set; }

        public short StatusMessageIndex { get; set; }

        public IList<TransmitterEventSmsNotification> SmsNotifications { get; set; }

        /// <summary>
        /// `IsSkipInitialStateEvent` is left false here, so `AddGroup` does not write the skip flag
        /// unless a caller sets it. `SmsNotifications` starts as an empty list rather than null.
        /// </summary>
        public TransmitterMonitoringEventModel()
        {
            IsGprs = true;
            IsSms = true;
            IsEthernet = true;

            IsSmsNotificationEvent = true;
            IsMonitoringEvent = true;

            IsStatusEvent = true;
            IsOutputControlEvent = true;
            IsSkipInitialState = true;

            SmsNotifications = new List<TransmitterEventSmsNotification>();
        }
    }
}
