/*
 * Serial port error whose message is passed straight to the base exception.
 */
using System;

namespace Application.Core.Exceptions
{
    public class SerialPortException : Exception
    {
        public SerialPortException(string message)
            : base(message)
        {
        }
    }
}
