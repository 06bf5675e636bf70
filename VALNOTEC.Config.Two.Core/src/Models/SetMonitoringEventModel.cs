/*
 * Pairs a monitoring event model with a selection flag; both are freely settable.
 */
using Application.Core.Models.MonitoringEvent;

namespace VALNOTEC.Config.Two.Core.Models
{
    public class SetMonitoringEventModel
    {
        public MonitoringEventModelBase MonitoringEventModel { get; set; }

        public bool IsSelected { get; set; }
    }
}
