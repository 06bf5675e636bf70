/*
 * Decodes an SMS event. One leading byte is skipped, and the rest, sized as the frame length minus
 * 11, becomes Data, which the event name carries as a mixed value.
 */
using System;
using System.IO;

namespace Application.Core.Domain.Monitor.MonitorEvents
{
    public class SmsMonitorEvent : MonitorEventBase
    {
        private const int EventFrameSizeWithoutData = 11;
        private readonly int _dataLength;

        public override string ImageResourceName
        {
            get { return "MessageTextOutline"; }
        }

        public override string ImageColor
        {
            get { return "MonitorSms"; }
        }

        public byte[] Data { get; private set; }

        public SmsMonitorEvent(EventFrame eventFrame) : base(eventFrame)
        {
            // Example: a 40-byte frame gives 29 data bytes, and an 11-byte frame gives an empty
            // array.
            _dataLength = eventFrame.Length - EventFrameSizeWithoutData;
            ShowOnLog = true;
            SaveToFile = true;
        }

        public SmsMonitorEvent(EventFrame eventFrame, byte[] data) : this(eventFrame)
        {
            Data = data;
        }

        public override string ToDebugString()
        {
            return "Sms";
        }

        public override void Deserialize(BinaryReader reader)
        {
            // This byte is read only to move past it; its value is discarded.
            reader.ReadByte();
            Data = reader.ReadBytes(_dataLength);
        }

        public override EventNameParams GetNameParams()
        {
            // Without Data, as when neither Deserialize nor the data constructor has run, the name
            // gets a null value.
            return new EventNameParams(SectorNumber, EventIndex, DateTime, MonitorEventClass.Sms, 0, 0, Data != null ? new MixedValue(Data, true) : null);
        }
    }
}
