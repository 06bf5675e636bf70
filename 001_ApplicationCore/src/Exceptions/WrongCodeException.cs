using System;

namespace Application.Core.Exceptions
{
    public class WrongCodeException : Exception
    {
        public uint SerialNumber { get; set; }

        public WrongCodeException()
        {
        }
    }
}
