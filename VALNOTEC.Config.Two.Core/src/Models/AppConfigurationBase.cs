/*
 * Holds the settings that every app configuration shares: which kind of connection is active and
 * its id, a list of OSM connections, a language shortcut and a theme.
 */
using System;
using System.Collections.Generic;
using Application.Core.Domain.Connection;
using Application.Core.Models;

namespace VALNOTEC.Config.Two.Core.Models
{
    public class AppConfigurationBase
    {
        public ConnectionType ConnectionType { get; set; }

        public Guid ConnectionId { get; set; }

        public ICollection<OsmConnection> OsmConnections { get; set; }

        public string LanguageShortcut { get; set; }

        public ThemeColor Theme { get; set; }

        /// <summary>
        /// Only derived classes can call this; it starts with an empty OSM list instead of null and
        /// with SpProg as the connection type.
        /// </summary>
        protected AppConfigurationBase()
        {
            OsmConnections = new List<OsmConnection>();
            ConnectionType = ConnectionType.SpProg;
        }
    }
}
