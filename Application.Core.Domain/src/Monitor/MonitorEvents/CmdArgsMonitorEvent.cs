/*
 * Monitor event whose payload is a raw block of bytes sized from the frame length; it is shown in
 * the log and saved to file, and its name parameters carry the bytes as a binary string with zero
 * type and number.
 */
using System.IO;

namespace Application.Core.Domain.Monitor.MonitorEvents
{
    /// <summary>
    /// Событие типа 8. Содержит строку сообщения TS задачи
    /// </summary>
    public class CmdArgsMonitorEvent : MonitorEventBase
    {
        private const int EventFrameSizeWithoutData = 11;

        private readonly int _dataLength;

        public override string ImageResourceName
        {
            get { return "FormatListBulleted"; }
        }
        public override string ImageColor 
        { 
			get { return "MonitorCommandArgs";	} 
        }
        public byte[] Data { get; private set; }
	    
        public CmdArgsMonitorEvent(EventFrame eventFrame)
            : base(eventFrame)
        {
            // Payload size is the frame length minus the 11 fixed bytes, e.g. a frame of Length 30
            // leaves 19 bytes.
            _dataLength = eventFrame.Length - EventFrameSizeWithoutData;
            ShowOnLog = true;
            SaveToFile = true;
        }

        public CmdArgsMonitorEvent(EventFrame eventFrame, byte[] data)
            : this(eventFrame)
        {
            Data = data;
        }

        public override string ToDebugString()
        {
            return string.Format("CmdArgs");
        }

        public override void Deserialize(BinaryReader reader)
        {
            // The byte before the payload is read and dropped so that the next read starts at the
            // data.
            reader.ReadByte();
            Data = reader.ReadBytes(_dataLength);
        }

	    public override EventNameParams GetNameParams()
	    {
		    return new EventNameParams(
			    SectorNumber,
                EventIndex,
			    DateTime,
			    MonitorEventClass.CmdArgs,
			    0,
			    0,
			    Data == null ? null : new MixedValue(Data, true));
	    }
    }
}
