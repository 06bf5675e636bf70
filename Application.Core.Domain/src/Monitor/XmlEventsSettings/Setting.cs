/*
 * A key and value pair, both stored as XML attributes.
 */
using System.Xml.Serialization;

namespace Application.Core.Domain.Monitor.XmlEventsSettings
{
    public class Setting
    {
        [XmlAttribute]
        public string Key { get; set; }

        [XmlAttribute]
        public string Value { get; set; }
    }
}
