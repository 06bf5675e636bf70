/*
 * Carries the expected and the received device type, both set by the thrower through the property
 * setters.
 */
using Application.Core.Domain.Device;
using System;

namespace Application.Core.Exceptions
{
    public class WrongDeviceTypeException : Exception
    {
        public DeviceType CorrectType { get; set; }
        public DeviceType WrongType { get; set; }

        public WrongDeviceTypeException() { }
    }
}
