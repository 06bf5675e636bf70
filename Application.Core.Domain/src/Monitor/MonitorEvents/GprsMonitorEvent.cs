/*
 * Monitor event holding a block of a GPRS packet: one leading byte is skipped and the rest of the
 * frame, frame length minus 11 bytes, is kept as raw data. It is shown in the log and saved to
 * file, and its name parameters expose the bytes as a binary string.
 */
using System;
using System.IO;

namespace Application.Core.Domain.Monitor.MonitorEvents
{
    /// <summary>
    /// Событие типа 10.  Содержит блок выгруженного GPRS-пакета
    /// </summary>
    public class GprsMonitorEvent : MonitorEventBase
    {
        private const int EventFrameSizeWithoutData = 11;
        private readonly int _dataLength;
        
        public override string ImageResourceName
        {
            get { return "RadioTower"; }
        }
        
        public override string ImageColor
        {
            get { return "MonitorCellularNetwork";	}
        }
        
        public byte[] Data { get; private set; }

        public GprsMonitorEvent(EventFrame eventFrame)
            : base(eventFrame)
        {
            // A frame of Length 11 gives an empty payload, and shorter frames give a negative
            // count that ReadBytes rejects.
            _dataLength = eventFrame.Length - EventFrameSizeWithoutData;
            ShowOnLog = true;
            SaveToFile = true;
        }

        public GprsMonitorEvent(EventFrame eventFrame, byte[] data)
            : this(eventFrame)
        {
            Data = data;
        }

        public override string ToDebugString()
        {
            return "Gprs";
        }

        public override void Deserialize(BinaryReader reader)
        {
            // The skipped byte is consumed only so that the payload read starts at the right
            // position.
            reader.ReadByte();
            Data = reader.ReadBytes(_dataLength);
        }	    

        public override EventNameParams GetNameParams()
        {
            return new EventNameParams(
                SectorNumber,
                EventIndex,
                DateTime,
                MonitorEventClass.Gprs,
                0,
                0,
                Data==null?null:new MixedValue(Data, true));
        }
    }
}
