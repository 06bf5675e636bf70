/*
 * Groups the transmitter's monitored events together with lists of phone numbers and messages.
 * Clone builds new, separate lists for all three.
 */
using System;
using System.Collections.Generic;
using Application.Core.Domain.Monitoring.MonitoringEvent.Transmitter;

namespace Application.Core.Domain.Monitoring.MonitoringEvent
{
    public class TransmitterMonitoringEvents : ICloneable
    {
        public List<TransmitterMonitoringEvent> Events { get; set; }
        public List<string> PhoneNumbers { get; set; }
        public List<string> Messages { get; set; }

        public TransmitterMonitoringEvents()
        {
            Events = new List<TransmitterMonitoringEvent>();
            PhoneNumbers = new List<string>();
            Messages = new List<string>();
        }

        public object Clone()
        {
            // Each event is cloned, so editing an event in the copy leaves the original unchanged.
            var events = new List<TransmitterMonitoringEvent>();
            foreach (var evnt in Events)
            {
                events.Add(evnt.Clone() as TransmitterMonitoringEvent);
            }

            // Strings are immutable, so copying the references into a new list is enough to keep
            // the copy independent.
            var phoneNumbers = new List<string>();
            foreach (var phoneNumber in PhoneNumbers)
            {
                phoneNumbers.Add(phoneNumber);
            }

            var messages = new List<string>();
            foreach (var message in Messages)
            {
                messages.Add(message);
            }

            return new TransmitterMonitoringEvents
            {
                PhoneNumbers = phoneNumbers,
                Messages = messages,
                Events = events
            };
        }
    }
}
