/*
 * Describes how one transmitter event is monitored: which channels report it, whether its initial
 * state is skipped, a status message index and its SMS notifications. Equals, GetHashCode and Key
 * all use the same identity, the pair of event type and number, and ignore the other settings.
 * Clone copies every setting and clones each notification, while the copy constructor keeps only
 * the identity.
 */
using System;
using System.Collections.Generic;
using Application.Core.Domain.MonitoringEvent;

namespace Application.Core.Domain.Monitoring.MonitoringEvent.Transmitter
{
	public class TransmitterMonitoringEvent : IEquatable<TransmitterMonitoringEvent>, ICloneable
	{
		public MonitoringEventType EventType { get; set; }
		public byte Number { get; set; }
		public short StatusMessageIndex { get; set; }

		public bool IsEthernetMonitoring { get; set; }
		public bool IsSmsMonitoring { get; set; }
		public bool IsCellularNetworkMonitoring { get; set; }
		public bool IsSkipInitialStateInMonitoring { get; set; }
		public IList<TransmitterEventSmsNotification> SmsNotifications { get; set; }

		public TransmitterMonitoringEvent()
		{
			EventType = MonitoringEventType.InputArm;
			Number = 0;
			SmsNotifications = new List<TransmitterEventSmsNotification>();
		}

		/// <summary>
		/// Copies only the type and number; the flags and StatusMessageIndex stay at their defaults
		/// and the notification list starts empty.
		/// </summary>
		public TransmitterMonitoringEvent(TransmitterMonitoringEvent other)
		{
			EventType = other.EventType;
			Number = other.Number;
			SmsNotifications = new List<TransmitterEventSmsNotification>();
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as TransmitterMonitoringEvent);
		}

		public bool Equals(TransmitterMonitoringEvent other)
		{
			return other != null && EventType == other.EventType && Number == other.Number;
		}

		public override int GetHashCode()
		{
			// Built from the same two fields as Equals, so equal events get equal hash codes.
			unchecked { return (EventType.GetHashCode() * 397) ^ Number.GetHashCode(); }
		}

		public object Clone()
		{
			var smsNotifications = new List<TransmitterEventSmsNotification>();
			foreach (var notification in SmsNotifications)
			{
				smsNotifications.Add(notification.Clone() as TransmitterEventSmsNotification);
			}

			return new TransmitterMonitoringEvent
			{
				EventType = EventType,
				IsEthernetMonitoring = IsEthernetMonitoring,
				IsSmsMonitoring = IsSmsMonitoring,
				IsCellularNetworkMonitoring = IsCellularNetworkMonitoring,
				IsSkipInitialStateInMonitoring = IsSkipInitialStateInMonitoring,
				StatusMessageIndex = StatusMessageIndex,
				Number = Number,
				SmsNotifications = smsNotifications
			};
		}

		/// <summary>
		/// Puts the type in the high byte and the number in the low byte, the same layout as
		/// MonitoringEventBase.Id for type values up to 255; type 3 and number 5 give 773.
		/// </summary>
		public ushort Key => (ushort)(((int)EventType << 8) + Number);
	}
}
