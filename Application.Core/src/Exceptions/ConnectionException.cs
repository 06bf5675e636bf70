/*
 * Signals a connection failure and carries no message or extra data.
 */
using System;

namespace Application.Core.Exceptions
{
    public class ConnectionException : Exception
    {
        public ConnectionException()
        {
        }
    }
}
