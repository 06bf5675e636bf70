/*
 * A string event whose reading is done entirely by DebugStringMonitorEvent. It changes only the
 * debug label and the event name, which carries Data as a mixed value, or null when Data is unset.
 */
using System.IO;

namespace Application.Core.Domain.Monitor.MonitorEvents
{
    public class StringMonitorEvent : DebugStringMonitorEvent
    {
        public StringMonitorEvent(EventFrame eventFrame)
            : base(eventFrame)
        {
        }

        public StringMonitorEvent(EventFrame eventFrame, byte[] data) : this(eventFrame)
        {
            Data = data;
        }

        public override string ToDebugString()
        {
            return "String";
        }

        public override void Deserialize(BinaryReader reader)
        {
            base.Deserialize(reader);
        }

        public override EventNameParams GetNameParams()
        {
            return new EventNameParams(SectorNumber, EventIndex, DateTime, MonitorEventClass.String, 0, 0, Data != null ? new MixedValue(Data, true) : null);
        }
    }
}
