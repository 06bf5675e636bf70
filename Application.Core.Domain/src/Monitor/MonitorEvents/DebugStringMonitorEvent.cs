/*
 * Monitor event holding a level byte and a debug text payload sized from the frame length. Unlike
 * most event classes here it leaves ShowOnLog and SaveToFile at false, so a LogEvent rebuilt from
 * CSV for this class is neither shown nor saved.
 */
using System.IO;

namespace Application.Core.Domain.Monitor.MonitorEvents
{
    /// <summary>
    /// Событие типа 2.
    /// Содержит в себе строку отладочного вывода
    /// </summary>
    public class DebugStringMonitorEvent : MonitorEventBase
    {
        private const int EventFrameSizeWithoutData = 11;
        
        private readonly int _dataLength;

        public byte Level { get; protected set; }
        
        public byte[] Data { get; protected set; }

        public DebugStringMonitorEvent(EventFrame eventFrame)
            : base(eventFrame)
        {
            // Payload size is the frame length minus 11, so Length 16 leaves 5 bytes after the
            // level byte.
            _dataLength = eventFrame.Length - EventFrameSizeWithoutData;
        }

        public DebugStringMonitorEvent(EventFrame eventFrame, byte[] data)
            : this(eventFrame)
        {
            Data = data;
        }

        public override string ToDebugString()
        {
            return string.Format("DebugString {{Level: {0}}}", Level);
        }

        public override void Deserialize(BinaryReader reader)
        {
            // Level is the first byte read, and the payload follows directly after it.
            Level = reader.ReadByte();
            Data = reader.ReadBytes(_dataLength);
        }

	    public override EventNameParams GetNameParams()
	    {
		    return new EventNameParams(
			    SectorNumber,
                EventIndex,
			    DateTime,
			    MonitorEventClass.DebugString,
			    0,
			    0,
			    Data == null ? null : new MixedValue(Data, true));
	    }
	}
}
