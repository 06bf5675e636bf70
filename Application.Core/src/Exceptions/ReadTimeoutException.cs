/*
 * Signals a read timeout and carries no message or extra data.
 */
using System;

namespace Application.Core.Exceptions
{
    public class ReadTimeoutException : Exception
    {
        public ReadTimeoutException() { }
    }
}
