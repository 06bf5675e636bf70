/*
 * One named version entry, written as a Version element with a name attribute and a Value child
 * element.
 */
using System;
using System.Xml.Serialization;

namespace Application.Core.Domain.Emi.Xml
{
    [Serializable]
    [XmlType("Version")]
    public class XmlVersion
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlElement("Value")]
        public string Value { get; set; }
    }
}
