/*
 * Decodes an SMS report event from exactly four bytes: protocol, counter, type and number, with no
 * data block. Type and Number become the two numbers in the event name. The second constructor
 * sets them directly and leaves protocol and counter at zero. The event is shown in the log and
 * saved to file.
 */
using System;
using System.IO;
using Application.Core.Domain.MonitoringEvent;

namespace Application.Core.Domain.Monitor.MonitorEvents
{
    public class ReportSMSMonitorEvent : MonitorEventBase, IMonitorEventInfo, IMonitorEventType, IMonitorEventNumber
    {
        public byte Protocol { get; private set; }
        public byte Counter { get; private set; }
        public MonitoringEventType Type { get; private set; }
        public byte Number { get; private set; }

        public override string ImageResourceName
        {
            get { return "MessageTextOutline"; }
        }

        public override string ImageColor
        {
            get { return "MonitorReportSms"; }
        }


        public ReportSMSMonitorEvent(EventFrame eventFrame)
            : base(eventFrame)
        {
            ShowOnLog = true;
            SaveToFile = true;
        }

        public ReportSMSMonitorEvent(EventFrame eventFrame, MonitoringEventType type, byte number) : this(eventFrame)
        {
            Protocol = 0;
            Counter = 0;
            Type = type;
            Number = number;
        }

        public override string ToDebugString()
        {
            return string.Format("ReportSMS {{Protocol: {0}, Counter: {1}, Type: {2}, Number: {3}}}", Protocol, Counter, Type, Number);
        }

        public override void Deserialize(BinaryReader reader)
        {
            // Only four bytes are consumed, so anything the frame holds beyond them stays unread.
            Protocol = reader.ReadByte();
            Counter = reader.ReadByte();
            // Any byte value is accepted for the type, even one that matches no named
            // MonitoringEventType member.
            Type = (MonitoringEventType)reader.ReadByte();
            Number = reader.ReadByte();
        }

        public override EventNameParams GetNameParams()
        {
            // The type is narrowed back to a byte for the name, so the raw value read is passed on
            // unchanged.
            return new EventNameParams(SectorNumber, EventIndex, DateTime, MonitorEventClass.ReportSms, (byte)Type, Number);
        }
    }
}
