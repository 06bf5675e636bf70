/*
 * XML-mapped record of one OSM connector, with its name, type, state and traffic counters, filled
 * from connector elements of a message.
 */
using System.Xml.Serialization;

namespace Application.Core.Services.OsmCommandClient
{
    public class OsmConnector
    {
        [XmlAttribute]
        public string name;
        [XmlAttribute]
        public string type;
        [XmlAttribute]
        public string state;
        [XmlAttribute]
        public int messagesIn;
        [XmlAttribute]
        public int messagesOut;
        [XmlAttribute]
        public int bytesIn;
        [XmlAttribute]
        public int bytesOut;
        [XmlAttribute]
        public int connectionCount;
        [XmlAttribute]
        public int errorCount;

        /// <summary>
        /// Empty strings and zero counters mean an attribute missing from the XML keeps a usable
        /// value.
        /// </summary>
        public OsmConnector()
        {
            name = "";
            type = "";
            state = "";
            messagesIn = 0;
            messagesOut = 0;
            bytesIn = 0;
            bytesOut = 0;
            connectionCount = 0;
            errorCount = 0;
        }

        public bool HasGsmModemWorking()
        {
            // Type and state are compared case-insensitively; a null type or state gives false.
            return (type != null)&&(type.ToLower().Equals("gsm"))&&(state != null)&&(state.ToLower().Equals("working"));
        }

        public bool IsGprsConnectionWithDevice(string strSrc)
        {
            // The name must match exactly, including case, while the type may be tcp or udp in any
            // case.
            return (name != null) && (name.Equals(strSrc)) && (type != null) && (type.ToLower().Equals("tcp") || type.ToLower().Equals("udp"));
        }
    }
}
