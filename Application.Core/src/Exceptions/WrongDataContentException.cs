using System;

namespace Application.Core.Exceptions
{
    /// <summary>
    /// Data received from the device, or loaded for it, does not have the expected content.
    /// </summary>
    public class WrongDataContentException : Exception
    {
        public WrongDataContentException()
        {
        }

        public WrongDataContentException(string message)
            : base(message)
        {
        }
    }
}
