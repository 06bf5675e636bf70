/*
 * Defines live event monitoring. StartListening registers callbacks for decoded monitor events,
 * log entries and data arrival, and StopListening ends it. The collected LogEvents can be counted,
 * read whole, paged, filtered and cleared.
 */
using System;
using System.Collections.Generic;
using Application.Core.Domain.Monitor;
using Application.Core.Domain.Monitor.MonitorEvents;

namespace Application.Core.Services
{
    public interface IMonitorService
    {
        /// <summary>
        /// onlyOnePortRead defaults to false.
        /// </summary>
        void StartListening(Action<MonitorEventBase> onEventAction, Action<LogEvent> onLogAction, Action onGetData, bool onlyOnePortRead = false);

        void StopListening();

        int GetLogEventsCount();

        IEnumerable<LogEvent> GetAllMonitorEvents();

        /// <summary>
        /// index and count select a contiguous range of the collected events, for paging.
        /// </summary>
        IEnumerable<LogEvent> GetLogEvents(int index, int count);

        IEnumerable<LogEvent> GetLogEvents(Func<LogEvent, bool> filterFunction);

        /// <summary>
        /// Applies the filter and then takes the index/count range.
        /// </summary>
        IEnumerable<LogEvent> GetLogEvents(Func<LogEvent, bool> filterFunction, int index, int count);

        void ClearLogEvents();
        /// <summary>
        /// Settable code; IMonitorState exposes a property with the same name.
        /// </summary>
        string DecryptionCode { get; set; }

        /// <summary>
        /// Returns the List of elements based on EventsEnums
        /// </summary>
        /// <returns></returns>
        ICollection<MonitorFilteringEventType> GetMonitorFilteringEventTypes(Action filteringChanged);
    }
}
