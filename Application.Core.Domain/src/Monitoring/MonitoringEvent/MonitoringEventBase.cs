/*
 * Identifies a monitoring event by a type byte and a number byte, packed into a 16-bit Id with the
 * type in the high byte. The constructors accept the enum, the raw byte or the packed Id. Equality
 * compares type and number, and ordering compares the Id, so events sort by type first and then by
 * number.
 */
using System;
using Application.Core.Utils;
using Application.Core.Utils.BinaryReadersWriters;
using Newtonsoft.Json;
using MonitoringEventType = Application.Core.Domain.MonitoringEvent.MonitoringEventType;

namespace Application.Core.Domain.Monitoring.MonitoringEvent
{
	public class MonitoringEventBase : IEquatable<MonitoringEventBase>, IComparable<MonitoringEventBase>
	{
		public MonitoringEventType EventType { get; set; }
		public byte EventTypeByte
		{
			get { return (byte)EventType; }
			set
			{
				try
				{
					EventType = (MonitoringEventType)value;
				}
				catch (Exception)
				{
					EventType = MonitoringEventType.InputArm;
				}
			}
		}

		public byte EventNumber { get; set; }
		
		public MonitoringEventBase()
		{
			EventType = MonitoringEventType.InputArm;
			EventNumber = 0;
		}

		public MonitoringEventBase(MonitoringEventType eventType, byte eventNumber)
		{
			EventType = eventType;
			EventNumber = eventNumber;
		}

		public MonitoringEventBase(byte eventTypeByte, byte eventNumber)
		{
			EventTypeByte = eventTypeByte;
			EventNumber = eventNumber;
		}

		/// <summary>
		/// Splits a packed id, so 0x0305 gives type byte 3 and number 5.
		/// </summary>
		public MonitoringEventBase(ushort eventId)
		{
			EventTypeByte = (byte)((eventId >> 8) & 0xff);
			EventNumber = (byte)(eventId & 0xff);
		}

		/// <summary>
		/// Two bytes: the type byte followed by the number.
		/// </summary>
		public static readonly int Length = 2;

		public bool Equals(MonitoringEventBase other)
		{
			return EventType == other.EventType && EventNumber == other.EventNumber;
		}

		public int CompareTo(MonitoringEventBase other)
		{
			return Id.CompareTo(other.Id);
		}

		/// <summary>
		/// For example, type byte 3 and number 5 give 3 * 256 + 5 = 773.
		/// </summary>
		public ushort Id => (ushort)((EventTypeByte << 8) + EventNumber);

	    public static ushort GetId(byte eventType, byte eventNumber)
		{
			return (ushort)((eventType << 8) + eventNumber);
		}

		public static ushort GetId(MonitoringEventType eventType, byte eventNumber)
		{
			return (ushort)(((byte)eventType << 8) + eventNumber);
		}

		public override string ToString()
		{
			return $"{EventTypeByte}-{EventNumber}";
		}
	}
}
