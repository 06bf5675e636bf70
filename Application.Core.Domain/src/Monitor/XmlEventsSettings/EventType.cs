/*
 * XML-mapped description of one event type, with its settings carried as attributes and its detail
 * entries and extra-data scheme as child elements. XmlSerializer starts each instance from the
 * parameterless constructor, so attributes missing from the XML keep the defaults set there.
 */
using Application.Core.Tcl;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Application.Core.Domain.Monitor.XmlEventsSettings
{
    public class EventType
    {
        [XmlAttribute]
        public int Type { get; set; }
        [XmlAttribute]
        public int Number { get; set; }
        [XmlAttribute]
        public string Code { get; set; }
        [XmlAttribute]
        public int StartingIndex { get; set; }
        [XmlAttribute]
        public int EventCount { get; set; }
        [XmlAttribute]
        public bool SmsRedirect { get; set; }
        [XmlAttribute]
        public bool Reports { get; set; }
        [XmlAttribute]
        public int VisibleIndexOffset { get; set; }
        [XmlAttribute]
        public int DetailListOffset { get; set; }
        [XmlAttribute]
        public string UseEventDetails { get; set; }
        [XmlAttribute]
        public CapsSelect CapsCount { get; set; }
        [XmlAttribute]
        public string DetailTransform { get; set; }
        [XmlAttribute]
        public string NamesSource { get; set; }
        [XmlAttribute]
        public string ExtraData { get; set; }
        [XmlAttribute]
        public string ExtraDataPattern { get; set; }
        [XmlAttribute]
        public string Device { get; set; }
        [XmlAttribute]
        public string DeviceExclude { get; set; }
        [XmlAttribute]
        public int NextFragmentIn { get; set; }

        public List<EventDetail> EventDetails { get; set; }

        public ExtraDataScheme ExtraDataScheme { get; set; }

        /// <summary>
        /// Defaults are reports on, a visible index offset of 1, a next fragment of -1, no details
        /// and an empty scheme. Other numeric and bool attributes start at 0 and false.
        /// </summary>
        public EventType()
        {
            Reports = true;
            VisibleIndexOffset = 1;
            EventDetails = new List<EventDetail>();
            ExtraDataScheme = new ExtraDataScheme();
            NextFragmentIn = -1;
        }
    }
}
