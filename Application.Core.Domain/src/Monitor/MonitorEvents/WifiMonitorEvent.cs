/*
 * Decodes a WiFi event. One leading byte is skipped, and the rest, sized as the frame length minus
 * 11, becomes Data, which the event name carries as a mixed value.
 */
using System.IO;

namespace Application.Core.Domain.Monitor.MonitorEvents
{
    public class WifiMonitorEvent : MonitorEventBase
    {
        private const int EventFrameSizeWithoutData = 11;
        private readonly int _dataLength;

        public override string ImageResourceName
        {
            get { return "Wifi"; }
        }

        public override string ImageColor
        {
            get { return "MonitorWifi"; }
        }

        public byte[] Data { get; private set; }

        public WifiMonitorEvent(EventFrame eventFrame)
            : base(eventFrame)
        {
            // Example: a 25-byte frame gives 14 data bytes, and an 11-byte frame gives an empty
            // array.
            _dataLength = eventFrame.Length - EventFrameSizeWithoutData;
            ShowOnLog = true;
            SaveToFile = true;
        }

        public WifiMonitorEvent(EventFrame eventFrame, byte[] data) : this(eventFrame)
        {
            Data = data;
        }

        public override string ToDebugString()
        {
            return "Wifi";
        }

        public override void Deserialize(BinaryReader reader)
        {
            // This byte is read only to move past it; its value is discarded.
            reader.ReadByte();
            Data = reader.ReadBytes(_dataLength);
        }

        public override EventNameParams GetNameParams()
        {
            // Data is null unless Deserialize or the data constructor has set it, and the name
            // then gets a null value.
            return new EventNameParams(SectorNumber, EventIndex, DateTime, MonitorEventClass.WiFi, 0, 0, Data != null ? new MixedValue(Data, true) : null);
        }
    }
}
