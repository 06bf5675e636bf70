/*
 * Named, XML-mapped list of EventDetail entries; a new instance starts with an empty list rather
 * than null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Application.Core.Domain.Monitor.XmlEventsSettings
{
    public class EventDetailsList
    {
        [XmlAttribute]
        public string Name { get; set; }

        public List<EventDetail> EventDetails { get; set; }

        public EventDetailsList()
        {
            EventDetails = new List<EventDetail>();
        }
    }
}
