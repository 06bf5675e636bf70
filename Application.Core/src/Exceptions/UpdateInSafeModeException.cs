using System;

namespace Application.Core.Exceptions
{
    /// <summary>
    /// The firmware update failed because the device is running in safe mode.
    /// </summary>
    public class UpdateInSafeModeException : Exception
    {
        public UpdateInSafeModeException()
        {
        }

        public UpdateInSafeModeException(string message)
            : base(message)
        {
        }
    }
}
