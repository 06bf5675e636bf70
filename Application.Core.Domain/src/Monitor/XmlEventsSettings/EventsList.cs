/*
 * XML root XmlDeviceEvents, holding list-wide settings for a set of device events plus its
 * EventType entries.
 */
using Application.Core.Tcl;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Application.Core.Domain.Monitor.XmlEventsSettings
{
    [XmlRoot("XmlDeviceEvents")]
    public class EventsList
    {
        [XmlAttribute]
        public MonitorEventClass Class { get; set; }
        [XmlAttribute]
        public string UseEventClass { get; set; }
        [XmlAttribute]
        public string ResourcePrefix { get; set; }
        [XmlAttribute]
        public string DetailPattern { get; set; }
        [XmlAttribute]
        public string Pattern { get; set; }
        [XmlAttribute]
        public string ExtraData { get; set; }
        [XmlAttribute]
        public bool UseEventTypeCode { get; set; }
        [XmlAttribute]
        public bool Enabled { get; set; }

        public List<EventType> EventTypes { get; set; }

        /// <summary>
        /// Defaults enable the list and use event type codes, set Pattern and ExtraData to empty
        /// strings, and leave UseEventClass and DetailPattern null.
        /// </summary>
        public EventsList()
        {
            EventTypes = new List<EventType>();
            UseEventClass = null;
            Pattern = "";
            ExtraData = "";
            DetailPattern = null;
            UseEventTypeCode = true;
            Enabled = true;
        }

        /// <summary>
        /// Copies only the list-level settings. EventTypes starts empty, so the copy shares no
        /// event types with the source, and source must not be null.
        /// </summary>
        public EventsList(EventsList source)
        {
            Class = source.Class;
            Enabled = source.Enabled;
            ResourcePrefix = source.ResourcePrefix;
            Pattern = source.Pattern;
            ExtraData = source.ExtraData;
            DetailPattern = source.DetailPattern;
            UseEventTypeCode = source.UseEventTypeCode;
            EventTypes = new List<EventType>();
            UseEventClass = source.UseEventClass;
        }
    }
}
