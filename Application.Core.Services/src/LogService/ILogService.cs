using System.Collections.Generic;
using Application.Core.Domain.Device;
using Application.Core.Domain.Monitor;
using Application.Core.Domain.Monitor.MonitorEvents;

namespace Application.Core.Services.LogService
{
    /// <summary>
    /// Loads the event name list for a device type and turns monitor events into log entries.
    /// </summary>
    public interface ILogService
    {
        /// <summary>
        /// Loads the events list for certain device type (for example Talrolor100, Ion600).
        /// </summary>
        /// <param name="deviceType">The deviceType int he events monitor list</param>
        void LoadEventsListForDevice(DeviceType deviceType);

        /// <summary>
        /// Gets string representation of monitor event in three languages (defined in MonitorEventDbModel).
        /// </summary>
        /// <param name="monitorEvent">The monitor event.</param>
        /// <param name="direction">Specified only if analyzed event has direction (is isNotOneWay).</param>
        /// <returns></returns>
        ICollection<LogEvent> GetEventName(MonitorEventBase monitorEvent, EventsDirection direction = EventsDirection.Normal);

        /// <summary>
        /// Clears the state loaded by LoadEventsListForDevice.
        /// </summary>
        void Reset();
    }
}
