using System;

namespace Application.Core.Exceptions
{
    public class WrongCodeException : Exception
    {
        public uint SerialNumber { get; set; }
        /// <summary>
        /// A code to retry with, when the thrower knows one; empty means the user must be asked.
        /// </summary>
        public string Code { get; set; }

        public WrongCodeException()
        {
        }
    }
}
