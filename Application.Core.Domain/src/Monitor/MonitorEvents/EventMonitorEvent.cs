/*
 * Monitor event carrying an index, a type code, an event number and a payload. Deserialize reads
 * the three single bytes in that order and then the payload, whose size is the frame length minus
 * 13. GetNameParams passes the type and number and wraps the payload as a plain byte array, so
 * consumers read it with GetArrayItem rather than as text.
 */
using System.IO;
using Application.Core.Domain.MonitoringEvent;

namespace Application.Core.Domain.Monitor.MonitorEvents
{
    /// <summary>
    /// Событие типа 1.  Содержит в себе меняющиеся значения
    /// </summary>
    public class EventMonitorEvent : MonitorEventBase, IMonitorEventInfo, IMonitorEventType, IMonitorEventNumber
    {
        private const int EventFrameSizeWithoutData = 13;

        private readonly int _mixValueDataLength;
        
        public override string ImageResourceName
        {
            get { return "InformationOutline"; }
        }
        
        public override string ImageColor
        {
            get { return "MonitorEvent";	}
        }
        
        public byte Index { get; private set; }
        
        public MonitoringEventType Type { get; private set; }
	    
        public byte Number { get; private set; }

	    public byte[] Data { get; private set; }
	    
        public EventMonitorEvent(EventFrame eventFrame)
            : base(eventFrame)
        {
            // Two more fixed bytes than in the other classes here: Length 20 leaves 7 payload
            // bytes.
            _mixValueDataLength = eventFrame.Length - EventFrameSizeWithoutData;
            ShowOnLog = true;
            SaveToFile = true;
        }

        public EventMonitorEvent(
			EventFrame eventFrame, MonitoringEventType type, byte number, byte[] data)
            : this(eventFrame)
        {
            Index = 0;
			Type = type;
            Number = number;
            Data = data;
        }

        public override string ToDebugString()
        {
            return string.Format("Event {{Index: {0}, Type: {1}, Number: {2}}}", Index, Type, Number);
        }

        public override void Deserialize(BinaryReader reader)
        {
            Index = reader.ReadByte();
			Type = (MonitoringEventType)reader.ReadByte();
            Number = reader.ReadByte();
			Data = reader.ReadBytes(_mixValueDataLength);
        }
	    /// <summary>
	    /// Unlike the binary-string payloads of the other classes, MixedValue(Data) tags the copy
	    /// ByteArray, so its VString is empty and its bytes are read by index.
	    /// </summary>
	    public override EventNameParams GetNameParams()
	    {
		    return new EventNameParams(
				SectorNumber,
                EventIndex,
				DateTime,
				MonitorEventClass.Event,
				(byte)Type,
				Number,
				Data==null?null:new MixedValue(Data));
	    }
    }
}
