/*
 * Connection model for the OsmServer type that holds an IP, a port and an analyzer name, and is
 * grouped under its connection type.
 */
using System;
using Application.Core.Domain;
using Application.Core.Utils;

namespace Application.Core.Models
{
    public class OsmConnection : ConnectionBase
    {
        public string IP { get; set; }

        public string Port { get; set; }

        public string AnalyzerName { get; set; }

        public OsmConnection()
        {
            Type = Domain.Connection.ConnectionType.OsmServer;

            // GroupId is the numeric value of the enum, and the title is taken from the enum's
            // description.
            Group = new ModelGroup
            {
                GroupId = (long)Type,
                GroupTitle = Type.EnumDescriptionToString()
            };
        }

        public override string ToString()
        {
            return $"{IP}:{Port} {AnalyzerName}";
        }

        /// <summary>
        /// The clone keeps the same Id and gets an identical Group from the constructor, so Equals
        /// treats it as equal to the source.
        /// </summary>
        public override object Clone()
        {
            return new OsmConnection
            {
                AnalyzerName = AnalyzerName.StringClone(),
                IP = IP.StringClone(),
                Name = Name.StringClone(),
                Port = Port.StringClone(),
                Id = Id,
                IsSelected = IsSelected,
            };
        }
    }
}
