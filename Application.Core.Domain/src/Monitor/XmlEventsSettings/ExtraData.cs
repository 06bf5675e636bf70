/*
 * XML-mapped rule for one piece of event extra data: its data type, an offset, flags, join text,
 * and optional detail entries or a names source.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Application.Core.Domain.Monitor.XmlEventsSettings
{
    public class ExtraData
    {
        [XmlAttribute]
        public EventDataType Type { get; set; }

        [XmlAttribute]
        public int Offset { get; set; }

        [XmlAttribute]
        public string UseEventDetails { get; set; }

        [XmlAttribute]
        public string NamesSource { get; set; }

        [XmlAttribute]
        public int Flags { get; set; }

        [XmlAttribute]
        public string Join { get; set; }

        public List<EventDetail> EventDetails { get; set; }

        /// <summary>
        /// Type starts at None and Join as an empty string, so absent attributes leave no type and
        /// empty join text.
        /// </summary>
        public ExtraData()
        {
            Type = EventDataType.None;
            EventDetails = new List<EventDetail>();
            Join = "";
        }
    }
}
