/*
 * Exception signalling that the OSM could not provide the device's connection data. The devices
 * query in the command client throws it, or rethrows it after passing its inner exception to
 * OnGetOsmData.
 */
namespace Application.Core.Services.OsmCommandClient
{
    using System;
    using Application.Core.Resources;

    /// <summary>
    /// Carries only a message and an optional inner exception; the constructors without a message
    /// use an empty one.
    /// </summary>
    public class OsmConnectionDataException : Exception
    {
        public OsmConnectionDataException() : base("")
        {
        }

        public OsmConnectionDataException(Exception innerException)
            : base("", innerException)
        {
        }

        public OsmConnectionDataException(string message)
            : base(message)
        {
        }

        public OsmConnectionDataException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
