/*
 * Signals a defaults restoral lock and passes the caller's message to the base exception.
 */
using System;

namespace Application.Core.Exceptions
{
    public class DefaultsRestoralLockException : Exception
    {
        public DefaultsRestoralLockException(string message) : base(message)
        {
        }
    }
}
