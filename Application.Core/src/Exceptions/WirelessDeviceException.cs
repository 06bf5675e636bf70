/*
 * Wireless device error with a message and, optionally, the underlying cause kept as
 * InnerException.
 */
using System;

namespace Application.Core.Exceptions
{
    public class WirelessDeviceException : Exception
    {
        public WirelessDeviceException(string message) : base(message) { }

        public WirelessDeviceException(string message, Exception innerException) : base(message, innerException) { }
    }
}
