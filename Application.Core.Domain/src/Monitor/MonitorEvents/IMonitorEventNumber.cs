/*
 * Exposes a monitor event's number as a single byte, so from 0 to 255.
 */
namespace Application.Core.Domain.Monitor.MonitorEvents
{
    public interface IMonitorEventNumber
    {
        byte Number { get; }
    }
}
