/*
 * Wireless device detection failure with a caller-supplied message.
 */
using System;

namespace Application.Core.Exceptions
{
    public class WirelessDeviceDetectionException : Exception
    {
        public WirelessDeviceDetectionException(string message) : base(message) { }
    }
}
