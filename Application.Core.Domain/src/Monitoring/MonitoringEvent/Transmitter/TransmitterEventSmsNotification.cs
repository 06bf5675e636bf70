/*
 * An SMS notification entry holds a pair of short indices, and its Clone copies both. The holder
 * class starts with an empty, non-null list of such entries.
 */
using System;
using System.Collections.Generic;

namespace Application.Core.Domain.Monitoring.MonitoringEvent.Transmitter
{
	public class TransmitterEventSmsNotification : ICloneable
	{
		public short PhoneNumberIndex { get; set; }
		public short MessageIndex { get; set; }

		public object Clone()
		{
			return new TransmitterEventSmsNotification
			{
				PhoneNumberIndex = PhoneNumberIndex,
				MessageIndex = MessageIndex
			};
		}
	}

	public class TransmitterEventSmsNotifications
	{
		public IList<TransmitterEventSmsNotification> Notifications { get; set; }

		public TransmitterEventSmsNotifications()
		{
			Notifications = new List<TransmitterEventSmsNotification>();
		}
	}
}
