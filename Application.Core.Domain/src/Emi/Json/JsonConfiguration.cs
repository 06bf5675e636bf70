/*
 * Container for a JSON configuration file: a file version string, name/value version entries and a
 * smart-home configuration.
 */
using System.Collections.Generic;
using Application.Core.Tcl.Domain.Configuration;

namespace Application.Core.Domain.Emi.Json
{
    public class JsonConfiguration
    {
        public string FileVersion { get; set; }
        public ICollection<JsonVersion> Versions { get; set; }
        public SmartHomeConfiguration SmartHomeConfiguration { get; set; }

        /// <summary>
        /// Only Versions is created; FileVersion and SmartHomeConfiguration stay null until
        /// assigned.
        /// </summary>
        public JsonConfiguration()
        {
            Versions = new List<JsonVersion>();
        }
    }
}
