/*
 * Monitoring event with an SMS text index, an SMS number and per-channel flags. A new instance
 * starts with all four channels on and is marked as both an SMS notification event and a
 * monitoring event, so GetDeviceEvents in MonitoringEventGroupModel includes it.
 */
using Application.Core.Models.MonitoringEvent;

namespace Application.Core.Models
{
    public class TalrolorMonitoringEventModel : MonitoringEventModelBase
    {
        public byte SmsTextIndex { get; set; }
        public ushort SmsNumber { get; set; }
        public bool IsGprs { get; set; }
        public bool IsSms { get; set; }
        public bool IsEthernet { get; set; }
        public bool IsWifi { get; set; }

        public bool IsUserSms { get; set; }

        public TalrolorMonitoringEventModel()
        {
            IsGprs = true;
            IsSms = true;
            IsEthernet = true;
            IsWifi = true;
            IsSmsNotificationEvent = true;
            IsMonitoringEvent = true;
        }
    }
}
