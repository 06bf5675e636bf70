/*
 * Maps the OSM packet envelope, which holds sq, id, count and rep attributes and a list of msg
 * elements. Add stamps the packet's sequence number on a message, stores a copy and increments
 * count. The msg property exposes the first message for display, and ToXML writes the whole packet
 * without a declaration or namespaces.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Application.Core.Services.OsmCommandClient
{
    [XmlRoot("packet")]
    public class OsmPacket
    {
        [XmlAttribute]
        public int sq;
        [XmlAttribute]
        public string id;
        [XmlAttribute]
        public int count;
        [XmlAttribute]
        public int rep;

        [XmlElement("msg")]
        public List<OsmMessage> MessageList { get; set; }

        /// <summary>
        /// Never null: with no messages, a new empty OsmMessage is built on each read and is not
        /// stored.
        /// </summary>
        [XmlIgnore]
        public OsmMessage msg
        {
            get
            {
                return MessageList.Count > 0 ? MessageList[0] : new OsmMessage();
            }
        }

        public OsmPacket()
        {
            sq = 1;
            id = "";
            count = 1;
            rep = 1;
            MessageList = new List<OsmMessage>();
        }

        /// <summary>
        /// Count starts at 0 here, so it equals the number of Add calls. The parameterless
        /// constructor starts it at 1.
        /// </summary>
        public OsmPacket(OsmCommandParamsBase commandParams)
        {
            sq = commandParams.Sq;
            id = commandParams.AnalyzerName;
            count = 0;
            rep = 1;
            MessageList = new List<OsmMessage>();
        }

        /// <summary>
        /// This changes Sq on the caller's message before copying it. The stored copy is a plain
        /// OsmMessage, so the subclass type is dropped while its property values are kept. Returns
        /// this so calls can be chained.
        /// </summary>
        public OsmPacket Add(OsmMessage msg)
        {
            msg.Sq = sq;
            MessageList.Add(new OsmMessage(msg));
            count++;
            return this;
        }

        public override string ToString()
        {
            string res = "";
            if (msg != null)
            {
                res += "[" + msg.ToString() + "]";
            }
            else
            {
                res += "[]";
            }

            return res;
        }

        /// <summary>
        /// Same compact serialization as OsmMessage.ToXML, with packet as the root element.
        /// </summary>
        public string ToXML()
        {
            string strRes = "";
            var xmlns = new XmlSerializerNamespaces();
            xmlns.Add("", "");

            XmlSerializer mySerializer = new XmlSerializer(GetType());
            XmlWriterSettings myXWSettings = new XmlWriterSettings { Indent = false, OmitXmlDeclaration = true };
            using (StringWriter myWriter = new StringWriter())
            {
                using (XmlWriter myXW = XmlWriter.Create(myWriter, myXWSettings))
                {
                    mySerializer.Serialize(myXW, this, xmlns);
                    strRes += myWriter.ToString();
                }
            }
            return strRes;
        }
    }
}
