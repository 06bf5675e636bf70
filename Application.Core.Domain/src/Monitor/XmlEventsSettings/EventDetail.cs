/*
 * One XML-mapped detail entry whose values are all stored as attributes: a number, two codes, a
 * delete flag and a resource key.
 */
using System.Xml.Serialization;

namespace Application.Core.Domain.Monitor.XmlEventsSettings
{
    public class EventDetail
    {
        [XmlAttribute]
        public int Number { get; set; }
        [XmlAttribute]
        public string Code { get; set; }
        [XmlAttribute]
        public string Code2 { get; set; }
        [XmlAttribute]
        public bool Delete { get; set; }
        [XmlAttribute]
        public string ResKey { get; set; }
    }
}
