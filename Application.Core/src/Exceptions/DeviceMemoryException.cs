/*
 * Stores a message, falling back to the DeviceMemorySize resource when the argument is null, and
 * returns it from ToString in place of the default formatting.
 */
using System;
using Application.Core.Resources;

namespace Application.Core.Exceptions
{
    public class DeviceMemoryException : Exception
    {
        private string _message;

        public DeviceMemoryException(string msg = null)
        {
            _message = msg != null ? msg : Resource.DeviceMemorySize;
        }

        public override string ToString() { return _message; }
    }
}
