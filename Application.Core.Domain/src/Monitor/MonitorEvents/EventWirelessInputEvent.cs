/*
 * Monitor event for an input from a wireless device, with four fixed bytes and no variable
 * payload. Deserialize reads index, type, number and signal level, one byte each, whatever the
 * frame length. GetNameParams always returns a value and packs the signal level into a one-byte
 * array tagged ByteArray.
 */
using System;
using System.IO;
using Application.Core.Domain.MonitoringEvent;

namespace Application.Core.Domain.Monitor.MonitorEvents
{
	/// <summary>
	/// Событие типа 21, передающее событие устройства беспроводного оборудования
	/// </summary>
	public class EventWirelessInputEvent : MonitorEventBase, IMonitorEventInfo, IMonitorEventType, IMonitorEventNumber
	{
		public byte Index { get; private set; }
		
		public MonitoringEventType Type { get; private set; }
		
		public byte Number { get; private set; }
		
		public byte SignalLevel { get; private set; }

		public override string ImageResourceName
		{
			get { return "RouterWireless"; }
		}
		
		public override string ImageColor
		{
			get { return "MonitorEventFromTheWirelessDevice";	}
		}

		public EventWirelessInputEvent(EventFrame eventFrame)
			: base(eventFrame)
		{
			ShowOnLog = true;
			SaveToFile = true;
		}

		public EventWirelessInputEvent(EventFrame eventFrame, MonitoringEventType type, byte number, byte signalLevel)
			: this(eventFrame)
		{
			Index = 0;
			Type = type;
			Number = number;
			SignalLevel = signalLevel;
		}

		public override string ToDebugString()
		{
			return $"Wireless event {{Index: {Index}, Type: {Type}, Number: {Number}, SignalLevel: {SignalLevel}}}";
		}

		public override void Deserialize(BinaryReader reader)
		{
			Index = reader.ReadByte();
			Type = (MonitoringEventType) reader.ReadByte();
			Number = reader.ReadByte();
			SignalLevel = reader.ReadByte();
		}

		public override EventNameParams GetNameParams()
		{
			// The signal level becomes item 0 of the value, readable with GetArrayItem(0);
			// MixedValue copies the array, so later changes to SignalLevel don't reach it.
			return new EventNameParams(
				SectorNumber,
                EventIndex,
				DateTime,
				MonitorEventClass.WirelessInputEvent,
				(byte) Type,
				Number,
				new MixedValue(new[] {SignalLevel}));
		}
	}
}
