/*
 * Signals a temporarily blocked device; the thrower may set its serial number.
 */
using System;

namespace Application.Core.Exceptions
{
    public class DeviceTemporarilyBlockedException : Exception
    {
        public uint SerialNumber { get; set; }

        public DeviceTemporarilyBlockedException()
        {
        }
    }
}
