/*
 * Holds an event of unrecognised kind, along with any raw bytes given to its constructor. It is
 * shown in the log and saved to file.
 */
using System;

namespace Application.Core.Domain.Monitor.MonitorEvents
{
    public class UnknownMonitorEvent : MonitorEventBase
    {
        public byte[] Data { get; private set; }

        public UnknownMonitorEvent(EventFrame eventFrame)
            : base(eventFrame)
        {
            SaveToFile = true;
            ShowOnLog = true;
        }

        public UnknownMonitorEvent(EventFrame eventFrame, byte[] data) : this(eventFrame)
        {
            Data = data;
        }

        public override EventNameParams GetNameParams()
        {
            // Uses DateTime.Now, the time of this call, so repeated calls can give different
            // names.
            return new EventNameParams(SectorNumber, EventIndex, DateTime.Now, MonitorEventClass.Unknown);
        }
    }
}
