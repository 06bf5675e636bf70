/*
 * Exception raised by the OSM command client when a session fails, for example when no device
 * connection is found, a response times out, or a command handler ends the session.
 */
namespace Application.Core.Services.OsmCommandClient
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class OsmClientException : Exception
    {
        public OsmClientException() : base("")
        {
        }

        public OsmClientException(Exception innerException)
            : base("", innerException)
        {
        }

        public OsmClientException(string message)
            : base(message)
        {
        }

        public OsmClientException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// The exception message is the messages list joined by single spaces, so ["a", "b"] gives
        /// "a b", and an empty list gives an empty message.
        /// </summary>
        public OsmClientException(string message, List<string> messages)
            : base(string.Join(" ", messages))
        {
        }

        public OsmClientException(string message, List<string> messages, Exception innerException)
            : base(string.Join(" ", messages), innerException)
        {
        }
    }
}
