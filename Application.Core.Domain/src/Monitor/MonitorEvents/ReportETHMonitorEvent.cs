/*
 * Decodes a report event sent over Ethernet. It reads four header bytes (protocol, counter, type
 * and number) and then a data block whose size is the frame length minus 14. The first constructor
 * works out that size from the frame; the second builds the event directly, with protocol and
 * counter set to zero. Type and Number become the two numbers in the event name, and the event is
 * shown in the log and saved to file.
 */
using System.IO;
using Application.Core.Domain.MonitoringEvent;

namespace Application.Core.Domain.Monitor.MonitorEvents
{
    public class ReportETHMonitorEvent : MonitorEventBase, IMonitorEventInfo, IMonitorEventType, IMonitorEventNumber
    {
        private const int EventFrameSizeWithoutData = 14;
        private readonly int _dataLength;

        public override string ImageResourceName
        {
            get { return "EthernetCable"; }
        }

        public override string ImageColor
        {
            get { return "MonitorReportEthernet"; }
        }

        public byte Protocol { get; private set; }
        public byte Counter { get; private set; }
        public MonitoringEventType Type { get; private set; }
        public byte Number { get; private set; }
        public byte[] Data { get; private set; }

        public ReportETHMonitorEvent(EventFrame eventFrame)
            : base(eventFrame)
        {
            // Example: a 20-byte frame leaves 6 data bytes. A frame shorter than 14 bytes gives a
            // negative length, and ReadBytes then throws ArgumentOutOfRangeException.
            _dataLength = eventFrame.Length - EventFrameSizeWithoutData;
            ShowOnLog = true;
            SaveToFile = true;
        }

        public ReportETHMonitorEvent(EventFrame eventFrame, MonitoringEventType type, byte number, byte[] data) : this(eventFrame)
        {
            Protocol = 0;
            Counter = 0;
            Type = type;
            Number = number;
            Data = data;
        }

        public override string ToDebugString()
        {
            return string.Format("ReportETH {{Protocol: {0}, Counter: {1}, Type: {2}, Number: {3}}}", Protocol, Counter, Type, Number);
        }

        public override void Deserialize(BinaryReader reader)
        {
            Protocol = reader.ReadByte();
            Counter = reader.ReadByte();
            Type = (MonitoringEventType)reader.ReadByte();
            Number = reader.ReadByte();
            // Reads the data block only after the four header bytes, so the size worked out in the
            // constructor has to match what follows them.
            Data = reader.ReadBytes(_dataLength);
        }

        public override EventNameParams GetNameParams()
        {
            return new EventNameParams(SectorNumber, EventIndex, DateTime, MonitorEventClass.ReportEth, (byte)Type, Number);
        }
    }
}
