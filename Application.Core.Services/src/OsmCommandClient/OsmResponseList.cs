/*
 * Parses an OSM response text holding one or more packet elements into a list of packets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Application.Core.Services.OsmCommandClient
{
    [XmlRoot("list")]
    public class OsmResponseList
    {
        [XmlElement("packet")]
        public List<OsmPacket> OsmPacketsList { get; set; }

        public OsmResponseList()
        {
            OsmPacketsList = new List<OsmPacket>();
        }

        public static OsmResponseList Deserialize(string xmlResponse)
        {
            XmlSerializer xmlBglRequest = new XmlSerializer(typeof(OsmResponseList));
            // Wrapping in a list root lets several sibling packet elements parse as one document.
            using (StringReader reader = new StringReader("<list>" + xmlResponse + "</list>"))
            {
                // Any deserialization error gives an empty list, so malformed and empty responses
                // look the same to callers.
                try
                {
                    return xmlBglRequest.Deserialize(reader) as OsmResponseList;
                }
                catch (Exception)
                {
                    return new OsmResponseList();
                }
            }
        }
    }
}
