/*
 * Decodes a state event from six bytes: a category byte, a state byte and a four-byte description.
 * The event name uses category and state as its two numbers and the description as its value. The
 * second constructor sets all three fields without reading anything.
 */
using System.IO;
using Application.Core.Domain.MonitoringEvent;

namespace Application.Core.Domain.Monitor.MonitorEvents
{
    public class StateMonitorEvent : MonitorEventBase
    {
        public MonitoringStateCategory Category { get; private set; }

        public byte State { get; private set; }

        public int Description { get; private set; }

        public override string ImageResourceName
        {
            get { return "Settings"; }
        }

        public override string ImageColor
        {
            get { return "MonitorState"; }
        }

        public StateMonitorEvent(EventFrame eventFrame)
            : base(eventFrame)
        {
            ShowOnLog = true;
            SaveToFile = true;
        }

        public StateMonitorEvent(EventFrame eventFrame, MonitoringStateCategory category, byte state, int description) : this(eventFrame)
        {
            Category = category;
            State = state;
            Description = description;
        }

        public override string ToDebugString()
        {
            return string.Format("Event {{Category: {0}, State: {1}, Description: {2}}}", Category, State, Description);
        }

        public override void Deserialize(BinaryReader reader)
        {
            // Any byte is accepted for the category, even one with no named enum member.
            Category = (MonitoringStateCategory)reader.ReadByte();
            State = reader.ReadByte();
            // BinaryReader reads the Int32 little-endian, so the bytes 01 00 00 00 give 1.
            Description = reader.ReadInt32();
        }

        public override EventNameParams GetNameParams()
        {
            var p = new EventNameParams(SectorNumber, EventIndex, DateTime, MonitorEventClass.State, (byte)Category, State, new MixedValue(Description));
            return p;
        }
    }
}
