/*
 * Exposes a monitor event's MonitoringEventType as a read-only property.
 */
using Application.Core.Domain.MonitoringEvent;

namespace Application.Core.Domain.Monitor.MonitorEvents
{
    public interface IMonitorEventType
    {
        MonitoringEventType Type { get; }
    }
}
