namespace Application.Core.Domain.Monitor.MonitorEvents
{
    /// <summary>
    /// Marks the information events (Event and Report*), which carry an event type and number.
    /// </summary>
    public interface IMonitorEventInfo
    {
    }
}
